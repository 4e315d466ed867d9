/*
 * Dialog for the SQL config manager. A save in the view model sets DialogResult true and closes
 * the dialog, while cancel closes it with no result. Both paths unsubscribe from OnSaved.
 */
using LantaDex.RENNOTIX.BB.Model;
using LantaDex.RENNOTIX.BB.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RENNOTIX.BB.Views
{
	/// <summary>
	/// HmiClinetSqlConfigManagerView.xaml 的交互逻辑
	/// </summary>
	public partial class HmiClinetSqlConfigManagerView : Window
	{
		
		public HmiClinetSqlConfigManagerView(HmiClientSqlConfigManagerViewModel vm)
		{
			// The data context is set before InitializeComponent so that bindings find the view
			// model when they load.
			DataContext = ViewModel = vm;
			ViewModel.OnSaved += ViewModel_Saved;
			InitializeComponent();
		}

		public HmiClientSqlConfigManagerViewModel ViewModel { get; }
		

		private void ViewModel_Saved(object sender, EventArgs e)
		{
			DialogResult = true;
			Close();
			ViewModel.OnSaved -= ViewModel_Saved;
		}

		private void grid_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			// Row headers show 1-based numbers.
			e.Row.Header = e.Row.GetIndex() + 1;
		}

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
			ViewModel.OnSaved -= ViewModel_Saved;
		}
	}
}
