/*
 * Internal contracts for subscriptions: a concurrent item store searchable by object path, and a
 * handler for one service kind that updates data and builds a Message from JSON.
 */
using LantaDex.HMI.ClientService.Model;
using DIAView.Common.Project;
using System.Collections.Concurrent;

namespace LantaDex.HMI.ClientService.Interface
{
    interface IMessageTask<T,K>
    {
        ConcurrentDictionary<object, T> Items { get; set; }
        K FindItems(object objectPath);
    }

    interface IMessageType
    {
        ServiceEnum MessageType { get;}

        void UpdateData(Message item, SubscibeItem sitem);

        Message InterceptAopGetDataValueItem(string json);
    }
}
