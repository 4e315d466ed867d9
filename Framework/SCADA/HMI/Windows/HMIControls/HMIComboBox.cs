using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A combo box; its items are its content.
    /// </summary>
    [System.Windows.Markup.ContentProperty("ItemCollection")]
    public class HMIComboBox : HMIControl
    {
        private bool _isEditable;
        private bool _isReadonly;
        private HMIItemCollection _itemCollection = new HMIItemCollection();
        private int _selectedIndex = -1;
        private string _text;

        /// <summary>
        /// Whether text can be typed.
        /// </summary>
        public bool IsEditable { get { return _isEditable; } set { _isEditable = value; Draw(); } }

        /// <summary>
        /// Whether the selection is fixed.
        /// </summary>
        public bool IsReadonly { get { return _isReadonly; } set { _isReadonly = value; Draw(); } }

        /// <summary>
        /// The items.
        /// </summary>
        public HMIItemCollection ItemCollection { get { return _itemCollection; } set { _itemCollection = value; Draw(); } }
        /// <summary>
        /// The texts of the items; setting it replaces the items. Not saved: the items are.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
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
                Draw();
            }
        }

        /// <summary>
        /// Index of the selected item.
        /// </summary>
        public int SelectedIndex { get { return _selectedIndex; } set { _selectedIndex = value; Draw(); } }

        /// <summary>
        /// The selected value.
        /// </summary>
        public object SelectedValue { get; set; }

        /// <summary>
        /// The text shown.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Text { get { return _text; } set { _text = value; Draw(); } }

        /// <summary>
        /// A combo box of the items' texts, showing the selected item, or the text when none is selected.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            var box = new ComboBox { ItemsSource = Items.Select(MultiLanguageHelper.DevGetResValue).ToList(), SelectedIndex = Math.Max(-1, SelectedIndex), IsEditable = IsEditable, IsReadOnly = IsReadonly };
            if (box.SelectedIndex < 0)
            {
                box.Text = MultiLanguageHelper.DevGetResValue(Text) ?? string.Empty;
            }
            return box;
        }
    }
}
