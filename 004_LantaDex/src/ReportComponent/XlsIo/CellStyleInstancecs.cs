/*
 * Hands out workbook cell styles and fonts, creating a new one only when no cached one has equal
 * settings. Each instance is bound to one workbook and keeps its own caches, so sharing covers
 * only styles and fonts made through the same instance. Dispose empties both caches and drops the
 * workbook reference.
 */
using System;
using NPOI.SS.UserModel;


namespace LantaDex.ReportComponent.XlsIo
{
    public class CellStyleInstancecs : IDisposable
    {
        private CellStyleCache styleCache = new CellStyleCache();
        private FontCache fontCache = new FontCache();
        private IWorkbook workBook;
        public CellStyleInstancecs(IWorkbook workbook)
        {
            workBook = workbook;
        }
        /// <summary>
        /// A style that is not found is created, filled by Copy and cached, so the next equal clone
        /// returns this same style.
        /// </summary>
        public ICellStyle CreateCellStyle(CellStyleClone fromStyle)
        {
            var finded = styleCache.FindCellStyle(fromStyle, workBook);
            if (finded == null)
            {
                finded = workBook.CreateCellStyle();
                styleCache.Copy(finded, fromStyle);
                styleCache.Add(finded);
            }
            return finded;
        }

        /// <summary>
        /// Fonts follow the same rule: the first cached font equal to the clone is returned, and
        /// otherwise a new one is created, filled and cached.
        /// </summary>
        public IFont CreateFont(FontClone fromStyle)
        {
            var finded = fontCache[fromStyle];
            if (finded == null)
            {
                finded = workBook.CreateFont();
                fontCache.CopyFont(finded, fromStyle);
                fontCache.Add(finded);
            }
            return finded;
        }

        public void Dispose()
        {
            styleCache.Clear();
            fontCache.Clear();
            workBook = null;
        }
    }
}
