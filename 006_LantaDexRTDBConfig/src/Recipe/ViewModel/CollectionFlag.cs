/*
 * Names the kind of collection change: add, delete, clear, change.
 */
namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
    public enum CollectionFlag
    {
        Add,
        Delete,
        Clear,
        Change
    }
}
