using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Interface.Window.Replace
{
    /// <summary>
    /// One kind of reference replaced in a window, open (HMIPanel) or closed (its XAML).
    /// </summary>
    public interface IWindowVariableReplaceBase
    {
        /// <summary>
        /// Replaces the reference in a closed window's XAML.
        /// </summary>
        bool Replace(CrossRefModel crossRefModel, XmlNode rootElement);

        /// <summary>
        /// Replaces the reference in an open window.
        /// </summary>
        bool Replace(CrossRefModel crossRefModel, HMIPanel window);

        /// <summary>
        /// Replaces the reference in a closed window's XAML as the replace information says.
        /// </summary>
        bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo);

        /// <summary>
        /// Replaces the reference in an open window as the replace information says.
        /// </summary>
        bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo);
    }
}
