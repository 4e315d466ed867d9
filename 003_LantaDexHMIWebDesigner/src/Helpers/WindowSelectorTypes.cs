/*
 * Lists three window actions: close, open, or open and close others.
 */
namespace LantaDex.HMI.WebDesigner.Helpers
{
    internal enum WindowSelectorTypes
    {
        Close,
        OpenAndCloseOthers,
        Open,
    }
}
