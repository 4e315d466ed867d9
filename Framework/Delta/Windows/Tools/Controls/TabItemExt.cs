using System.Windows;
using System.Windows.Controls;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The tab that holds one window of the docking manager.
    /// </summary>
    public class TabItemExt : TabItem
    {
        /// <summary>
        /// The window the tab holds.
        /// </summary>
        public FrameworkElement Element
        {
            get { return Content as FrameworkElement; }
        }
    }
}
