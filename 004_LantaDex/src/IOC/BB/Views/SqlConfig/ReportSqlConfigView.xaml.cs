/*
 * Window code-behind for a report SQL configuration editor, with all editing done by a
 * ReportSqlConfigViewModel set as its DataContext. One constructor builds a new view model from a
 * schema provider and repository, and the other reuses a given one. The window closes itself when
 * the view model raises Saved. Command handlers forward to the view model.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.ViewModel.SqlConfig;

namespace LantaDex.IOC.BB.Views.SqlConfig
{
    /// <summary>
    /// ReportSqlConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class ReportSqlConfigView : Window
    {
        public ReportSqlConfigViewModel ViewModel { get; }
        /// <summary>
        /// 新建构造函数
        /// </summary>
        /// <param name="dbSchemaProvider"></param>
        /// <param name="repository"></param>
        public ReportSqlConfigView(IDbSchemaProvider dbSchemaProvider, ISqlConfigRepository  repository)
        {
            // The view model is assigned before InitializeComponent so the XAML bindings see it
            // from the start.
            DataContext = ViewModel = new ReportSqlConfigViewModel(dbSchemaProvider, repository);
            ViewModel.Saved += ViewModel_Saved;
            InitializeComponent();
        }
        /// <summary>
        /// 编辑或查看构造函数
        /// </summary>
        /// <param name="vm"></param>
        public ReportSqlConfigView(ReportSqlConfigViewModel  vm, bool isHidden = false)
        {
            DataContext = ViewModel = vm;
            ViewModel.Saved += ViewModel_Saved;
            InitializeComponent();
            // This check must run after InitializeComponent, because TbName and CbTable exist only
            // after that call; it locks the name and table inputs.
            if (isHidden)
            {
                TbName.IsEnabled = false;
                CbTable.IsEnabled = false;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Detaching here stops a view model that was passed in and outlives the window from
            // keeping a reference to it.
            ViewModel.Saved -= ViewModel_Saved;
            base.OnClosing(e);
        }

        private void ViewModel_Saved(object sender, SqlConfigSavedEventArgs e)
        {
            this.Close();
        }

        private void AddFilter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.AddFilter();
        }

        private void RemoveFilter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is cast with as, so a parameter of another type reaches RemoveFilter
            // as null.
            ViewModel.RemoveFilter(e.Parameter as SqlConfigFilterViewModel);
        }

        private void AddColumn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.AddColumn();
        }

        private void RemoveColumn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.RemoveColumn(e.Parameter as SqlConfigColumnViewModel);
        }

        private void AddOrder_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.AddOrder();
        }

        private void RemoveOrder_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.RemoveOrder(e.Parameter as OrderItem);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes without saving, and OnClosing still detaches the Saved handler.
            Close();
        }
    }
}
