/*
 * Plain holder for a history group's clearing settings: an enable flag, a stored record count and
 * a DbClearUnit.
 */
namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    public class HistDbClear
    {
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// 存储记录数量
        /// </summary>
        public int StorageNums { get; set; }

        public DbClearUnit DbClearUnit { get; set; }
    }
}
