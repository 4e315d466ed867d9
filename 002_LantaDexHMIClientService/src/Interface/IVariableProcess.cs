using System.Collections.Concurrent;
using System.Collections.Generic;
using LantaDex.HMI.ClientService.Model;

namespace LantaDex.HMI.ClientService.Interface
{
    /// <summary>
    /// The queue task of variable value changes: per subscription id, the changes not yet read.
    /// </summary>
    interface IVariableProcess : IMessageTask<ConcurrentQueue<VariableScribleItem>, List<VariableScribleItem>>, IMessageType
    {
    }
}
