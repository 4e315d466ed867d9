using System;
using System.Windows;

namespace LantaDex.ReportComponent.SerializeTemplate
{
    /// <summary>
    /// A border line of a saved cell.
    /// </summary>
    public enum SCellBorderType
    {
        NONE = 0,
        None = NONE,
        THIN = 1,
        THICK = 2
    }

    /// <summary>
    /// The saved look of a template cell: fill, borders and font.
    /// </summary>
    [Serializable]
    public class SCell
    {
        /// <summary>True when the cell has a solid fill.</summary>
        public bool IsFill { get; set; }

        public byte ForegroundColorR { get; set; }

        public byte ForegroundColorG { get; set; }

        public byte ForegroundColorB { get; set; }

        public SCellBorderType TopBorder { get; set; }

        public SCellBorderType LeftBorder { get; set; }

        public SCellBorderType BottomBorder { get; set; }

        public SCellBorderType RightBorder { get; set; }

        /// <summary>The font; null when the cell was empty.</summary>
        public SFont Font { get; set; }

        /// <summary>
        /// A copy, font included.
        /// </summary>
        public SCell Clone()
        {
            SCell copy = (SCell)MemberwiseClone();
            copy.Font = Font != null ? (SFont)Font.Clone() : null;
            return copy;
        }
    }

    /// <summary>
    /// The saved font and alignment of a template cell.
    /// </summary>
    [Serializable]
    public class SFont : ICloneable
    {
        public string FontName { get; set; }

        /// <summary>Size in points.</summary>
        public short FontHeight { get; set; }

        /// <summary>Weight (400 normal, 700 bold).</summary>
        public short Boldweight { get; set; }

        public bool IsItalic { get; set; }

        /// <summary>1 for a single underline, 0 for none.</summary>
        public byte Underline { get; set; }

        /// <summary>True when the font has a colour of its own.</summary>
        public bool IsFontColor { get; set; }

        public byte FontColorR { get; set; }

        public byte FontColorG { get; set; }

        public byte FontColorB { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
