/*
 * Lists four system event kinds, with underlying values 0 to 3 in declared order.
 */
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.SystemVariable
{
    public enum SystemEventType
    {
        LogonOn,
        LogonOff,
        StartProject,
        StopProject
    }
}
