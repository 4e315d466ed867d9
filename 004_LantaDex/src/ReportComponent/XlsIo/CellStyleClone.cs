/*
 * Holds the settings of a cell style before it exists in a workbook. SetStyleCell fills one, and
 * CellStyleCache compares and copies it. Properties left unset keep their type's default value.
 */
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.XlsIo
{
    public class CellStyleClone
    {
        public HorizontalAlignment Alignment { get; set; }

        public BorderStyle BorderBottom { get; set; }

        public BorderStyle BorderLeft { get; set; }

        public BorderStyle BorderRight { get; set; }

        public BorderStyle BorderTop { get; set; }

        public short TopBorderColor { get; set; }

        public short BottomBorderColor { get; set; }

        public short RightBorderColor { get; set; }

        public short LeftBorderColor { get; set; }

        public  VerticalAlignment VerticalAlignment { get; set; }

        public short FillBackgroundColor { get; set; }

        public short FillForegroundColor { get; set; }

        public bool IsHidden { get; set; }

        public FillPattern FillPattern { get; set; }

        /// <summary>
        /// A font already created in the workbook. Null means the style keeps the workbook's
        /// default font.
        /// </summary>
        public IFont Font { get; set; }

        public short DataFormat { get; set; }
    }
}
