using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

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

            // Mono's formatter leaves the headers of message-contract replies unread, and gives an `object`
            // reply of one of the operation's known types, or a string[] (which .NET's formatter knows from
            // the contract's other operations), as its XML nodes: read both after it.
            if (Type.GetType("Mono.Runtime") != null)
            {
                foreach (var operation in clientRuntime.Operations)
                {
                    var description = endpoint.Contract.Operations.Find(operation.Name);
                    if (operation.Formatter != null && description != null)
                    {
                        operation.Formatter = new MonoReplyFormatter(operation.Formatter, description.KnownTypes.Concat(new[] { typeof(string[]) }));
                    }
                }
            }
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

        /// <summary>
        /// Reads after Mono's formatter what it leaves: a known type's reply, a message contract's headers.
        /// </summary>
        private class MonoReplyFormatter : IClientMessageFormatter
        {
            private readonly IClientMessageFormatter _inner;
            private readonly Dictionary<string, Type> _knownTypes;

            public MonoReplyFormatter(IClientMessageFormatter inner, IEnumerable<Type> knownTypes)
            {
                _inner = inner;
                // By their XML type names (string[] is ArrayOfString).
                _knownTypes = knownTypes.ToDictionary(t => new XmlReflectionImporter().ImportTypeMapping(t).TypeName);
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                return _inner.SerializeRequest(messageVersion, parameters);
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                var headers = new MessageHeaders(message.Headers);
                var reply = _inner.DeserializeReply(message, parameters);
                var nodes = reply as XmlNode[];
                if (nodes != null)
                {
                    // The nodes of an element whose xsi:type names a known type.
                    var typeName = nodes.OfType<XmlAttribute>().FirstOrDefault(a => a.LocalName == "type" && a.NamespaceURI == XmlSchema.InstanceNamespace)?.Value;
                    Type type;
                    if (typeName != null && _knownTypes.TryGetValue(typeName.Substring(typeName.IndexOf(':') + 1), out type))
                    {
                        var element = new XmlDocument().CreateElement("Value");
                        foreach (var node in nodes.Where(n => !(n is XmlAttribute)))
                        {
                            element.AppendChild(element.OwnerDocument.ImportNode(node, true));
                        }

                        return new XmlSerializer(type, new XmlRootAttribute("Value")).Deserialize(new XmlNodeReader(element));
                    }
                }

                if (reply == null || !reply.GetType().IsDefined(typeof(MessageContractAttribute), false))
                {
                    return reply;
                }

                foreach (var field in reply.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var attribute = (MessageHeaderAttribute)Attribute.GetCustomAttribute(field, typeof(MessageHeaderAttribute));
                    if (attribute == null)
                    {
                        continue;
                    }

                    var name = attribute.Name ?? field.Name;
                    for (var i = 0; i < headers.Count; i++)
                    {
                        if (headers[i].Name == name && (attribute.Namespace == null || headers[i].Namespace == attribute.Namespace))
                        {
                            var serializer = new XmlSerializer(field.FieldType, new XmlRootAttribute(name) { Namespace = headers[i].Namespace });
                            using (var reader = headers.GetReaderAtHeader(i))
                            {
                                field.SetValue(reply, serializer.Deserialize(reader));
                            }

                            break;
                        }
                    }
                }

                return reply;
            }
        }
    }
}
