using System.Linq;
using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A combo box.
    /// </summary>
    public class HMIComboBox : HMIControl
    {
        /// <summary>
        /// Whether text can be typed.
        /// </summary>
        public bool IsEditable { get; set; }

        /// <summary>
        /// Whether the selection is fixed.
        /// </summary>
        public bool IsReadonly { get; set; }

        /// <summary>
        /// The items.
        /// </summary>
        public HMIItemCollection ItemCollection { get; set; } = new HMIItemCollection();
        /// <summary>
        /// The texts of the items; setting it replaces the items.
        /// </summary>
        public string[] Items
        {
            get { return ItemCollection.Select(item => item.Text).ToArray(); }
            set
            {
                ItemCollection.Clear();
                foreach (var text in value ?? new string[0])
                {
                    ItemCollection.Add(new HMIComboItem { Text = text });
                }
            }
        }

        /// <summary>
        /// Index of the selected item.
        /// </summary>
        public int SelectedIndex { get; set; } = -1;

        /// <summary>
        /// The selected value.
        /// </summary>
        public object SelectedValue { get; set; }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text { get; set; }
    }
}
