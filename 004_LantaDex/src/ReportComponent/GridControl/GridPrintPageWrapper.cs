/*
 * Exposes a page number and a total page count as WPF dependency properties, so each value can
 * serve as a data-binding source or target.
 */
using System.Windows;

namespace LantaDex.ReportComponent.GridControl
{
    internal class GridPrintPageWrapper : DependencyObject
    {
        /// <summary>
        /// Registered without metadata, so each value reads 0 until it is set.
        /// </summary>
        public static readonly DependencyProperty PageNumberProperty = DependencyProperty.Register("PageNumber", typeof(int), typeof(GridPrintPageWrapper));
        public static readonly DependencyProperty TotalPageProperty = DependencyProperty.Register("TotalPage", typeof(int), typeof(GridPrintPageWrapper));

        public int PageNumber
        {
            get { return (int)GetValue(PageNumberProperty); }
            set { SetValue(PageNumberProperty, value); }
        }

        public int TotalPage
        {
            get { return (int)GetValue(TotalPageProperty); }
            set { SetValue(TotalPageProperty, value); }
        }
    }

}
