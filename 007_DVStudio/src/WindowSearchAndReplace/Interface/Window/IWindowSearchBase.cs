using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Interface.Window.Search
{
    /// <summary>
    /// One kind of reference searched in a window, open (HMIPanel) or closed (its XAML).
    /// </summary>
    public interface IWindowSearchBase
    {
        /// <summary>
        /// Builds the references of an open window.
        /// </summary>
        CrossRefModel Search(HMIPanel hmiWindow);

        /// <summary>
        /// Builds the references of a closed window's XAML.
        /// </summary>
        CrossRefModel Search(XmlDocument document);

        /// <summary>
        /// Builds the variable references of a closed window's XAML.
        /// </summary>
        CrossRefModel SearchVariable(XmlDocument document);

        /// <summary>
        /// Builds the variable references of an open window.
        /// </summary>
        CrossRefModel SearchVariable(HMIPanel hmiPanel);
    }
}
