/*
 * Keeps the cell styles already made in a workbook, so that equal settings can share one style.
 * FindCellStyle scans the stored styles in insertion order and returns the first whose compared
 * settings and font equal a CellStyleClone, or null. Copy writes a clone's settings onto a newly
 * created style before the caller stores it.
 */
using System.Collections;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.XlsIo
{
    public class CellStyleCache : ArrayList
    {
        public ICellStyle FindCellStyle(CellStyleClone fromStyle, IWorkbook wk)
        {
            foreach (var obj in this)
            {
                var cellStyle = obj as ICellStyle;
               // The font is read for every stored style scanned, so each lookup costs more as the
               // list grows.
               var font = cellStyle.GetFont(wk);
                // A style matches only if all listed fields and the font are equal (no font: the
                // workbook's default font); fields not listed here do not tell styles apart.
                if (cellStyle.Alignment == fromStyle.Alignment
                    && cellStyle.BorderBottom == fromStyle.BorderBottom
                    && cellStyle.BorderLeft == fromStyle.BorderLeft
                    && cellStyle.BorderRight == fromStyle.BorderRight
                    && cellStyle.BorderTop == fromStyle.BorderTop
                    && cellStyle.TopBorderColor == fromStyle.TopBorderColor
                    && cellStyle.BottomBorderColor == fromStyle.BottomBorderColor
                    && cellStyle.RightBorderColor == fromStyle.RightBorderColor
                    && cellStyle.LeftBorderColor == fromStyle.LeftBorderColor
                    && cellStyle.DataFormat == fromStyle.DataFormat
                    && cellStyle.FillForegroundColor == fromStyle.FillForegroundColor

                    && cellStyle.IsHidden == fromStyle.IsHidden

                    && cellStyle.VerticalAlignment == fromStyle.VerticalAlignment
                    && cellStyle.FillPattern == fromStyle.FillPattern
                    && (fromStyle.Font == null ? font.Index == 0 : font.Equals(fromStyle.Font)))
                {
                    return cellStyle;
                }
            }
            return null;
        }
        /// <summary>
        /// Sets the same fields that FindCellStyle compares, so a copied style is found again by an
        /// equal clone. A null Font leaves the new style on the workbook's default font, which
        /// matches the null-font rule in FindCellStyle.
        /// </summary>
        public void Copy(ICellStyle toStyle, CellStyleClone fromStyle)
        {
            toStyle.Alignment = fromStyle.Alignment;
            toStyle.BorderBottom = fromStyle.BorderBottom;
            toStyle.BorderLeft = fromStyle.BorderLeft;
            toStyle.BorderRight = fromStyle.BorderRight;
            toStyle.BorderTop = fromStyle.BorderTop;
            toStyle.TopBorderColor = fromStyle.TopBorderColor;
            toStyle.BottomBorderColor = fromStyle.BottomBorderColor;
            toStyle.RightBorderColor = fromStyle.RightBorderColor;
            toStyle.LeftBorderColor = fromStyle.LeftBorderColor;
            toStyle.DataFormat = fromStyle.DataFormat;
            toStyle.FillForegroundColor = fromStyle.FillForegroundColor;

            toStyle.IsHidden =  fromStyle.IsHidden;

            toStyle.VerticalAlignment = fromStyle.VerticalAlignment;
            toStyle.FillPattern = fromStyle.FillPattern;
            if (fromStyle.Font != null)
                toStyle.SetFont(fromStyle.Font);
        }
    }
}
