/*
 * Reuses NPOI cell styles and fonts within one workbook instead of creating a duplicate for every
 * change. The constructor loads every existing font and style of the workbook into two caches.
 * CreateCellStyle and CreateFont look up a match for a clone description and only create and cache
 * a new workbook object on a miss. GetFontClone and GetCellStyleClone capture an existing font or
 * style as a clone that callers edit and hand back to the Create methods.
 */
extern alias ns2;
using DIAView.Common.Log;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Windows.Media;


namespace LantaDex.RENNOTIX.BB.Manager
{
    /// <summary>
    /// Cell格式缓存管理类
    /// </summary>
    class CellStyleCacheManager
    {

        private CellStyleCache styleCache = new CellStyleCache();
        private FontCache fontCache = new FontCache();
        private IWorkbook _workbook;
        public CellStyleCacheManager(IWorkbook workbook)
        {
            _workbook = workbook;
            InitializeStyle(workbook);
        }

        private void InitializeStyle(IWorkbook workbook)
        {
            // Seeding from the workbook means styles already in the file are matched before new
            // ones are created.
            for (short index = 0; index < workbook.NumberOfFonts; index++)
            {
                fontCache.Add(workbook.GetFontAt(index));
            }
            for (int index = 0; index < workbook.NumCellStyles; index++)
            {
                // GetCellStyleAt takes a short, so the int index is cast.
                styleCache.Add(workbook.GetCellStyleAt((short)index));
            }
        }

        #region Public Method

        public ICellStyle CreateCellStyle(CellStyleClone fromStyle)
        {
            // A hit returns an existing style, so cells with identical formatting share one style
            // object.
            var cellStyle = styleCache.FindCellStyle(fromStyle, _workbook);
            if (cellStyle == null)
            {
                cellStyle = _workbook.CreateCellStyle();
                // The new style is added to the cache after copying, so the next equal request
                // finds it.
                styleCache.Copy(cellStyle, fromStyle);
                styleCache.Add(cellStyle);
            }
            return cellStyle;
        }

        public IFont CreateFont(FontClone fromStyle)
        {
            // The indexer yields null on a miss, which triggers creation below.
            var font = fontCache[fromStyle];
            if (font == null)
            {
                font = _workbook.CreateFont();
                fontCache.CopyFont(font, fromStyle);
                fontCache.Add(font);
            }
            return font;
        }

        public FontClone GetFontClone(IFont font)
        {
            FontClone clone = new FontClone
            {
                IsBold = font.IsBold,
                FontName = font.FontName,
                IsItalic = font.IsItalic,
                Underline = font.Underline,
                FontHeightInPoints = font.FontHeightInPoints,
                Color = font.Color
            };
            return clone;
        }

        public CellStyleClone GetCellStyleClone(ICellStyle cellStyle)
        {
            CellStyleClone clone = new CellStyleClone()
            {
                Alignment = cellStyle.Alignment,
                BorderBottom = cellStyle.BorderBottom,
                BorderLeft = cellStyle.BorderLeft,
                BorderRight = cellStyle.BorderRight,
                BorderTop = cellStyle.BorderTop,
                TopBorderColor = cellStyle.TopBorderColor,
                BottomBorderColor = cellStyle.BottomBorderColor,
                RightBorderColor = cellStyle.RightBorderColor,
                LeftBorderColor = cellStyle.LeftBorderColor,
                VerticalAlignment = cellStyle.VerticalAlignment,
                FillBackgroundColor = cellStyle.FillBackgroundColor,
                FillForegroundColor = cellStyle.FillForegroundColor,
                IsHidden = cellStyle.IsHidden,
                FillPattern = cellStyle.FillPattern,
                Font = cellStyle.GetFont(_workbook),
                DataFormat = cellStyle.DataFormat,
            };
            return clone;
        }

        /// <summary>
        /// Clears both caches and drops the workbook reference, so the Create methods have no
        /// workbook to work on afterwards.
        /// </summary>
        public void Dispose()
        {
            styleCache.Clear();
            fontCache.Clear();
            _workbook = null;
        }
        #endregion
    }
}
