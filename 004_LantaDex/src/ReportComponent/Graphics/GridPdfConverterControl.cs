using System.Windows.Media;

namespace LantaDex.ReportComponent.Graphics
{
    /// <summary>
    /// Turns the grid's WPF drawing values into PDF ones.
    /// </summary>
    public static class GridPdfConverterControl
    {
        /// <summary>
        /// The PDF pen of a cell border pen: same colour and thickness (in points); a pen with no
        /// brush gives a transparent pen.
        /// </summary>
        public static PdfPen ConvertToPdfBorder(Pen pen)
        {
            if (pen == null)
            {
                return null;
            }
            SolidColorBrush brush = pen.Brush as SolidColorBrush;
            PdfPen result = brush == null
                ? new PdfPen(PdfBrushes.Transparent, (float)pen.Thickness)
                : new PdfPen(new PdfColor(System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B)), (float)(pen.Thickness * 0.75));
            if (pen.DashStyle != null && pen.DashStyle.Dashes != null && pen.DashStyle.Dashes.Count > 0)
            {
                float[] dashes = new float[pen.DashStyle.Dashes.Count];
                for (int i = 0; i < dashes.Length; i++)
                {
                    dashes[i] = (float)pen.DashStyle.Dashes[i];
                }
                result.DashPattern = dashes;
            }
            return result;
        }

        /// <summary>
        /// The PDF brush of a WPF brush; null when it is not a solid colour.
        /// </summary>
        public static PdfBrush ConvertToPdfBrush(Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            return solid == null ? null : new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(solid.Color.A, solid.Color.R, solid.Color.G, solid.Color.B)));
        }
    }
}
