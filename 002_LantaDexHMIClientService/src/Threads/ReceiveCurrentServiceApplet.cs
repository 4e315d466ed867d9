/*
 * Polls the server for values changed under the data center's subscription id and writes each one
 * into the data center, tagged as coming from "Server". ExcuteThreadAction does one pass. It
 * returns at once while paused or when the server sends no list. It logs errors unless UtilHelper
 * says to suppress them, so an exception in one pass never reaches the caller.
 */
using System;
using System.Threading;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.ClientService.Loggers;
using DIAView.Common.Interface;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Helper;

namespace LantaDex.HMI.ClientService.Threads
{
    /// <summary>
    /// 接收当前数据线程
    /// </summary>
    class ReceiveCurrentServiceApplet : DispatchThreadServiceApplet
    {
        private ProjectServiceReference.ProjectServiceClient client;
        public ReceiveCurrentServiceApplet(AutoResetEvent autoSet)
        {
            _autoSet = autoSet;
            IsCurrent = true;
            ThreadName = "Receive Current";

            // The service client is fetched once here and reused on every poll.
            client = ProjectService.GetInstance().ServiceClient as ProjectServiceReference.ProjectServiceClient;
        }

        public override void ExcuteThreadAction(object obj)
        {
            if (IsPause)
                return;

            try
            {


                string[] list = client.GetSubscribeValues(DataCenter.GetInstance().SubscribeId);
                if (list == null)
                    return;

                foreach (var obm in list)
                {

                    // Entries that do not parse, or that carry no payload, are skipped.
                    var transferObject = Message.ParsingMessage<ITransferObject>(obm);
                    if (transferObject != null && transferObject.Value != null)
                    {
                        // The payload is read through reflection as whatever public property named
                        // Value it has; when there is none, null is written.
                        object value = transferObject.Value.GetType().GetProperty("Value")?.GetValue(transferObject.Value, null);
                        DataCenter.GetInstance().UpdateObjectValue(transferObject.ObjectPath, transferObject.PropertyName, value, "Server");
                    }

                }
            }
            catch( Exception ex)
            {
                if (!UtilHelper.IsSuppressException(ex))
                {
                    ProxyLogger.Error(Resource.ServerLinkError + ", " + ex.Message + ", " + ex.StackTrace);
                    if (ex.InnerException != null)
                    {
                        ProxyLogger.Error(ex.InnerException.Message + ", " + ex.InnerException.StackTrace);
                    }
                }

            }

        }

    }
}
