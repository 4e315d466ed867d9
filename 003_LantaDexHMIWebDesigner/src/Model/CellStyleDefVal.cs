/*
 * Holds shared default values for cell styles and column width, and tests whether a CellStyle sets
 * anything.
 */
namespace LantaDex.HMI.WebDesigner.Model
{
    public class CellStyleDefVal
    {
        /// <summary>
        /// These are mutable static fields, so a change made anywhere applies to every later
        /// reader.
        /// </summary>
        public static string Font = "Arial";
        public static int FontSize = 10;
        public static string Horizontal = "Left";
        public static string Vertical = "Center";
        public static string Background = "0,0,0";
        public static string TextColor = "0,0,0";
        public static float ColumnWidth = 64;

        /// <summary>
        /// Returns true as soon as any one of the eleven style properties is non-null, and false
        /// only when all of them are null.
        /// </summary>
        public static bool ValStyle(CellStyle style)
        {
            if (style.Font != null) return true;
            if (style.FontSize != null) return true;
            if (style.Background != null) return true;
            if (style.Bold != null) return true;
            if (style.Italic != null) return true;
            if (style.Strike != null) return true;
            if (style.Underline != null) return true;
            if (style.Horizontal != null) return true;
            if (style.Vertical != null) return true;
            if (style.TextColor != null) return true;
            if (style.Borders != null) return true;
            return false;
        }
    }
}
