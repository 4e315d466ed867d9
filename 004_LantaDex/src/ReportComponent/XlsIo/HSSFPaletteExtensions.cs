using System;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Adds colours to the 56-entry palette of an .xls workbook.
    /// </summary>
    public static class HSSFPaletteExtensions
    {
        private const short FirstIndex = 0x0A;
        private const short LastIndex = 0x3F;
        private static readonly HSSFPalette DefaultPalette = new HSSFWorkbook().GetCustomPalette();

        /// <summary>
        /// Puts the colour in the palette and returns it. The standard palette has every entry set,
        /// so the colour takes the highest entry still holding its default colour (black and white
        /// are kept); throws when every entry has been replaced.
        /// </summary>
        public static HSSFColor AddColorExt(this HSSFPalette palette, byte red, byte green, byte blue)
        {
            for (short index = LastIndex; index >= FirstIndex; index--)
            {
                HSSFColor current = palette.GetColor(index);
                HSSFColor standard = DefaultPalette.GetColor(index);
                if (current == null || standard == null || SameColor(current, standard))
                {
                    palette.SetColorAtIndex(index, red, green, blue);
                    return palette.GetColor(index);
                }
            }
            throw new InvalidOperationException("The palette has no free colour entry.");
        }

        private static bool SameColor(HSSFColor a, HSSFColor b)
        {
            byte[] x = a.GetTriplet();
            byte[] y = b.GetTriplet();
            return x[0] == y[0] && x[1] == y[1] && x[2] == y[2];
        }
    }
}
