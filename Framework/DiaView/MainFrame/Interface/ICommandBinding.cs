using System.Windows;

namespace DiaView.MainFrame.Interface
{
    /// <summary>
    /// Joins a document's editor to the main window's ribbon and commands when it becomes the active tab.
    /// </summary>
    public interface ICommandBinding
    {
        /// <summary>
        /// Binds the editor's commands and shows its ribbon tab.
        /// </summary>
        void InitCommand(IInputElement control);

        /// <summary>
        /// Shows the ribbon groups of the editor and hides the others.
        /// </summary>
        void RaiseTabChange(object obj);
    }
}
