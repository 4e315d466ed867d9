/*
 * Window-close callback returning bool, given a Cancel or Save reason.
 */
namespace LantaDex.RTDB.Config.Remoting.Mqtt
{
    public delegate bool CloseWindowFunction(CloseWindowReasonCode reasonCode);
    public enum CloseWindowReasonCode
    {
        Cancel,
        Save
    }
}
