// Stand-in for the SCADA server: under Mono, whose formatter leaves out an operation's known types
// where the contract method is synchronous, hands them to it, so that `object` answers carrying the
// project's types (the variable and alarm trees, the alarm counts) can be written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace DIAViewServer
{
    /// <summary>
    /// Endpoint behaviour giving Mono's formatters the operations' known types.
    /// </summary>
    public class MonoKnownTypes : IEndpointBehavior
    {
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                // The dispatcher's formatter holds Mono's message formatter in its field impl.
                var formatter = operation.Formatter?.GetType().GetField("impl", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(operation.Formatter);
                var knownTypes = formatter?.GetType().BaseType.GetField("operation_known_types", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(formatter) as List<Type>;
                var description = endpoint.Contract.Operations.Find(operation.Name);
                if (knownTypes != null && description != null)
                {
                    knownTypes.AddRange(description.KnownTypes.Where(t => !knownTypes.Contains(t)));
                    // And string[] (an alarm count answer), which .NET's formatter knows from the contract's other
                    // operations; first, as after PropertyTree's list of strings Mono refuses it.
                    knownTypes.Insert(0, typeof(string[]));
                }
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
