/*
 * A window that lists SQL-report relations from the given view model. It closes itself when the
 * view model raises Saved or when Cancel is clicked, and it drops that subscription while closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.IOC.BB.ViewModel;
using LantaDex.IOC.BB.ViewModel.SqlConfig;

namespace LantaDex.IOC.BB.Views.SqlConfig
{
    /// <summary>
    /// ReportSqlReferenceView.xaml 的交互逻辑
    /// </summary>
    public partial class ReportSqlReferenceView : Window
    {
        public ReportSqlReferenceView(SqlReportRelationListViewModel vm)
        {
            // DataContext is set before InitializeComponent, so bindings resolve against the view
            // model as the XAML loads.
            this.DataContext = ViewModel = vm;
            ViewModel.Saved += ViewModel_Saved;
            InitializeComponent();
        }

        private void ViewModel_Saved(object sender, EventArgs e)
        {
            Close();
        }

        public SqlReportRelationListViewModel ViewModel { get; }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Unsubscribing removes the view model's reference to this window's handler.
            ViewModel.Saved -= ViewModel_Saved;
            base.OnClosing(e);
        }


        /// <summary>
        /// 添加行号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
    }
}
