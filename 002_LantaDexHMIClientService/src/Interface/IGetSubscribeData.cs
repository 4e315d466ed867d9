/*
 * Contract for producing the message array for one subscription item and message handler.
 */
using LantaDex.HMI.ClientService.Model;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Interface
{
    interface IGetSubscribeData
    {
        Message[] GetData(SubscibeItem item, IMessageType itask);
    }
}
