/*
 * Writes values and colors into cells of one NPOI workbook, creating missing rows and cells on
 * demand. SetCellValue takes a sheet directly and maps the value's .NET type code to NPOI's
 * boolean, numeric, date or string setter. The two color setters find the sheet by index, then
 * build a changed copy of the cell's current style through CellStyleCacheManager, so equal styles
 * are shared rather than created per cell. Colors apply only to HSSF workbooks and solid brushes,
 * and GetXLColor maps a WPF color to an index in the workbook's custom palette.
 */
extern alias ns2;
using DIAView.Common.Log;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Windows.Media;

namespace LantaDex.RENNOTIX.BB.Manager
{
    /// <summary>
    /// 样式管理类
    /// </summary>
    class CellStyleManager
    {
        /// <summary>
        /// Built over the same workbook as _workbook, so cached styles and fonts belong to the
        /// workbook being edited.
        /// </summary>
        private  CellStyleCacheManager _cellStyleCacheManager;
        private  IWorkbook _workbook;

        /// <summary>
        /// Initializes a new instance of the <see cref="CellStyleManager"/> class.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        public CellStyleManager(IWorkbook workbook)
        {
            _cellStyleCacheManager = new CellStyleCacheManager(workbook);
            _workbook = workbook;
        }

        #region Public Method

        /// <summary>
        /// 设置Cell的值
        /// </summary>
        /// <param name="sheet">The sheet.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="colIndex">Index of the col.</param>
        /// <param name="value">The value.</param>
        public void SetCellValue(ISheet sheet, int rowIndex, int colIndex, object value)
        {
            // A null sheet is logged and the value is dropped.
            if (sheet == null)
            {
                Logger.Debug("ISheet is null!");
                return;
            }
            // Get-or-create for both row and cell lets values be written into areas the sheet has
            // never touched.
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
            {
                row = sheet.CreateRow(rowIndex);
            }
            ICell cell = row.GetCell(colIndex);
            if (cell == null)
            {
                cell = row.CreateCell(colIndex);
            }
            SetICellValue(cell, value);
        }
        /// <summary>
        /// Sets the cell font color.
        /// </summary>
        /// <param name="sheetIndex">Index of the sheet.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="colIndex">Index of the col.</param>
        /// <param name="fontColor">Color of the font.</param>
        public void SetCellFontColor(int sheetIndex, int rowIndex, int colIndex, Brush fontColor)
        {
            // An index at or past the sheet count is logged and ignored.
            if (_workbook.NumberOfSheets <= sheetIndex)
            {
                Logger.Debug("sheetInex out of size");
                return;
            }
            var sheet = _workbook.GetSheetAt(sheetIndex);
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
            {
                row = sheet.CreateRow(rowIndex);
            }
            ICell cell = row.GetCell(colIndex);
            if (cell == null)
            {
                cell = row.CreateCell(colIndex);
            }
            SetICellFontColor(cell, fontColor);
        }
        /// <summary>
        /// Sets the cell background color.
        /// </summary>
        /// <param name="sheetIndex">Index of the sheet.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="colIndex">Index of the col.</param>
        /// <param name="color">The color.</param>
        public void SetCellBackgroundColor(int sheetIndex, int rowIndex, int colIndex, Brush color)
        {
            // Same bounds check as for font color.
            if (_workbook.NumberOfSheets <= sheetIndex)
            {
                Logger.Debug("sheetInex out of size");
                return;
            }
            var sheet = _workbook.GetSheetAt(sheetIndex);
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
            {
                row = sheet.CreateRow(rowIndex);
            }
            ICell cell = row.GetCell(colIndex);
            if (cell == null)
            {
                cell = row.CreateCell(colIndex);
            }
            SetICellBackgroundColor(cell, color);
        }
        #endregion
        #region Private Method

