using System.Windows.Media;

namespace DIAView.Common.GlobalStyleParameters
{
    /// <summary>
    /// The scroll bar style runtime windows start with.
    /// </summary>
    public static class GlobalStyleScrollBarParameters
    {
        /// <summary>
        /// The colour of the scroll bar's track.
        /// </summary>
        public static readonly Color DefaultScrollBarBackground = Color.FromRgb(0xF0, 0xF0, 0xF0);

        /// <summary>
        /// The colour of the scroll bar's thumb.
        /// </summary>
        public static readonly Color DefaultScrollBarThumbBackground = Color.FromRgb(0xCD, 0xCD, 0xCD);

        /// <summary>
        /// The smallest length of the thumb, in pixels.
        /// </summary>
        public const double DefaultScrollBarThumbMinValue = 20;
    }
}
