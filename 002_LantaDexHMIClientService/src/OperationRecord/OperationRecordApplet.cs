/*
 * Turns each operation record request into a remote call on the shared project service instance;
 * Start and Stop do nothing, so records can be generated as soon as the applet exists.
 */
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.OperationRecord
{
    /// <summary>
    /// 操作记录服务应用
    /// </summary>
    public class OperationRecordApplet : IServiceApplet
    {
        /// <summary>
        /// 工程服务实例
        /// </summary>
        private readonly ProjectService _projectService = ProjectService.GetInstance();
        

        /// <summary>
        /// Nothing to set up here, since the project service instance is fetched when the field is
        /// initialized.
        /// </summary>
        public void Start()
        {
            
        }

        public void Stop()
        {
        }

        /// <summary>
        /// 生成操作记录
        /// </summary>
        /// <param name="newValue">新值</param>
        /// <param name="oldValue">旧值</param>
        /// <param name="operationTarget">当前操作目标</param>
        /// <param name="operationType">当前操作记录类型</param>
        /// <param name="description">描述</param>
        public void GenerateOperationRecord(object newValue, object oldValue, string operationTarget,
            OperationRecordType operationType, string description)
        {
            // The enum is sent as its int value, and the argument order must match what the remote
            // method expects.
            this._projectService.RPCInvoke(CommandName.OperationRecordCmd.ToString(),
                "GenerateOperationRecord",
                new object[]
                {  newValue, oldValue, operationTarget, (int) operationType, description });
        }
    }
}
