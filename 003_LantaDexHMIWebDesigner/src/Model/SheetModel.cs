/*
 * One named sheet: its column and row counts, merge strings, styles, rows and columns.
 */
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.Model
{
    public class SheetModel
    {
        public string Name { get; set; }
        public int ColsLength { get; set; }
        public int RowsLength { get; set; }
        /// <summary>
        /// The lists start empty, so a newly built sheet can be added to without null checks.
        /// </summary>
        public List<string> merges = new List<string>();
        public List<CellStyle> styles = new List<CellStyle>();
        public List<RowModel> rows = new List<RowModel>();
        public List<ColumnModel> columns = new List<ColumnModel>();
    }
}
