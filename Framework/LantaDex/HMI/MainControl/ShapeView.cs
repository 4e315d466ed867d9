using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.HMI.MainControl
{
    /// <summary>
    /// The entries of one category.
    /// </summary>
    public class ShapeView : ItemsControl
    {
        /// <summary>
        /// The element that holds the view (its DataContext is the category).
        /// </summary>
        public FrameworkElement LogicalParent
        {
            get
            {
                DependencyObject parent = VisualTreeHelper.GetParent(this) ?? Parent;
                while (parent != null && !(parent is Expander))
                {
                    parent = VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);
                }
                return parent as FrameworkElement;
            }
        }
    }
}
