/*
 * Presents a DataTable as an IHistoryDataSource: each row counts as one group, GetRowData returns
 * that row's cells as strings in column order, and GetCellData returns a single cell as a string,
 * or null when either index is negative.
 */
using LantaDex.ReportComponent.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace LantaDex.ReportComponent.XlsIo
{
    public class DataTableDataSource : IHistoryDataSource
    {
        private DataTable dt;
        public DataTableDataSource(DataTable _dt)
        {
            dt = _dt;
        }
        public List<string> GetRowData(int row)
        {
            List<string> lstCellData = new List<string>();
            DataRow aDataRow = dt.Rows[row];
            if (aDataRow != null)
            {
                foreach (DataColumn aColumn in dt.Columns)
                {
                    lstCellData.Add(aDataRow[aColumn].ToString());
                }
            }
            return lstCellData;
        }

        public int GroupCount
        {
            get { return dt.Rows.Count; }
        }

        public string GetCellData(int row, int column)
        {
            if (row < 0 || column < 0)
            {
                return null;
            }
            // A row or column index past the end throws from the DataTable indexers.
            return dt.Rows[row][column].ToString();
        }
    }
}
