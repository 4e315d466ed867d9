/*
 * The two variable operations: replacing a variable or deleting it.
 */
namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    public enum OperateVariable
    {
        ReplaceVariable,
        DeleteVariable
    }
}
