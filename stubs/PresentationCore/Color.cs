// Stand-in for PresentationCore's System.Windows.Media.Color under Mono: 002's HmiInfo holds two
// colours, so the type must load for the project settings to be read; nothing there reads them.
namespace System.Windows.Media
{
    /// <summary>
    /// A colour in alpha, red, green and blue channels.
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// The alpha channel.
        /// </summary>
        public byte A { get; set; }

        /// <summary>
        /// The red channel.
        /// </summary>
        public byte R { get; set; }

        /// <summary>
        /// The green channel.
        /// </summary>
        public byte G { get; set; }

        /// <summary>
        /// The blue channel.
        /// </summary>
        public byte B { get; set; }
    }
}
