/*
 * Edit modes; Null, being zero, is the default value.
 */
namespace LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel
{
    public enum EditMode
    {
        Null,
        Edit,
        Add,
        Remove
    }
}
