/*
 * Transport binding choices for service clients, fixed at 0 to 2.
 */
namespace LantaDex.HMI.ClientService.Common
{
    public enum ServiceClientBindingType
    {
        Http = 0,
        Pipe = 1,
        Tcp = 2,
    }
}
