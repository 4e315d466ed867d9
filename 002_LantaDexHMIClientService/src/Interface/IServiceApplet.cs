/*
 * Start/stop lifecycle contract, extended internally by receivers that add subscription tasks by
 * item and remove them by numeric id.
 */
using LantaDex.HMI.ClientService.Model;

namespace LantaDex.HMI.ClientService.Interface
{
    public interface IServiceApplet
    {
        void Start();
        
        void Stop();
    }

    interface IReceiveServiceApplet : IServiceApplet
    {
        void SetSubscribelData(IGetSubscribeData _data);

        void AddTask(SubscibeItem item);

        void RemoveTask(uint id);

        bool IsExistsForObject(string objectPath);

        bool IsCurrent { get; }
    }
}
