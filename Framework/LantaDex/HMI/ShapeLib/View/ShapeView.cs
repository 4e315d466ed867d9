using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LantaDex.HMI.MainControl;
using LantaDex.HMI.ShapeLib.Model;

namespace LantaDex.HMI.ShapeLib.View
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

    /// <summary>
    /// The bar of the library's categories; it remembers the view of the selected entry.
    /// </summary>
    public class ShapeGroupBar : GroupBarEx
    {
        public ShapeGroupBar()
        {
            SelectedItemChanged += (s, e) =>
            {
                var item = SelectedObject as ShapeViewItem;
                CurrentShapeView = item == null ? null : item.LogicalParent;
                var category = CurrentShapeView == null || CurrentShapeView.LogicalParent == null
                    ? null : CurrentShapeView.LogicalParent.DataContext as ViewModel.CategoryViewModel;
                if (category != null)
                {
                    category.SelectedSymbol = item;
                }
            };
        }

        /// <summary>
        /// The view of the category whose entry is selected.
        /// </summary>
        public ShapeView CurrentShapeView { get; private set; }
    }
}
