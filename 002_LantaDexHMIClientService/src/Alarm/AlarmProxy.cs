
namespace LantaDex.HMI.ClientService.Alarm
{
    /// <summary>
    /// Pairs an alarm with its parent group; both start unset.
    /// </summary>
    public class AlarmProxy
    {
        /// <summary>
        /// 父一级
        /// </summary>
        public AlarmGroup ParentGroup { get; set; }
        /// <summary>
        /// 当前报警对象
        /// </summary>
        public AlarmBase Alarm { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public AlarmProxy()
        {

        }
    }
}
