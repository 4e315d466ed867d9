using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.VariableBrowser.ViewModel
{
    /// <summary>
    /// The rows and columns of a browser list: the items given (or, for PropertyViewModel rows, the
    /// properties of the model), the columns named in the header table (property name to header text,
    /// width and an optional converter resource key), and a filter "Property=a|b;Other=c" that is kept per
    /// model type for the next list of that type.
    /// </summary>
    public class DataGridViewModel : NotificationObject
    {
        private readonly Dictionary<string, string[]> _headers;
        private string _filter = string.Empty;

        /// <summary>
        /// The last filter of each kind of model, by the model's type name.
        /// </summary>
        public static Dictionary<string, string> FilterDictionary { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Lists the items (the model's properties when items is null and the rows are PropertyViewModel).
        /// </summary>
        public DataGridViewModel(object model, IEnumerable items, Type itemType, Dictionary<string, string[]> headers)
        {
            Model = model;
            ItemType = itemType;
            _headers = headers ?? new Dictionary<string, string[]>();
            if (items != null)
            {
                Children = items as IList ?? new ObservableCollection<object>(items.Cast<object>());
            }
            else
            {
                Children = new ObservableCollection<object>(itemType == typeof(PropertyViewModel) ? GetProperties(model) : Enumerable.Empty<object>());
            }
        }

        public event EventHandler FilterChanged;

        /// <summary>
        /// The object whose items are listed.
        /// </summary>
        public object Model { get; }

        /// <summary>
        /// The type of the rows.
        /// </summary>
        public Type ItemType { get; }

        /// <summary>
        /// The rows.
        /// </summary>
        public IList Children { get; }

        /// <summary>
        /// The filter, "Property=value1|value2;Other=value"; setting it applies it.
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set
            {
                _filter = value ?? string.Empty;
                if (Model != null)
                {
                    FilterDictionary[Model.GetType().Name] = _filter;
                }
                RaisePropertyChanged("Filter");
                FilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The columns of the header table, in its order.
        /// </summary>
        public List<DataGridTemplateColumn> GetColumns()
        {
            var columns = new List<DataGridTemplateColumn>();
            foreach (var header in _headers)
            {
                var binding = new Binding(header.Key) { Mode = BindingMode.OneWay };
                if (header.Value.Length > 2 && Application.Current != null)
                {
                    binding.Converter = Application.Current.TryFindResource(header.Value[2]) as IValueConverter;
                }
                var text = new FrameworkElementFactory(typeof(TextBlock));
                text.SetBinding(TextBlock.TextProperty, binding);
                text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
                double width;
                columns.Add(new DataGridTemplateColumn
                {
                    Header = header.Value.Length > 0 ? header.Value[0] : header.Key,
                    Width = header.Value.Length > 1 && double.TryParse(header.Value[1], out width) ? new DataGridLength(width) : DataGridLength.Auto,
                    SortMemberPath = header.Key,
                    IsReadOnly = true,
                    CellTemplate = new DataTemplate { VisualTree = text }
                });
            }
            return columns;
        }

        /// <summary>
        /// The distinct values of that property among the rows (value to value).
        /// </summary>
        public Dictionary<string, string> GetAllValuesByPropertyName(string propertyName)
        {
            var result = new Dictionary<string, string>();
            foreach (var child in Children)
            {
                var property = child?.GetType().GetProperty(propertyName);
                var value = property?.GetValue(child, null)?.ToString();
                if (value != null && !result.ContainsKey(value))
                {
                    result.Add(value, value);
                }
            }
            return result;
        }

        private static IEnumerable<object> GetProperties(object model)
        {
            var type = model as Type ?? (model is string ? null : model?.GetType());
            if (type == null)
            {
                yield break;
            }
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                yield return new PropertyViewModel
                {
                    Name = property.Name,
                    Type = property.PropertyType.Name,
                    TypeDisplay = property.PropertyType.Name,
                    Description = string.Empty
                };
            }
        }
    }
}
