using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Interactivity;

namespace LantaDex.ReportComponent.Behavior
{
    /// <summary>
    /// Fills each sub-report of the sheet from the table of its name in the sheet's sub-report
    /// data: the records go down from the sub-report's first data row, its columns from the
    /// sub-report's origin column, each cell styled like the first data row.
    /// </summary>
    internal class SubReportDtImportBehavior : Behavior<DiaViewSpreadsheet>
    {
        private readonly DataSet _dataset;
        private readonly SheetModel _sheetModel;
        private readonly string _dateTimeFormat;
        private readonly List<SubReportData> _ranges = new List<SubReportData>();

        public SubReportDtImportBehavior(DataSet dataSet, SheetModel model)
        {
            _dataset = dataSet;
            _sheetModel = model;
            _dateTimeFormat = model.Control.DateTimeFormat;
        }

        protected override void OnAttached()
        {
            GridModel model = AssociatedObject.Model;
            model.QueryCellInfo += Model_QueryCellInfo;
            ModelObject sheet = _sheetModel.ModelObject;
            if (sheet == null || sheet.SubReportTemplates == null)
            {
                return;
            }
            foreach (ModelObject sub in sheet.SubReportTemplates)
            {
                if (string.IsNullOrEmpty(sub.SubReportName) || !_dataset.Tables.Contains(sub.SubReportName))
                {
                    continue;
                }
                DataTable table = _dataset.Tables[sub.SubReportName];
                // FirstDataIndex counts the sub-report's own rows from 1, as on a sheet.
                int top = sub.OriginCellRow + (sub.FirstDataIndex > 0 ? sub.FirstDataIndex - 1 : 0);
                _ranges.Add(new SubReportData
                {
                    Top = top,
                    Left = sub.OriginCellColumn,
                    Bottom = top + table.Rows.Count - 1,
                    Right = sub.OriginCellColumn + table.Columns.Count - 1,
                    Table = table
                });
            }
            int rowCount = model.RowCount;
            if (_ranges.Count > 0)
            {
                model.RowCount = System.Math.Max(rowCount, System.Math.Min(_ranges.Max(r => r.Bottom) + 1, 65536));
                model.ColumnCount = System.Math.Max(model.ColumnCount, System.Math.Min(_ranges.Max(r => r.Right) + 1, 256));
                model.RowHeights.SetRange(rowCount - 1, model.RowCount - 1, model.RowHeights[rowCount - 1]);
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Model.QueryCellInfo -= Model_QueryCellInfo;
        }

        private void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            int row = e.Cell.RowIndex;
            int col = e.Cell.ColumnIndex;
            if (row <= 0 || col <= 0)
            {
                return;
            }
            SubReportData data = _ranges.FirstOrDefault(r => row >= r.Top && row <= r.Bottom && col >= r.Left && col <= r.Right);
            if (data == null)
            {
                return;
            }
            GridModel gridModel = (GridModel)sender;
            object value = data.Table.Rows[row - data.Top][col - data.Left];
            GridStyleInfo first = gridModel[data.Top, col];
            if (row != data.Top)
            {
                first.Store.CopyTo(e.Style.Store);
            }
            string format = string.IsNullOrEmpty(first.Format) ? _dateTimeFormat : first.Format;
            string text = value is System.DateTime ? CellDataFormatter.Format((System.DateTime)value, format) : value.ToString();
            e.Style.CellValue = text;
        }

        /// <summary>
        /// The inclusive grid bounds of a sub-report's records and their table.
        /// </summary>
        private class SubReportData
        {
            public int Top { get; set; }
            public int Left { get; set; }
            public int Bottom { get; set; }
            public int Right { get; set; }
            public DataTable Table { get; set; }
        }
    }
}
