namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    /// <summary>
    /// Settings object held in HistStorageGroup.HistDbConn. It is plain data with no logic of its
    /// own.
    /// </summary>
    public class HistDbConn
    {
        /// <summary>
        /// 存储方式
        /// </summary>
        public ModifyMode ModifyMode { get; set; }

        /// <summary>
        /// 缓存数据量
        /// </summary>
        public int BufferRowsCount { get; set; }

        /// <summary>
        /// 缓存数据间隔时间
        /// </summary>
        public int BufferDataInterval { get; set; }
    }
}
