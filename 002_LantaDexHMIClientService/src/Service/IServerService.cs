/*
 * Contract for a server link: OnInit sets it up from a connection string and guid, and
 * ServiceClient exposes the link's client as an untyped object.
 */
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using System.ServiceModel;


namespace LantaDex.HMI.ClientService.Service
{
    public interface IServerService
    {
        /// <summary>
        /// 使用指定的链接串和guid初始化链接
        /// </summary>
        /// <param name="connectStr"></param>
        /// <param name="guid"></param>
        void OnInit(string connectStr, string guid);

        /// <summary>
        /// Returns the server's heartbeat reply as a string.
        /// </summary>
        string SendHeartbeat();
        /// <summary>
        /// 服务端链接对象
        /// </summary>
        object ServiceClient { get; }
    }
}
