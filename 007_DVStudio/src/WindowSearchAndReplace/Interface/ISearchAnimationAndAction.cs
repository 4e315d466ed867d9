using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.WindowControl;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Interface
{
    /// <summary>
    /// The references of one window (or faceplate template), open or saved: every kind of
    /// reference a window holds, merged into one tree.
    /// </summary>
    public interface ISearchAnimationAndAction
    {
        /// <summary>
        /// The search the tree is built for.
        /// </summary>
        SearchModel SearchModel { get; set; }

        /// <summary>
        /// Builds the references of an open window.
        /// </summary>
        CrossRefModel Search(HMIPanel window);

        /// <summary>
        /// Builds the references of a saved window (its XAML file).
        /// </summary>
        CrossRefModel Search(string windowPath);

        /// <summary>
        /// Builds the variable references of an open window.
        /// </summary>
        CrossRefModel SearchVariable(HMIPanel window);

        /// <summary>
        /// Builds the variable references of a saved window (its XAML file).
        /// </summary>
        CrossRefModel SearchVariable(string windowPath);
    }
}
