/*
 * Backs a dialog that lists the SQL configurations assigned to one id and lets the user edit each
 * row's placement and selection. The manager loads the stored configs, merges them with saved
 * runtime data and wraps every entry in a SqlConfigRunRowItem. Each row keeps a reference to its
 * parent, so its commands can open the config editor or ask the parent to reload just that row.
 * Save copies row edits back into the shared Model, persists it through the runtime repository and
 * raises OnSaved. Reset rebuilds all rows from the stored configs alone.
 */
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.Views.SqlConfig;
using LantaDex.RENNOTIX.BB.Model;
using Delta.Windows.ControlCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using LantaDex.IOC.BB.ViewModel.SqlConfig;

namespace LantaDex.RENNOTIX.BB.ViewModels
{
	public class HmiClientSqlConfigManagerViewModel : NotificationObjectWithErrorInfo
	{
		private ObservableCollection<SqlConfigRunRowItem> _rows;
		public event EventHandler OnSaved;
		public HmiClientSqlConfigManagerViewModel(ISqlConfigRepository configRepository, IDbSchemaProvider dbSchemaProvider, IHmiClientSqlConfigRepository modelRepository, string id, IEnumerable<HmiClientSheetInfo> sheetInfos)
		{
			ConfigRepository = configRepository;
			DbSchemaProvider = dbSchemaProvider;
			ModelRepository = modelRepository;
			ID = id;
			HmiClientSheetInfos = sheetInfos;

			SaveCommand = new DelegateCommand(Save_Execute, _ => true);
			ResetCommand = new DelegateCommand(Reset_Execute, (_) => true);

			Initial();
		}
		private void Initial()
		{
			// With no stored configs the model is empty and no rows are built. Otherwise the
			// runtime data, which may be null, is merged into a fresh model, and that model is
			// pushed to the repository before any rows are made.
			var data = ConfigRepository.Load();
			if (data == null)
			{
				Model = new HmiClientReportSqlConfigData();
				return;
			}
			var runTimeData = ModelRepository.RunTimeReload();
			Model = HmiClientReportSqlConfigData.UpdateRunTimeConfig(ID, data.SqlConfigs, runTimeData?.HmiClientSqlConfigs);
			ModelRepository.Update(Model);
			// The sheet name is null when no sheet info has the row's SheetId, and SingleOrDefault
			// throws if more than one does.
			var rows = Model.HmiClientSqlConfigs.Select(it => new SqlConfigRunRowItem(it, this, HmiClientSheetInfos.SingleOrDefault(x => x.Id == it.SheetId)?.SheetName));
			foreach (var row in rows)
			{
				Rows.Add(row);
			}
		}

		private void InitRows()
		{
			Rows.Clear();
			var data = ConfigRepository.Load();
			// Unlike Initial, this ignores runtime data, so every row returns to its stored
			// configuration.
			Model = HmiClientReportSqlConfigData.FindSqlConfigs(ID, data == null ? new List<ReportSqlConfig>() : data.SqlConfigs);
			ModelRepository.Update(Model);

			var rows = Model.HmiClientSqlConfigs.Select(it => new SqlConfigRunRowItem(it, this, HmiClientSheetInfos.SingleOrDefault(x => x.Id == it.SheetId)?.SheetName));
			foreach (var row in rows)
			{
				Rows.Add(row);
			}

		}

		public void InitRow(SqlConfigRunRowItem row)
		{
			var data = ConfigRepository.Load();
			var sqlConfig = HmiClientReportSqlConfigData.FindSqlConfig(ID, row.Model.SqlConfig.Id, data == null ? new List<ReportSqlConfig>() : data.SqlConfigs);
			int index = Rows.IndexOf(row);
			int modelIndex = Model.HmiClientSqlConfigs.IndexOf(row.Model);
			// The row is swapped only if both the row and its model entry are found, and the new
			// row goes back at the old position. When the config no longer exists for this id, the
			// model entry is removed and no row is put back.
			if (modelIndex > -1 && Rows.Remove(row))
			{
				if (sqlConfig != null)
				{
					Model.HmiClientSqlConfigs[modelIndex] = sqlConfig;
					Rows.Insert(index, new SqlConfigRunRowItem(sqlConfig, this, HmiClientSheetInfos.SingleOrDefault(x => x.Id == sqlConfig.SheetId)?.SheetName));
				}
				else
				{
					Model.HmiClientSqlConfigs.RemoveAt(modelIndex);
				}
			}
		}

		public ObservableCollection<SqlConfigRunRowItem> Rows
		{
			// Created on first read, so Initial can add rows to it from the constructor.
			get => _rows ?? (_rows = new ObservableCollection<SqlConfigRunRowItem>());
			set => _rows = value;
		}

		public ICommand SaveCommand { get; set; }

		public ICommand ResetCommand { get; set; }

