/*
 * Two conversion enums with identical members and values, plus read/write access modes, all with
 * explicit numbers.
 */
namespace LantaDex.HMI.ClientService.IO
{
    public enum DataConversionType
    {
        None = 0,
        Linear = 1,
        Square = 2,
    }

    public enum IoDataConversionType
    {
        None = 0,
        Linear = 1,
        Square = 2,
    }

    public enum ReadWriteType
    {
        ReadWrite = 0,
        ReadOnly = 1,
        WriteOnly = 2
    }

}
