using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// A button of the ribbon.
    /// </summary>
    public class RibbonButton : Button
    {
        /// <summary>
        /// Whether the button shows as pressed (a tool that stays on, like pan).
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(bool), typeof(RibbonButton), new PropertyMetadata(false, OnIsSelectedChanged));

        /// <summary>
        /// Whether the button shows as pressed.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (RibbonButton)d;
            button.FontWeight = (bool)e.NewValue ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// A button whose pressed state is bound (bold, an alignment) turns it on or off when clicked.
        /// </summary>
        protected override void OnClick()
        {
            if (System.Windows.Data.BindingOperations.IsDataBound(this, IsSelectedProperty))
            {
                IsSelected = !IsSelected;
            }
            base.OnClick();
        }
    }

    /// <summary>
    /// The ribbon: a tab per group of tools. One tab may hold the back stage (the file page), which
    /// HideBackStage leaves for the next visible tab.
    /// </summary>
    public class Ribbon : TabControl
    {
        /// <summary>
        /// The element shown as the back stage (the content of one of the tabs).
        /// </summary>
        public static readonly DependencyProperty RibbonBackStageProperty = DependencyProperty.Register(
            "RibbonBackStage", typeof(FrameworkElement), typeof(Ribbon), new PropertyMetadata(null, OnBackStageChanged));

        /// <summary>
        /// The back stage's background.
        /// </summary>
        public static readonly DependencyProperty BackStageColorProperty = DependencyProperty.Register(
            "BackStageColor", typeof(Brush), typeof(Ribbon), new PropertyMetadata(null, OnBackStageChanged));

        /// <summary>
        /// The element shown as the back stage.
        /// </summary>
        public FrameworkElement RibbonBackStage
        {
            get { return (FrameworkElement)GetValue(RibbonBackStageProperty); }
            set { SetValue(RibbonBackStageProperty, value); }
        }

        /// <summary>
        /// The back stage's background.
        /// </summary>
        public Brush BackStageColor
        {
            get { return (Brush)GetValue(BackStageColorProperty); }
            set { SetValue(BackStageColorProperty, value); }
        }

        /// <summary>
        /// Leaves the back stage: selects the first visible tab that does not hold it.
        /// </summary>
        public void HideBackStage()
        {
            foreach (object item in Items)
            {
                var tab = item as TabItem;
                if (tab != null && tab.Visibility == Visibility.Visible && !ReferenceEquals(tab.Content, RibbonBackStage))
                {
                    SelectedItem = tab;
                    return;
                }
            }
        }

        private static void OnBackStageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ribbon = (Ribbon)d;
            if (ribbon.BackStageColor == null)
            {
                return;
            }
            var panel = ribbon.RibbonBackStage as Panel;
            if (panel != null)
            {
                panel.Background = ribbon.BackStageColor;
            }
            var control = ribbon.RibbonBackStage as Control;
            if (control != null)
            {
                control.Background = ribbon.BackStageColor;
            }
        }
    }

    /// <summary>
    /// A tab of the ribbon: its items (buttons, groups) laid out in a row.
    /// </summary>
    [ContentProperty("Items")]
    public class RibbonTab : TabItem
    {
        private readonly ItemsControl _items = new ItemsControl
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)))
        };

        /// <summary>
        /// Shows the items as the tab's content.
        /// </summary>
        public RibbonTab()
        {
            Content = _items;
        }

        /// <summary>
        /// The tab's items.
        /// </summary>
        public ItemCollection Items
        {
            get { return _items.Items; }
        }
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
