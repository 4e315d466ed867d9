using System.Windows.Controls;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// A button of the ribbon.
    /// </summary>
    public class RibbonButton : Button
    {
    }

    /// <summary>
    /// A drop-down list of the ribbon.
    /// </summary>
    public class RibbonComboBox : ComboBox
    {
        public RibbonComboBox()
        {
            AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent,
                new TextChangedEventHandler((s, e) => OnEditTextChanged()));
        }

        /// <summary>Raised when the text typed into the editable box changes.</summary>
        public event System.EventHandler EditTextChanged;

        private void OnEditTextChanged()
        {
            System.EventHandler handler = EditTextChanged;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// An entry of a ribbon drop-down list.
    /// </summary>
    public class RibbonComboBoxItem : ComboBoxItem
    {
    }

    /// <summary>
    /// A check box of the ribbon.
    /// </summary>
    public class RibbonCheckBox : CheckBox
    {
    }

    /// <summary>
    /// A menu entry of the ribbon.
    /// </summary>
    public class RibbonMenuItem : MenuItem
    {
    }
}
