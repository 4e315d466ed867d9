/*
 * Common base for per-column entries: it copies the parent's AllColumns into its own list and
 * starts with the first column selected, or null when there are no columns.
 */
using LantaDex.HMI.Core.Core;
using Delta.Windows.ControlCommon;
using System.Collections.ObjectModel;
using System.Linq;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public abstract class SelectedColumnVMBase : NotificationObjectWithErrorInfo
    {
        protected readonly ReportSqlConfigViewModel _parent;
        protected SelectedColumnVMBase(ReportSqlConfigViewModel parent)
        {
            _parent = parent;
            // The copy is taken at construction, so later changes to the parent's AllColumns are
            // not reflected here.
            ColumnItems = new ObservableCollection<TableColumnItem>(_parent.AllColumns);
            SelectedColumn = ColumnItems.FirstOrDefault();
        }


        public ObservableCollection<TableColumnItem> ColumnItems { get; }

        private TableColumnItem _selectedCol;

        public TableColumnItem SelectedColumn
        {
            get
            {
                return _selectedCol;
            }

            set
            {
                _selectedCol = value;
                RaisePropertyChanged("SelectedColumn");
            }
        }
    }
}
