using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Persistent
{
    /// <summary>
    /// 持久化状态
    /// </summary>
    public enum VariablePersistentStatus
    {
        /// <summary>
        /// 调试状态
        /// </summary>
        Develop,

        /// <summary>
        /// 运行状态
        /// </summary>
        Run,
    }
}
