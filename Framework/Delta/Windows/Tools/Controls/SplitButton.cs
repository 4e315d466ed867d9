using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// A ribbon button with a drop-down part: the button raises Click, the arrow opens the items.
    /// </summary>
    public class SplitButton : HeaderedItemsControl
    {
        /// <summary>
        /// Raised when the button part is clicked.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SplitButton));

        /// <summary>
        /// Whether the items are shown.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen", typeof(bool), typeof(SplitButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private static readonly ControlTemplate DefaultTemplate = (ControlTemplate)XamlReader.Parse(
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' " +
            "xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='HeaderedItemsControl'>" +
            "<StackPanel Orientation='Horizontal'>" +
            "<Button x:Name='PART_Button' Content='{TemplateBinding Header}'/>" +
            "<ToggleButton x:Name='PART_Toggle' Content='&#x25BE;'/>" +
            "<Popup x:Name='PART_Popup' PlacementTarget='{Binding ElementName=PART_Button}' StaysOpen='False'>" +
            "<Border Background='White' BorderBrush='Gray' BorderThickness='1'><ItemsPresenter/></Border>" +
            "</Popup></StackPanel></ControlTemplate>");

        /// <summary>
        /// Gives the button its template.
        /// </summary>
        public SplitButton()
        {
            Template = DefaultTemplate;
        }

        /// <summary>
        /// The small icon shown on the button.
        /// </summary>
        public System.Windows.Media.ImageSource SmallIcon
        {
            get { return _smallIcon; }
            set
            {
                _smallIcon = value;
                Header = new System.Windows.Controls.Image { Source = value, Width = 16, Height = 16 };
            }
        }

        private System.Windows.Media.ImageSource _smallIcon;

        /// <summary>
        /// Raised when the button part is clicked.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Whether the items are shown.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// Joins the parts of the template to Click and IsDropDownOpen.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Button") is Button button)
            {
                button.Click += (s, e) => RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            }
            var binding = new Binding("IsDropDownOpen") { Source = this, Mode = BindingMode.TwoWay };
            (GetTemplateChild("PART_Toggle") as ToggleButton)?.SetBinding(ToggleButton.IsCheckedProperty, binding);
            (GetTemplateChild("PART_Popup") as Popup)?.SetBinding(Popup.IsOpenProperty, binding);
        }
    }
}
