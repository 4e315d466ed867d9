namespace LantaDex.HMI.ClientService.History
{
    /// <summary>
    /// 历史用户操作
    /// </summary>
    public class HistoryOperation:HistoryItemBase
    {
        /// <summary>
        /// 操作ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 操作标签ID
        /// </summary>
        public int VariableId { get; set; }

        /// <summary>
        /// 操作用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 操作新值
        /// </summary>
        public object NewValue { get; set; }

        /// <summary>
        /// 操作旧值
        /// </summary>
        public object OldValue { get; set; }

        /// <summary>
        /// 操作项目
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// 操作描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 操作源
        /// </summary>
        public string OperationSource { get; set; }

        /// <summary>
        /// 操作原因
        /// </summary>
        public string Reason { get; set; }
    }
}
