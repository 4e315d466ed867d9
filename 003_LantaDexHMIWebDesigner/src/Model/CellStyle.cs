/*
 * Formatting for a cell; every property can be null, which means it is not set, and borders are
 * kept in a BorderModel.
 */
namespace LantaDex.HMI.WebDesigner.Model
{
    public class CellStyle
    {
        public string Font { get; set; }
        public string Background { get; set; }
        public int? FontSize { get; set; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public bool? Strike { get; set; }
        public bool? Underline { get; set; }
        public string TextColor { get; set; }
        public BorderModel Borders { get; set; }
        public string Horizontal { get; set; }
        public string Vertical { get; set; }
    }
}
