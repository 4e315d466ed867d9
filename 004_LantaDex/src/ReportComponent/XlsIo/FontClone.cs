/*
 * Holds font settings that SetStyleCell builds; FontCache uses them both to find an equal font and
 * to fill a new one.
 */
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.XlsIo
{
    public class FontClone
    {
        public bool IsBold { get; set; }

        public string FontName { get; set; }

        public bool IsItalic { get; set; }

        public FontUnderlineType Underline { get; set; }

        public double FontHeightInPoints { get; set; }

        public short Color { get; set; }
    }
}