		public HmiClientReportSqlConfigData Model { get; private set; }
		public string ID { get; set; }
		public IEnumerable<HmiClientSheetInfo> HmiClientSheetInfos { get; set; }
		public ISqlConfigRepository ConfigRepository { get; }
		public IDbSchemaProvider DbSchemaProvider { get; }
		public IHmiClientSqlConfigRepository ModelRepository { get; }
		private void Reset_Execute(object obj)
		{
			if (MessageBox.Show(MultiLanguageUtil.GetResource("SqlConfig_ConfirmResetAll"), MultiLanguageUtil.GetResource("SqlConfig_ResetAll"), MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
			{
				InitRows();
			}
		}

		private void Save_Execute(object obj)
		{
			// Any row failing its Range validation blocks the save with no message.
			if (Rows.Any(it => it.HasErrors))
				return;
			foreach (SqlConfigRunRowItem row in Rows)
			{
				// Once IsChanged is true it stays true. Otherwise it becomes true only when
				// IsEuqal finds a difference in selection, row, column or header flag. That
				// comparison is made before the row values are copied over.
				if (!row.Model.IsChanged)
					row.Model.IsChanged = IsEuqal(row.Model, row);
				row.Model.IsSelected = row.IsSelected;
				row.Model.IsShowColumnName = row.IsShowColumnName;
				row.Model.RowIndex = row.RowIndex;
				row.Model.ColumnIndex = row.ColIndex;
			}
			ModelRepository.RunTimeSave(Model);
			OnSaved?.Invoke(this, EventArgs.Empty);
		}
		private bool IsEuqal(HmiClientReportSqlConfig config,SqlConfigRunRowItem item)
        {
			if (config.IsSelected != item.IsSelected
				|| config.RowIndex != item.RowIndex
				|| config.ColumnIndex != item.ColIndex
				||config.IsShowColumnName != item.IsShowColumnName)
				return true;
			return false;
        }
	}

	public class SqlConfigRunRowItem : NotificationObjectWithErrorInfo
	{
		private readonly HmiClientSqlConfigManagerViewModel _parent;
		private bool _isSelected;
		private string _name;
		private string _sheetName;
		private bool _isShowColumnName;
		private int _rowIndex;
		private int _colIndex;
		public SqlConfigRunRowItem(HmiClientReportSqlConfig model, HmiClientSqlConfigManagerViewModel parent, string sheetName)
		{
			Model = model;
			Name = Model.SqlConfig.Name;
			_parent = parent;

			SheetName = sheetName;
			RowIndex = model.RowIndex;
			ColIndex = model.ColumnIndex;
			IsSelected = model.IsSelected;
			IsShowColumnName = model.IsShowColumnName;
			EditCommand = new DelegateCommand(Edit_Execute, _ => true);
			InitialCommand = new DelegateCommand(Initial_Execute, _ => true);
		}
		public bool IsSelected { get => _isSelected; set { _isSelected = value; RaisePropertyChanged("IsSelected"); } }
		public string Name { get => _name; set { _name = value; RaisePropertyChanged("Name"); } }

		public string SheetName { get =>_sheetName; set { _sheetName = value; RaisePropertyChanged("SheetName"); } }
		public bool IsShowColumnName
		{
			get => _isShowColumnName;
			set { _isShowColumnName = value; RaisePropertyChanged("IsShowColumnName"); }
		}
		/// <summary>
		/// The setter validates against this range, so a value outside 1 to 65535 puts the row in
		/// an error state that Save checks through HasErrors.
		/// </summary>
		[Range(1, ushort.MaxValue)]//不能为0
		public int RowIndex { get => _rowIndex; set { _rowIndex = value; ValidateProperty("RowIndex", MultiLanguageUtil.GetResource("SqlConfig_RowIndex"), _rowIndex, true); RaisePropertyChanged("RowIndex"); } }
		/// <summary>
		/// Columns get the same check, with 1 to 128 allowed.
		/// </summary>
		[Range(1, 128)]//不能为0
		public int ColIndex { get => _colIndex; set { _colIndex = value; ValidateProperty("ColIndex", MultiLanguageUtil.GetResource("SqlConfig_ColIndex"), _colIndex, true); RaisePropertyChanged("ColIndex"); } }

		public ICommand EditCommand { get; set; }
		public ICommand InitialCommand { get; set; }
		public HmiClientReportSqlConfig Model { get; }
		private void Edit_Execute(object obj)
		{
			// Opens the config editor as a modal dialog over the main window. It passes this row's
			// config id and the parent's schema provider and runtime repository.
			var window = new ReportSqlConfigView(new LantaDex.IOC.BB.ViewModel.SqlConfig.ReportSqlConfigViewModel(Model.SqlConfig.Id, _parent.DbSchemaProvider, _parent.ModelRepository), true)
			{
				Owner = Application.Current.MainWindow
			};
			window.ShowDialog();
		}


		private void Initial_Execute(object obj)
		{
			// After confirmation the parent replaces this row with a freshly loaded one, and this
			// instance is dropped from Rows.
			if (MessageBox.Show(string.Format(MultiLanguageUtil.GetResource("SqlConfig_ConfirmResetCurrent"), Name), MultiLanguageUtil.GetResource("SqlConfig_Reset"), MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
			{
				_parent.InitRow(this);
			}
		}
	}
}
