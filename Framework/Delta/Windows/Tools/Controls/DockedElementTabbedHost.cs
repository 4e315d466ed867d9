using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The tabs of the windows docked at one side of the docking manager.
    /// </summary>
    public class DockedElementTabbedHost : TabControl
    {
        /// <summary>
        /// Brings the tab of the given window to the front.
        /// </summary>
        public void SelectTab(FrameworkElement element)
        {
            var tab = Items.OfType<TabItemExt>().FirstOrDefault(t => ReferenceEquals(t.Content, element));
            if (tab != null)
            {
                SelectedItem = tab;
            }
        }
    }
}
