using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.MainControl;
using LantaDex.HMI.ShapeLib.Model;

namespace LantaDex.HMI.ShapeLib.View
{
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
