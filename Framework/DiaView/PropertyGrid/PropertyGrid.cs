using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DiaView.PropertyGrid.Events;

namespace DiaView.PropertyGrid
{
    /// <summary>
    /// The rows of a property grid.
    /// </summary>
    public class PropertyView : StackPanel
    {
        /// <summary>
        /// True while the rows are being filled (values set then are not edits).
        /// </summary>
        public bool _isInit;
    }

    /// <summary>
    /// Shows the public, writable properties of the selected object (or of a List&lt;object&gt; of
    /// objects: the first one's values) as text boxes, grouped by category; a value typed in is converted
    /// with the property's type converter, set on the object(s) and told by PropertyValueChanged.
    /// </summary>
    public class PropertyGrid : UserControl
    {
        /// <summary>
        /// The shown object.
        /// </summary>
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PropertyGrid)d).RefreshPropertygrid()));

        private readonly TextBlock _description = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4) };
        private readonly RowDefinition _descriptionRow = new RowDefinition { Height = new GridLength(63) };

        public PropertyGrid()
        {
            PART_PropertyView = new PropertyView();
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(_descriptionRow);
            var scroll = new ScrollViewer { Content = PART_PropertyView, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            grid.Children.Add(scroll);
            Grid.SetRow(_description, 1);
            grid.Children.Add(_description);
            Content = grid;
        }

        /// <summary>
        /// Raised when a value was set.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> PropertyValueChanged;

        /// <summary>
        /// The rows.
        /// </summary>
        public PropertyView PART_PropertyView { get; private set; }

        /// <summary>
        /// The shown object.
        /// </summary>
        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        /// <summary>
        /// Whether the description under the rows is shown.
        /// </summary>
        public Visibility DescriptionPanelVisibility
        {
            get { return _description.Visibility; }
            set { _description.Visibility = value; }
        }

        /// <summary>
        /// The height of the description under the rows.
        /// </summary>
        public GridLength DescriptionPanelHeight
        {
            get { return _descriptionRow.Height; }
            set { _descriptionRow.Height = value; }
        }

        /// <summary>
        /// Fills the rows again from the shown object.
        /// </summary>
        public void RefreshPropertygrid()
        {
            PART_PropertyView._isInit = true;
            PART_PropertyView.Children.Clear();
            var targets = Targets();
            if (targets.Count > 0)
            {
                var items = targets[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsShown(p)
                                && targets.All(t => p.DeclaringType.IsInstanceOfType(t)))
                    .Select(p => new PropertyItem(p))
                    .OrderBy(i => i.Category).ThenBy(i => i.DisplayName);
                string category = null;
                foreach (var item in items)
                {
                    if (item.Category != category)
                    {
                        category = item.Category;
                        PART_PropertyView.Children.Add(new TextBlock { Text = category, FontWeight = FontWeights.Bold, Margin = new Thickness(2, 6, 2, 2) });
                    }
                    PART_PropertyView.Children.Add(Row(item, targets));
                }
            }
            PART_PropertyView._isInit = false;
        }

        private List<object> Targets()
        {
            var list = SelectedObject as List<object>;
            if (list != null)
            {
                return list.Where(o => o != null).ToList();
            }
            return SelectedObject == null ? new List<object>() : new List<object> { SelectedObject };
        }

        private static bool IsShown(PropertyInfo property)
        {
            var browsable = property.GetCustomAttribute<BrowsableAttribute>();
            return (browsable == null || browsable.Browsable)
                   && TypeDescriptor.GetConverter(property.PropertyType).CanConvertFrom(typeof(string));
        }

        private FrameworkElement Row(PropertyItem item, List<object> targets)
        {
            var converter = TypeDescriptor.GetConverter(item.PropertyInformation.PropertyType);
            var row = new DockPanel { Margin = new Thickness(2) };
            var label = new TextBlock { Text = item.DisplayName, Width = 120, ToolTip = item.Name };
            var box = new TextBox { Text = converter.ConvertToString(null, CultureInfo.CurrentCulture, item.PropertyInformation.GetValue(targets[0])) };
            row.Children.Add(label);
            row.Children.Add(box);
            box.GotFocus += (s, e) => _description.Text = item.Description;
            box.LostFocus += (s, e) => Commit(item, targets, converter, box);
            box.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    Commit(item, targets, converter, box);
                }
            };
            return row;
        }

        private void Commit(PropertyItem item, List<object> targets, TypeConverter converter, TextBox box)
        {
            object newValue;
            try
            {
                newValue = converter.ConvertFromString(null, CultureInfo.CurrentCulture, box.Text);
            }
            catch (Exception)
            {
                box.Text = converter.ConvertToString(null, CultureInfo.CurrentCulture, item.PropertyInformation.GetValue(targets[0]));
                return;
            }
            var oldValues = targets.Select(t => item.PropertyInformation.GetValue(t)).ToList();
            // Compared as text: a converted collection or brush is a new object even when nothing was edited.
            string newText = converter.ConvertToString(null, CultureInfo.CurrentCulture, newValue);
            if (oldValues.All(v => converter.ConvertToString(null, CultureInfo.CurrentCulture, v) == newText))
            {
                return;
            }
            foreach (var target in targets)
            {
                item.PropertyInformation.SetValue(target, newValue);
            }
            var args = SelectedObject is List<object>
                ? new ValueChangedEventArgs(item, oldValues, targets.Select(t => newValue).ToList())
                : new ValueChangedEventArgs(item, oldValues[0], newValue);
            PropertyValueChanged?.Invoke(this, args);
        }
    }
}
