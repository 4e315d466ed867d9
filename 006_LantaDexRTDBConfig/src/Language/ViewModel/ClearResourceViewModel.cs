using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    /// <summary>
    /// The resources offered for deletion (those nothing references), each with a check box in the first
    /// column of ClearDt.
    /// </summary>
    public class ClearResourceViewModel : NotificationObject, IDisposable
    {
        private readonly Dictionary<string, ResRowMap> _rowMap = new Dictionary<string, ResRowMap>();
        private DataTable _clearDt;

        /// <summary>
        /// Lists the resources of those guids from the view model.
        /// </summary>
        public ClearResourceViewModel(ResourceViewModelBase resourceViewModel, List<string> guids)
        {
            var rows = resourceViewModel.ResourceDt.Clone();
            resourceViewModel.GetResClearData(guids, rows, _rowMap);
            var table = new DataTable();
            table.Columns.Add(Resource.Select, typeof(bool));
            foreach (DataColumn column in rows.Columns)
            {
                table.Columns.Add(column.ColumnName, column.DataType);
            }
            foreach (DataRow row in rows.Rows)
            {
                table.Rows.Add(new object[] { false }.Concat(row.ItemArray).ToArray());
            }
            ClearDt = table;
        }

        /// <summary>
        /// The rows: a check box, the name, then a value per culture.
        /// </summary>
        public DataTable ClearDt
        {
            get { return _clearDt; }
            private set
            {
                _clearDt = value;
                RaisePropertyChanged("ClearDt");
            }
        }

        /// <summary>
        /// Checks (or clears) every row.
        /// </summary>
        public void ChangeSelectAll(bool isSelected)
        {
            foreach (DataRow row in ClearDt.Rows)
            {
                row[0] = isSelected;
            }
        }

        /// <summary>
        /// Checks the rows that lack a value in some culture (or clears every row).
        /// </summary>
        public void ChangeIncompleteContent(bool isSelected)
        {
            foreach (DataRow row in ClearDt.Rows)
            {
                row[0] = isSelected && row.ItemArray.Skip(2).Any(value => value == null || value == DBNull.Value || string.IsNullOrEmpty(value.ToString()));
            }
        }

        /// <summary>
        /// The guids of the checked rows.
        /// </summary>
        public List<string> GetSelectedGuidList()
        {
            var result = new List<string>();
            foreach (DataRow row in ClearDt.Rows)
            {
                ResRowMap map;
                if (row[0] is bool && (bool)row[0] && _rowMap.TryGetValue(row[1].ToString(), out map))
                {
                    result.Add(map.Guid);
                }
            }
            return result;
        }

        public void Dispose()
        {
            _rowMap.Clear();
        }
    }
}
