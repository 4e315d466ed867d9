using System;

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Units of length on a page.
    /// </summary>
    public enum PdfGraphicsUnit
    {
        /// <summary>1/72 inch.</summary>
        Point,
        /// <summary>Screen pixel, 1/96 inch.</summary>
        Pixel,
        Inch,
        Millimeter,
        Centimeter,
        /// <summary>1/300 inch.</summary>
        Document
    }

    /// <summary>
    /// Converts lengths between screen pixels (96 per inch) and page units.
    /// </summary>
    public class PdfUnitConvertor
    {
        private const float PixelsPerInch = 96f;

        private static float PerInch(PdfGraphicsUnit unit)
        {
            switch (unit)
            {
                case PdfGraphicsUnit.Point:
                    return 72f;
                case PdfGraphicsUnit.Pixel:
                    return PixelsPerInch;
                case PdfGraphicsUnit.Inch:
                    return 1f;
                case PdfGraphicsUnit.Millimeter:
                    return 25.4f;
                case PdfGraphicsUnit.Centimeter:
                    return 2.54f;
                case PdfGraphicsUnit.Document:
                    return 300f;
                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }

        /// <summary>The length in pixels given in the unit.</summary>
        public float ConvertToPixels(float value, PdfGraphicsUnit from)
        {
            return value / PerInch(from) * PixelsPerInch;
        }

        /// <summary>The length in the unit given in pixels.</summary>
        public float ConvertFromPixels(float value, PdfGraphicsUnit to)
        {
            return value / PixelsPerInch * PerInch(to);
        }

        /// <summary>The length in one unit given in another.</summary>
        public float ConvertUnits(float value, PdfGraphicsUnit from, PdfGraphicsUnit to)
        {
            return value / PerInch(from) * PerInch(to);
        }
    }
}
