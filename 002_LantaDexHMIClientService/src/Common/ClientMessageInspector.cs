using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace LantaDex.HMI.ClientService.Common
{
    /// <summary>
    /// Endpoint behaviour that adds the client's headers (id, machine name, application) to every request.
    /// </summary>
    public class ClientMessageInspector : IEndpointBehavior, IClientMessageInspector
    {
        /// <summary>
        /// Header name and value, sent in the service's namespace.
        /// </summary>
        public Dictionary<string, string> HeaderValue { get; set; }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            if (HeaderValue != null)
            {
                foreach (var header in HeaderValue)
                {
                    request.Headers.Add(MessageHeader.CreateHeader(header.Key, "http://www.LantaDex.com/", header.Value));
                }
            }

            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
