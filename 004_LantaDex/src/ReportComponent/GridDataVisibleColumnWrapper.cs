/*
 * Gives a WPF Binding a target: the Value dependency property on this FrameworkElement holds the
 * bound result, and SetValueBinding also stores the binding's path string in MappingName.
 */
using System.Windows;
using System.Windows.Data;

namespace LantaDex.ReportComponent
{
    class GridDataVisibleColumnWrapper : FrameworkElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(GridDataVisibleColumnWrapper), new PropertyMetadata(null));

        public GridDataVisibleColumnWrapper()
        {
        }

        public object Value
        {
            get => this.GetValue(ValueProperty);

            set => this.SetValue(ValueProperty, value);
        }

        public void SetValueBinding(Binding binding)
        {
            // Any existing binding on Value is cleared first, so only the new binding remains.
            if (this.GetBindingExpression(ValueProperty) != null)
            {
                this.ClearValue(ValueProperty);
            }

            // If the binding has no path, MappingName keeps its previous value.
            if (binding.Path != null)
            {
                this.MappingName = binding.Path.Path;
            }

            // For an async binding with a path, only the path string is bound. The new binding
            // then resolves against this element's DataContext and does not carry the original's
            // Source, Converter or IsAsync settings.
            if (binding.IsAsync && binding.Path != null)
            {
                this.SetBinding(ValueProperty, binding.Path.Path);
            }
            else
            {
                this.SetBinding(ValueProperty, binding);
            }
        }

        public string MappingName
        {
            get;
            set;
        }
    }
}
