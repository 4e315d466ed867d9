/*
 * Dialog that shows a DescriptionAnalyzViewModel in a data grid and hands back the text it
 * produces. The constructor makes the view model the data context. The grid numbers its rows and
 * passes sorting to a shared helper. OK closes the dialog with a true result, and
 * GengerateDescription then asks the same view model for the description.
 */
using System.Windows;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// DescriptionView.xaml 的交互逻辑
    /// </summary>
    public partial class DescriptionView : Window
    {
        private DescriptionAnalyzViewModel _descriptionAnalyzViewModel;
        public DescriptionView(DescriptionAnalyzViewModel descriptionAnalyzViewModel)
        {
            InitializeComponent();
            this._descriptionAnalyzViewModel = descriptionAnalyzViewModel;
            this.DataContext = this._descriptionAnalyzViewModel;
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(ParasDataGrid, e);
        }

        /// <summary>
        /// 点击确定
        /// </summary>
        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        /// <summary>
        /// 生成注释描述
        /// </summary>
        public string GengerateDescription()
        {
            return this._descriptionAnalyzViewModel.GenerateDescription();
        }
    }
}
