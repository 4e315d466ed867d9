using System;

namespace LantaDex.IOC.BB.Helper
{
    /// <summary>
    /// Converts between Excel column width units (1/256 of a character) and screen pixels.
    /// </summary>
    public static class MSExcelUtil
    {
        /// <summary>
        /// Pixels taken by one character of the default font.
        /// </summary>
        private const double PixelsPerCharacter = 7.0;

        /// <summary>
        /// Width units per character.
        /// </summary>
        private const double UnitsPerCharacter = 256.0;

        /// <summary>
        /// Pixels of cell padding a visible column adds to its characters.
        /// </summary>
        private const double PaddingPixels = 5.0;

        /// <summary>
        /// Pixels of a column width given in width units. Widths above 32767 arrive cast to short
        /// and are read back as unsigned.
        /// </summary>
        public static int widthUnits2Pixel(short widthUnits)
        {
            ushort units = (ushort)widthUnits;
            if (units == 0)
            {
                return 0;
            }
            return (int)Math.Round(units / UnitsPerCharacter * PixelsPerCharacter + PaddingPixels);
        }

        /// <summary>
        /// Width units of a column width given in pixels.
        /// </summary>
        public static double pixel2WidthUnits(double pixels)
        {
            if (pixels <= PaddingPixels)
            {
                return 0;
            }
            return (pixels - PaddingPixels) / PixelsPerCharacter * UnitsPerCharacter;
        }
    }
}
