/*
 * Names the client service kinds, each with a fixed integer value.
 */
namespace LantaDex.HMI.ClientService.Common
{
    public enum ClientType
    {
        ProjectService = 0,
        FileManageService = 1,
        UtilityService = 2,
    }
}
