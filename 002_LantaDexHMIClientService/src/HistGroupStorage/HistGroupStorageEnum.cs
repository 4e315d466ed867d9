namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    /// <summary>
    /// 触发方式
    /// </summary>
    public enum TriggerMode
    {
        /// <summary>
        /// 当变量数值发生了变化，就触发记录变量修改事件
        /// </summary>
        Change = 0,
        /// <summary>
        /// 当变量数值由true变为false，触发记录变量修改事件
        /// </summary>
        ChangeToFalse = 1,
        /// <summary>
        /// 当变量数值由false变为true，触发记录变量修改事件
        /// </summary>
        ChangeToTrue = 2,
        /// <summary>
        /// 只要变量的数值为false，就会触发记录变量修改事件
        /// </summary>
        KeepTheFalse = 3,
        /// <summary>
        /// 只要变量的数值为true，就会触发记录变量修改事件
        /// </summary>
        KeepTheTrue = 4,
        /// <summary>
        /// 由系统触发，按月触发
        /// </summary>
        Monthly = 5,
        /// <summary>
        /// 由用户自定义触发,只触发一次
        /// </summary>
        OneShot = 6,
        /// <summary>
        /// 由系统触发，按指定的时间间隔触发
        /// </summary>
        Periodic = 7,
        /// <summary>
        /// 开始历史记录的变量记录。在此设置下，数据记录将立即启动。可以同时执行无限数量的开始记录触发器。（与停止记录触发器有关）
        /// </summary>
        Start = 8,
        /// <summary>
        /// 停止历史记录的变量记录。此触发器类型值将永久关闭记录，可以同时执行无限数量的停止记录触发器。（与开始记录触发器有关）
        /// </summary>
        Stop = 9,
        /// <summary>
        /// 由系统触发，按指定的时间按周触发
        /// </summary>
        Weekly = 10
    }

    /// <summary>
    /// 数据清理单位
    /// </summary>
    public enum DbClearUnit
    {
        /// <summary>
        /// 年
        /// </summary>
        Year,

        /// <summary>
        /// 周 
        /// </summary>
        Week,

        /// <summary>
        /// 月
        /// </summary>
        Month,

        /// <summary>
        /// 小时
        /// </summary>
        Hour,

        /// <summary>
        /// 天
        /// </summary>
        Day
    }

    /// <summary>
    /// The values are implicit: ExactMatch is 0 and OnlyAdd is 1, so ExactMatch is the default.
    /// Reordering these swaps their numbers. DbClearUnit above is also implicit and is not ordered
    /// by duration, so comparing its values does not compare time spans.
    /// </summary>
    public enum ModifyMode
    {
        ExactMatch,
        OnlyAdd
    }

    /// <summary>
    /// 存储记录方式
    /// </summary>
    public enum StoredMode
    {
        /// <summary>
        /// 常规模式
        /// </summary>
        General,
        /// <summary>
        /// 累减模式
        /// </summary>
        Subtraction
    }
}
