/*
 * Keeps fonts made in a workbook and finds one equal to a FontClone. The indexer returns the first
 * stored font whose bold, name, italic, underline, height and colour all match, or null. CopyFont
 * writes a clone's values onto a newly created font.
 */
using System.Collections;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.XlsIo
{
    public class FontCache : ArrayList
    {
        public IFont this[FontClone fromStyle]
        {
            get
            {
                foreach (var obj in this)
                {
                    var cellStyle = obj as IFont;
                    if (cellStyle.IsBold == fromStyle.IsBold
                        && cellStyle.FontName == fromStyle.FontName
                        && cellStyle.IsItalic == fromStyle.IsItalic
                        && cellStyle.Underline == fromStyle.Underline
                        && cellStyle.FontHeightInPoints == fromStyle.FontHeightInPoints
                        && cellStyle.Color == fromStyle.Color)
                    {
                        return cellStyle;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Underline is written only when the clone has one, so a clone with None leaves the new
        /// font's own underline value.
        /// </summary>
        public void CopyFont(IFont toStyle, FontClone fromStyle)
        {
            toStyle.IsBold = fromStyle.IsBold;
            toStyle.FontName = fromStyle.FontName;
            toStyle.IsItalic = fromStyle.IsItalic;
            if (fromStyle.Underline != FontUnderlineType.None)
                toStyle.Underline = fromStyle.Underline;
            toStyle.FontHeightInPoints = fromStyle.FontHeightInPoints;
            toStyle.Color = fromStyle.Color;
        }
    }
}
