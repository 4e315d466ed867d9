using System.IO;
using System.Windows;
using System.Windows.Media;
using LantaDex.HMI.MainControl;

namespace LantaDex.HMI.ShapeLib.Model
{
    /// <summary>
    /// An entry of the shape library: one symbol file (none for the pointer entry).
    /// </summary>
    public class ShapeViewItem : GroupViewItemEx
    {
        /// <summary>
        /// The symbol file; null for the pointer entry.
        /// </summary>
        public string SymbolPath { get; set; }

        /// <summary>
        /// The symbol's XAML; null for the pointer.
        /// </summary>
        public string SymbolContent
        {
            get { return SymbolPath != null && File.Exists(SymbolPath) ? File.ReadAllText(SymbolPath) : null; }
        }

        /// <summary>
        /// The view of the category that shows the entry.
        /// </summary>
        public ShapeView LogicalParent
        {
            get
            {
                DependencyObject parent = this;
                while (parent != null && !(parent is ShapeView))
                {
                    parent = VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);
                }
                return parent as ShapeView;
            }
        }
    }
}
