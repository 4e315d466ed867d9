/*
 * Builds WCF client proxies by reflection. The first CreateServiceClient overload reads the
 * binding type from app settings, choosing the entry by whether the server is local, and passes it
 * to the second overload. The second overload derives the proxy type and endpoint address, adds
 * identity headers through a message inspector, and sets long timeouts. GetInstance shares one
 * lazily created instance.
 */
using DIAView.Common.Log;
using System;
using System.Configuration;
using System.ServiceModel;
using System.Security.Principal;

namespace LantaDex.HMI.ClientService.Common
{
    public class ServiceClientHelper
    {
        private static ServiceClientHelper _instance;

        /// <summary>
        /// Holds the binding parsed by the most recent settings-based CreateServiceClient call; the
        /// explicit-binding overload does not change it.
        /// </summary>
        public ServiceClientBindingType CurrentBindingType { get; set; }

        private string _clientType;

        public static ServiceClientHelper GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ServiceClientHelper();
            }
            return _instance;
        }

        /// <summary>
        /// Enum.Parse throws if the chosen setting is missing or names no ServiceClientBindingType
        /// member.
        /// </summary>
        public dynamic CreateServiceClient(ClientType clientType, string constr, string guid)
        {
            if (ClientHelper.IsLocalServer)
            {
                _clientType = ConfigurationManager.AppSettings["LocalServer"];
                CurrentBindingType = (ServiceClientBindingType)Enum.Parse(typeof(ServiceClientBindingType), _clientType);
            }
            else
            {
                _clientType = ConfigurationManager.AppSettings["RemoteServer"];
                CurrentBindingType = (ServiceClientBindingType)Enum.Parse(typeof(ServiceClientBindingType), _clientType);
            }

            return CreateServiceClient(CurrentBindingType, clientType, constr, guid);
        }

        public dynamic CreateServiceClient(ServiceClientBindingType bindingType, ClientType clientType, string constr, string guid)
        {
            // The proxy type name comes from the enum name, e.g. UtilityService gives
            // "LantaDex.HMI.ClientService.UtilityServiceReference.UtilityServiceClient".
            string myClient = "LantaDex.HMI.ClientService." + clientType + "Reference." + clientType + "Client";
            // UtilityService proxies use buffered transfer; every other client type streams.
            TransferMode transferMode = clientType == ClientType.UtilityService ? TransferMode.Buffered : TransferMode.Streamed;

            // The true arguments make an unknown type name throw and make the lookup ignore case.
            Type type = Type.GetType(myClient, true, true);

            // Holds the binding and the endpoint address, in that order, for the proxy
            // constructor.
            object[] myparams = new object[2];
            switch (bindingType)
            {
                case ServiceClientBindingType.Http:
                    myparams[0] = ClientHelper.CreatBasicHttpBinding(transferMode);

                    // Http and Pipe expect constr as "host:port" and split it after the first
                    // colon; Tcp uses constr whole.
                    int ip = constr.IndexOf(':') + 1;

                    int po = Convert.ToInt32(constr.Substring(ip, constr.Length - ip)) + 1;

                    constr = constr.Remove(ip);
                    constr += po.ToString();

                    myparams[1] = new EndpointAddress(ServiceClientBindingType.Http.ToString().ToLower() + "://" + constr + "/" + clientType.ToString());
                    break;

                case ServiceClientBindingType.Pipe:
                    myparams[0] = ClientHelper.CreatNetNamedPipeBinding(transferMode);
                    string url = "net." + ServiceClientBindingType.Pipe.ToString().ToLower() + "://" + constr.Substring(0, constr.IndexOf(':')) + "/" + clientType.ToString();
                    myparams[1] = new EndpointAddress(url);
                    break;

                case ServiceClientBindingType.Tcp:
                    myparams[0] = ClientHelper.CreatNetTcpBinding(transferMode);
                    string tcpUrl = "net." + ServiceClientBindingType.Tcp.ToString().ToLower() + "://" + constr + "/" + clientType.ToString();
                    myparams[1] = new EndpointAddress(tcpUrl);
                    break;

                default:
                    break;
            }

            // The two-element array selects the proxy constructor taking a Binding and an
            // EndpointAddress.
            dynamic client = Activator.CreateInstance(type, myparams);

            // Registers PropertyTree with the endpoint under the "RPCInvoke" name.
            ClientHelper.AddKnownTypes(client.Endpoint, "RPCInvoke", typeof(DIAView.Common.DataMember.PropertyTree));

            // 添加客户端消息监视器
            client.Endpoint.Behaviors.Add(new ClientMessageInspector
            {
                HeaderValue = new System.Collections.Generic.Dictionary<string, string>() 
                { 
                    { "id", guid },
                    { "machineName", System.Environment.MachineName },
                    { "appInfo", NativeMethods.GetAppInfo(AppDomain.CurrentDomain) }
                }
            });

            (client.InnerChannel as IClientChannel).OperationTimeout = Convert.ToDateTime("00:10:00").TimeOfDay;
            // TimeOfDay of the parsed time string yields a TimeSpan: ten minutes here, matching
            // the operation timeout above, and fifteen minutes for receiving.
            client.Endpoint.Binding.SendTimeout = Convert.ToDateTime("00:10:00").TimeOfDay;
            client.Endpoint.Binding.ReceiveTimeout = Convert.ToDateTime("00:15:00").TimeOfDay;

            return client;
        }
    }
}
