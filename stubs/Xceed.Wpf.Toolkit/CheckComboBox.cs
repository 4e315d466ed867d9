// Stand-in for Xceed.Wpf.Toolkit (CheckComboBox): a combo box whose items are checked; only the
// members the suite calls, written from its callers.
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A combo box for picking several items; here a plain combo box.
    /// </summary>
    public class CheckComboBox : ComboBox
    {
    }
}