        private void SetICellValue(ICell cell, object value)
        {
            if (cell != null)
            {
                // Null writes an empty string, so any previous content of the cell is cleared.
                if (value == null)
                {
                    cell.SetCellValue(string.Empty);
                    return;
                }
                // All numeric types become double, the only number type a cell holds. Int64,
                // UInt64 and Decimal values beyond double precision are therefore rounded, e.g.
                // 9007199254740993 is stored as 9007199254740992.
                switch (Type.GetTypeCode(value.GetType()))
                {
                    case TypeCode.Boolean:
                        cell.SetCellValue(Convert.ToBoolean(value));
                        break;
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        cell.SetCellValue(Convert.ToDouble(value));
                        break;
                    case TypeCode.DateTime:
                        cell.SetCellValue(Convert.ToDateTime(value));
                        break;
                    case TypeCode.String:
                        cell.SetCellValue(Convert.ToString(value));
                        break;
                    // SByte, Char, DBNull and object types are not listed above, so they land here
                    // and write an empty string.
                    case TypeCode.Empty:
                    default:
                        cell.SetCellValue(string.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the i cell font color.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="fontColor">Color of the font.</param>
        private void SetICellFontColor(ICell cell, Brush fontColor)
        {
            // The font is resolved first so the style clone can point at it. A new style is then
            // assigned rather than editing cell.CellStyle in place, because that style may be
            // shared by other cells. Other brush types or XSSF workbooks leave the cell unchanged.
            if (_workbook is HSSFWorkbook && fontColor is SolidColorBrush)
            {
                var systemColor = (fontColor as SolidColorBrush).Color;
                var fromFont = cell.CellStyle.GetFont(_workbook);
                var newFontClone = _cellStyleCacheManager.GetFontClone(fromFont);
                newFontClone.Color = GetXLColor(systemColor, _workbook);
                var newFont = _cellStyleCacheManager.CreateFont(newFontClone);
                var cloneStyle = _cellStyleCacheManager.GetCellStyleClone(cell.CellStyle);
                cloneStyle.Font = newFont;
                cell.CellStyle = _cellStyleCacheManager.CreateCellStyle(cloneStyle);
            }
        }

        /// <summary>
        /// Sets the i cell background color.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="bcolor">The bcolor.</param>
        private void SetICellBackgroundColor(ICell cell, Brush bcolor)
        {
            if (_workbook is HSSFWorkbook && bcolor is SolidColorBrush)
            {
                var systemColor = (bcolor as SolidColorBrush).Color;
                var cloneStyle = _cellStyleCacheManager.GetCellStyleClone(cell.CellStyle);
                // A solid fill displays the foreground color, which is why the pattern is forced
                // to SolidForeground alongside it.
                cloneStyle.FillForegroundColor = GetXLColor(systemColor, _workbook);
                cloneStyle.FillPattern = FillPattern.SolidForeground;
                cell.CellStyle = _cellStyleCacheManager.CreateCellStyle(cloneStyle);
            }
        }

        /// <summary>
        /// Gets the xl color.
        /// </summary>
        /// <param name="SystemColor">Color of the system.</param>
        /// <param name="book">The book.</param>
        /// <returns></returns>
        private short GetXLColor(Color SystemColor, IWorkbook book)
        {
            // Returns index 0 for non-HSSF or null workbooks.
            if (book == null || !(book is HSSFWorkbook))
            {
                return 0;
            }
            var hssfWorkbook = book as HSSFWorkbook;
            short NPOIColor = 0;
            HSSFPalette ColorPalette = hssfWorkbook.GetCustomPalette();
            // Looks for an exact RGB match first. If there is none, it tries to add the color. If
            // adding throws, it falls back to the closest existing palette color. If that is also
            // null, the index stays 0.
            NPOI.HSSF.Util.HSSFColor NPOIColorObject = ColorPalette.FindColor(SystemColor.R, SystemColor.G, SystemColor.B);
            if (NPOIColorObject == null)
            {
                try
                {
                    NPOIColorObject = ColorPalette.AddColorExt(SystemColor.R, SystemColor.G, SystemColor.B);
                }
                catch
                {
                    NPOIColorObject = ColorPalette.FindSimilarColor(SystemColor.R, SystemColor.G, SystemColor.B);
                }
                if (NPOIColorObject != null)
                {
                    NPOIColor = NPOIColorObject.Indexed;
                }
            }
            else
            {
                NPOIColor = NPOIColorObject.Indexed;
            }
            return NPOIColor;
        }
        #endregion

    }
}
