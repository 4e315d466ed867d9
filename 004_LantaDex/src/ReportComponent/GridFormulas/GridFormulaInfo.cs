/*
 * Plain holder pairing a cell's row and column index with a GridStyleInfo; each property reads or
 * writes its backing field directly, with no checks or defaults beyond zero and null.
 */
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent.GridFormulas
{
    public class GridFormulaInfo
    {
        private int rowIndex;
        private int colIndex;
        private GridStyleInfo styleInfo;

        public GridFormulaInfo()
        { }

        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public int ColIndex
        {
            get { return colIndex; }
            set { colIndex = value; }
        }

        public GridStyleInfo StyleInfo
        {
            get { return styleInfo; }
            set { styleInfo = value; }
        }
    }
}
