using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.HistoryVariable.View
{
	/// <summary>
	/// HistoryVariableView.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class HistoryVariableView : UserControl, IDisposable
	{
		#region 변수
		private BusyWindows _busyIndicator;
		public static RoutedUICommand AddVariableRecordItemCommand = new RoutedUICommand(); //// 히스토리 변수 추가 커맨드
		public static RoutedUICommand InsertVariableRecordItemCommand = new RoutedUICommand(); //// 히스토리 변수 삽입 커맨드
		public static RoutedUICommand OpenVariableBrowserCommand = new RoutedUICommand(); //// 변수 선택 창 열기 커맨드
		public static RoutedUICommand ExportToExcelCommand = new RoutedUICommand(); //// 엑셀 내보내기 커맨드
		public static RoutedUICommand ImportFromExcelCommand = new RoutedUICommand(); //// 엑셀 가져오기 커맨드
		public static RoutedUICommand DeleteCommand = new RoutedUICommand(); //// 삭제 커맨드
		public static RoutedUICommand SelectAllCommand = new RoutedUICommand(); //// 전체선택 커맨드

		/// <summary>
		/// 히스토리 변수 그룹 뷰모델
		/// </summary>
		private readonly HistoryVariableGroupViewModel _historyVariableGroupViewModel;
		#endregion

		#region 생성자
		public HistoryVariableView(HistoryVariableGroupViewModel historyVariableGroupViewModel)
		{
			// DataContext is set before InitializeComponent so the XAML bindings resolve against
			// the view model.
			DataContext = historyVariableGroupViewModel;
			_historyVariableGroupViewModel = historyVariableGroupViewModel;
			InitializeComponent();
			// This handler is removed again in Dispose.
			_historyVariableGroupViewModel.Children.UpdateError += Children_UpdateError;
		}
		#endregion

		#region 함수
		/// <summary>
		/// 변수 리스트 변경시 이벤트
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 Args</param>
		private void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A Reset needs a full refresh. Other changes only shift row numbers.
			if (e.Action != NotifyCollectionChangedAction.Reset)
				DataGridCustomStyles.RefreshDataGridRowNumbers(HistoryVariableDataGrid);
			else
				DataGridCustomStyles.Refresh(HistoryVariableDataGrid);
		}

		/// <summary>
		/// 저장시 실행 하는 핸들러
		/// </summary>
		public void Save()
		{
			_historyVariableGroupViewModel.Save();
		}

		/// <summary>
		/// 화면 닫기 실행 핸들러
		/// </summary>
		public void PreviewClose()
		{
			// Focus moves to the grid before CommitEdit, so a cell still being edited is written
			// back before closing.
			HistoryVariableDataGrid.Focus();
			HistoryVariableDataGrid.CommitEdit();
		}

		/// <summary>
		/// 닫기 버튼 실행 핸들러
		/// </summary>
		public void Close()
		{
			// The view model is closed before Dispose detaches the event handler and clears
			// DataContext.
			_historyVariableGroupViewModel.Close();
			Dispose();
		}

		/// <summary>
		/// 실행 하기위한 체크
		/// </summary>
		/// <returns>성공 실패 여부</returns>
		private bool CheckCanExcute()
		{
			// Every CanExecute handler starts from this value, so it is always true here.
			return true;
		}

		/// <summary>
		/// 변수이력 항목 추가 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteAddVariableRecordItem(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CheckCanExcute();
		}

		/// <summary>
		/// 변수이력 항목 추가 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteAddVariableRecordItem(object sender, ExecutedRoutedEventArgs e)
		{
			// The pending cell edit is committed before the new row takes the selection.
			HistoryVariableDataGrid.CommitEdit();
			var historyVariableViewModel = _historyVariableGroupViewModel.AddVariableRecordItem();
			HistoryVariableDataGrid.SelectedItem = historyVariableViewModel;
			HistoryVariableDataGrid.Focus();
		}

		/// <summary>
		/// 변수이력 항목 삽입 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteInsertVariableRecordItem(object sender, CanExecuteRoutedEventArgs e)
		{
			var check = CheckCanExcute();
			// Insert needs at least one existing row. It is disabled on an empty list.
			if (check)
				if (_historyVariableGroupViewModel != null && !(_historyVariableGroupViewModel.Children.Count > 0))
					check = false;
			e.CanExecute = check;
		}

		/// <summary>
		/// 변수이력 항목 삽입 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteInsertVariableRecordItem(object sender, ExecutedRoutedEventArgs e)
		{
			HistoryVariableDataGrid.CommitEdit();
			var historyVariableViewModel = _historyVariableGroupViewModel.InsertVariableRecordItem(HistoryVariableDataGrid.SelectedItems);
			HistoryVariableDataGrid.SelectedItem = historyVariableViewModel;

			DataGridCustomStyles.RefreshDataGridRowNumbers(HistoryVariableDataGrid);
		}

		/// <summary>
		/// 변수이력 항목 삭제 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteDeleteVariableRecordItem(object sender, CanExecuteRoutedEventArgs e)
		{
			var check = CheckCanExcute();
			if (check)
				if (HistoryVariableDataGrid != null && !(HistoryVariableDataGrid.SelectedItems.Count > 0))
					check = false;
			e.CanExecute = check;
		}

		/// <summary>
		/// 변수이력 항목 삭제 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteDeleteVariableRecordItem(object sender, ExecutedRoutedEventArgs e)
		{
			// Delete is ignored while the left mouse button is held down.
			if (Mouse.LeftButton == MouseButtonState.Pressed)
				return;

			var items = HistoryVariableDataGrid.SelectedItems.OfType<HistoryVariableViewModel>().ToList();
			if (items.Count <= 0)
				return;
			// This is the first position of the removed block. For example, if rows 3 to 5 are
			// selected, the last index is 5 and the count is 3, giving 3. After the delete, the
			// row now at 3 is the one that followed the block.
			var index = HistoryVariableDataGrid.Items.IndexOf(items[items.Count - 1]);
			index = index - items.Count + 1;

			// The selection is copied to a list first, so the worker thread never reads the grid's
			// live SelectedItems.
			Action history = () => _historyVariableGroupViewModel.DeleteVariableRecordItem(items);
			history.BeginInvoke(EndCallBack, null);

			// ShowDialog blocks here until EndCallBack closes the window, so the lines below run
			// only after the delete has finished on the worker thread.
			OpenBusyIndicator(true, Resource.RemoveHistoryVariable, AnimationTypes.Box1);
			// If the block was at the end of the list, selection falls back to the last row. If
			// the list is now empty, this gives -1 and the selection is cleared.
			index = index >= (HistoryVariableDataGrid.Items.Count) ? HistoryVariableDataGrid.Items.Count - 1 : index;
			HistoryVariableDataGrid.SelectedItem = index >= 0 ? HistoryVariableDataGrid.Items[index] : null;
			HistoryVariableDataGrid.Focus();
		}

		/// <summary>
		/// 솔루션 변수 리스트 전체 선택 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CheckCanExcute();
		}

		/// <summary>
		/// 솔루션 변수 리스트 전체 선택 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
		{
			HistoryVariableDataGrid.SelectAll();
		}

		/// <summary>
		/// 저장 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
		{
			var check = CheckCanExcute();
			if (check)
				if (_historyVariableGroupViewModel != null && !_historyVariableGroupViewModel.IsChanged)
					check = false;
			e.CanExecute = check;
		}

		/// <summary>
		/// 저장 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
		{
			HistoryVariableDataGrid.Focus();

			//// History
			Action history = Save;
			// Save runs on a thread-pool thread, not the UI thread.
			history.BeginInvoke(EndCallBack, null);

			OpenBusyIndicator(true, Resource.SaveHistoryVariable, AnimationTypes.Box1);
		}

		/// <summary>
		/// 변수 선택 창 열기 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteOpenVariableBrowser(object sender, CanExecuteRoutedEventArgs e)
		{
			var check = CheckCanExcute();
			// The browser needs at least one row to target.
			if (check)
				if (_historyVariableGroupViewModel != null && !(_historyVariableGroupViewModel.Children.Count > 0))
					check = false;
			e.CanExecute = check;
		}

		/// <summary>
		/// 변수 선택 창 열기 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteOpenVariableBrowser(object sender, ExecutedRoutedEventArgs e)
		{
			_historyVariableGroupViewModel.OpenVariableBrowser(HistoryVariableDataGrid.SelectedItem as HistoryVariableViewModel, this);
		}

		/// <summary>
		/// 툴바 로드시 기능 내용
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			var toolBar = sender as ToolBar;
			if (toolBar == null)
				return;

			// Both part names are looked up in the ToolBar's template. They are used only if
			// present: the overflow area is hidden and the panel margin removed.
			var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
			if (overflowGrid != null)
			{
				overflowGrid.Visibility = Visibility.Collapsed;
			}

			var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
			if (mainPanelBorder != null)
			{
				mainPanelBorder.Margin = new Thickness(0.0);
			}
		}

		/// <summary>
		/// 히스토리 변수 화면 로드시 실행되는 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void HistoryVariableView_OnLoaded(object sender, RoutedEventArgs e)
		{
			DataGridCustomStyles.UpdateLastColumnWidth(HistoryVariableDataGrid);
		}

		//// 엑셀 Export
		/// <summary>
		/// 엑셀 변수 Export 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteExportToExcel(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CheckCanExcute() && _historyVariableGroupViewModel.Children.Count > 0;
		}

		/// <summary>
		/// 엑셀 변수 Export 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteExportToExcel(object sender, ExecutedRoutedEventArgs e)
		{
			MessageBoxManager.BeginForSaveLanguage();

			var saveFileDialog = new SaveFileDialog
			{
				Filter = Resource.ExcelInfo,
				Title = Resource.Export
			};
			if (saveFileDialog.ShowDialog() == true)
			{
				Logger.Trace("### History Variable(Old) Export to Excel Start ###");

				if (ImportExportExcel.IsUsed(saveFileDialog.FileName))
				{
					MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotExport, saveFileDialog.FileName));
					// Every BeginForSaveLanguage is paired with EndForSaveLanguage, including on
					// this early return.
					MessageBoxManager.EndForSaveLanguage();
					return;
				}

				//// Export
				Action export = () => _historyVariableGroupViewModel.ExportToExcel(saveFileDialog.FileName);
				export.BeginInvoke(EndCallBack, null);

				OpenBusyIndicator(true, Resource.ExportHistoryVariable, AnimationTypes.Box1);

				// This trace is written after the busy window closes, so it marks the end of the
				// export itself.
				Logger.Trace("### History Variable(Old) Export to Excel End ###");
			}

			MessageBoxManager.EndForSaveLanguage();
			HistoryVariableDataGrid.Focus();
		}

		/// <summary>
		/// 핸들러를 통해 콜백 받는 함수
		/// </summary>
		/// <param name="ar">ASync표시자</param>
		private void EndCallBack(IAsyncResult ar)
		{
			// This is called on the worker thread. Invoke marshals the close to the UI thread and
			// blocks the worker until it is done.
			Exception error = null;
			try
			{
				((Action)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
			}
			catch (Exception ex)
			{
				error = ex;
				Logger.Trace(ex.ToString());
			}
			Dispatcher.Invoke(new Action(() =>
			{
				CloseBusyIndicator();
				if (error != null)
					MessageBox.Show(Application.Current.MainWindow, error.Message);
			}));
		}

		/// <summary>
		/// busyIndicator 생성
		/// </summary>
		/// <param name="isBusy">작동여부</param>
		/// <param name="header">메시지</param>
		/// <param name="animationType">타입</param>
		private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.Circle1)
		{
			// Only one busy window is kept. Any earlier one is closed before a new one is opened.
			CloseBusyIndicator();
			_busyIndicator = new BusyWindows(isBusy, header, animationType)
			{
				Owner = Application.Current.MainWindow
			};
			// This runs a nested message loop. If the worker finishes before the window shows, the
			// close queued by EndCallBack waits in that loop. _busyIndicator is already set by
			// then, so the close still finds the window.
			_busyIndicator.ShowDialog();
		}

		/// <summary>
		/// busyIndicator 닫기
		/// </summary>
		private void CloseBusyIndicator()
		{
			if (_busyIndicator != null)
			{
				_busyIndicator.Close();
				_busyIndicator = null;
			}
		}

		//// 엑셀 Import
		/// <summary>
		/// 엑셀 변수 Import 캔 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void CanExcuteImportFromExcel(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CheckCanExcute();
		}

		/// <summary>
		/// 엑셀 변수 Import 실행 이벤트 핸들러
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void ExcuteImportFromExcel(object sender, ExecutedRoutedEventArgs e)
		{
			HistoryVariableDataGrid.CommitEdit();

			var openFileDialog = new OpenFileDialog
			{
				Filter = Resource.ExcelInfo,
				Title = Resource.Import
			};
			if (openFileDialog.ShowDialog() == true)
			{
				Logger.Trace("### History Variable(Old) Import from Excel Start ###");
				if (ImportExportExcel.IsUsed(openFileDialog.FileName))
				{
					MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, openFileDialog.FileName));
					return;
				}

				// The grid is detached while the worker thread changes Children. It is reattached
				// below only after the busy window has closed.
				HistoryVariableDataGrid.ItemsSource = null;

				//// Import
				Action import = () => _historyVariableGroupViewModel.ImportFromExcel(openFileDialog.FileName);
				import.BeginInvoke(EndCallBack, null);

				OpenBusyIndicator(true, Resource.ImportHistoryVariable, AnimationTypes.Box1);

				// Selection is reset to the first imported row. If the import left the list empty,
				// nothing is selected.
				HistoryVariableDataGrid.ItemsSource = _historyVariableGroupViewModel.Children;
				HistoryVariableDataGrid.SelectedItems.Clear();
				if (_historyVariableGroupViewModel.Children.Count > 0)
					HistoryVariableDataGrid.SelectedItem = _historyVariableGroupViewModel.Children[0];

				Logger.Trace("### History Variable(Old) Import from Excel End ###");
			}
			HistoryVariableDataGrid.Focus();
		}
		#endregion

		public void Dispose()
		{
			// This detaches the handler added in the constructor, so the collection no longer
			// holds this view through it.
			if (_historyVariableGroupViewModel != null)
				_historyVariableGroupViewModel.Children.UpdateError -= Children_UpdateError;
			this.DataContext = null;
		}

		/// <summary>
		/// 변수이력 표시방식 초기화 하는 이벤트 핸들러
		/// </summary>
		/// <param name="sender">로딩된 ComboBox</param>
		/// <param name="e">이벤트 args</param>
		private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
		{
			// The index comes from the grid's SelectedItem, not the row that owns this ComboBox.
			// It falls back to 0 when no row is selected or no display value matches.
			var historyVariableViewModel = HistoryVariableDataGrid.SelectedItem as HistoryVariableViewModel;
			if (historyVariableViewModel != null && sender is ComboBox)
			{
				(sender as ComboBox).SelectedIndex = ((Func<int>)
					(() =>
						{
							int i = 0;
							foreach (KeyValuePair<string, string> kv in VariableRecordItemStorageMode.VariableRecordItemStorageModes)
							{
								if (kv.Value == historyVariableViewModel.DisplayRecordItem)
								{
									return i;
								}

								i++;
							}
							return 0;
						}
						))();
			}
			else
			{
				if (sender is ComboBox)
				{
					(sender as ComboBox).SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// 마우스를 드랍시 DataGrid focus
		/// </summary>
		/// <param name="sender">객체</param>
		/// <param name="e">이벤트 인자</param>
		private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			HistoryVariableDataGrid.Focus();
		}

		/// <summary>
		/// 로우 넘버 추가
		/// </summary>
		/// <param name="sender">이벤트 발생자</param>
		/// <param name="e">이벤트 인수</param>
		private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
		{
			// The header is 1-based. The first row, index 0, shows 1.
			e.Row.Header = e.Row.GetIndex() + 1;
		}

		/// <summary>
		/// 컬럼 정렬시 헤더 표시 방법
		/// </summary>
		/// <param name="sender">이벤트 발생자</param>
		/// <param name="e">이벤트 인수</param>
		private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
		{
			DataGridCustomStyles.Sorting(HistoryVariableDataGrid, e);
		}
	}

	/// <summary>
	/// The converter returns the strings "True" and "False", not bool values. A null parameter, or
	/// a value that is not an integer, throws.
	/// </summary>
	public class IsEnabledConvert : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if(parameter.ToString() == "BufferLength")
			{
				// For "BufferLength", 0 and 1 map to "True".
				if (int.Parse(value.ToString()) == 0 || 
					int.Parse(value.ToString()) == 1)
					return bool.TrueString;
				else
					return bool.FalseString;
			}
			else if(parameter.ToString() == "ChangedDatabaseTime")
			{
				// For "ChangedDatabaseTime", only 6 maps to "True".
				if (int.Parse(value.ToString()) == 6)
					return bool.TrueString;
				else
					return bool.FalseString;
			}
			// For any other parameter, 1 and 2 map to "True".
			if (int.Parse(value.ToString()) == 2 ||
				int.Parse(value.ToString()) == 1)
				return bool.TrueString;
			else
				return bool.FalseString;
		}

		/// <summary>
		/// ConvertBack passes the value through unchanged.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}
}
