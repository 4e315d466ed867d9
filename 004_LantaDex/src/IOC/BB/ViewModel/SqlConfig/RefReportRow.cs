/*
 * Editable row that links one report to a SQL config: it records which sheet, row and column the
 * result goes to, and whether the link is on. Init copies the ReportSqlReference values and the
 * report's sheet list into bindable properties. Edits stay on the row until
 * SqlReportRelationListViewModel maps them back onto Model when saving.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.Resources;
using Delta.Windows.ControlCommon;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class RefReportRow : NotificationObjectWithErrorInfo
    {
        private readonly ReportInfo _reportInfo;

        public RefReportRow(ReportSqlReference m, ReportInfo reportInfo)
        {
            this.Model = m;
            _reportInfo = reportInfo;
            Init();
        }

        private void Init()
        {
            ReportName = _reportInfo.Name;
            RowIndex = Model.RowIndex;
            ColumnIndex = Model.ColumnIndex;
            SheetItems = new ObservableCollection<SheetInfo>(_reportInfo.SheetInfos);
            // Null when the reference's SheetId no longer matches any sheet of the report.
            Sheet = SheetItems.FirstOrDefault(it=>it.Id==Model.SheetId);    
            // A reference that already carries a SqlConfigId starts checked, and a fresh one
            // starts unchecked.
            IsCheck = !string.IsNullOrEmpty(Model.SqlConfigId);
        }

        public ReportSqlReference Model { get; }
        public string ReportName { get; set; }

        private SheetInfo _sheet;
        public SheetInfo Sheet
        {
            get
            {
                return _sheet;
            }
            set
            {
                _sheet = value;
                RaisePropertyChanged("Sheet");
            }
        }

        public ObservableCollection<SheetInfo> SheetItems { get; set; }

        private int _rowIndex;
        [Range(1, 65535)]
        [Display(Name = "SqlConfig_RowIndex", ResourceType = typeof(Resource))]
        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
            set
            {
                _rowIndex = value;
                // The value is stored before ValidateProperty runs, so an out-of-range number such
                // as 0 stays on the row. SqlReportRelationListViewModel checks HasErrors before
                // saving.
                ValidateProperty("RowIndex", Resource.SqlConfig_RowIndex, _rowIndex, true);
                RaisePropertyChanged("RowIndex");
            }
        }

        private int _colIndex;

        [Range(1, 128)]
        [Display(Name = "SqlConfig_ColIndex", ResourceType = typeof(Resource))]
        public int ColumnIndex
        {
            get
            {
                return _colIndex;
            }
            set
            {
                _colIndex = value;
                // Follows the same pattern as RowIndex, with the declared range 1 to 128.
                ValidateProperty("ColumnIndex", Resource.SqlConfig_ColIndex, _colIndex, true);
                RaisePropertyChanged("ColumnIndex");
            }
        }

        private bool _isCheck;

        public bool IsCheck
        {
            get
            {
                return _isCheck;
            }
            set
            {
                _isCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }
    }
}
