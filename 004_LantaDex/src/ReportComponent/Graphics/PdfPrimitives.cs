using System;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace LantaDex.ReportComponent.Graphics
{
    /// <summary>How text lines up across a cell.</summary>
    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    /// <summary>How text lines up down a cell.</summary>
    public enum PdfVerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }

    /// <summary>How a grid too long for a page goes on.</summary>
    public enum PdfLayoutType
    {
        /// <summary>On new pages.</summary>
        Paginate,
        /// <summary>Cut off at the page end.</summary>
        OnePage
    }

    /// <summary>Where a grid breaks between pages.</summary>
    public enum PdfLayoutBreakType
    {
        /// <summary>At the page end.</summary>
        FitPage,
        /// <summary>Before a row that does not fit.</summary>
        FitElement,
        /// <summary>After the grid's columns.</summary>
        FitColumnsToPage
    }

    /// <summary>Where columns too wide for a page go.</summary>
    public enum PdfHorizontalOverflowType
    {
        /// <summary>On the next pages, after all the rows of the columns before.</summary>
        NextPage,
        /// <summary>On the last page.</summary>
        LastPage
    }

    /// <summary>
    /// A colour.
    /// </summary>
    public struct PdfColor
    {
        public PdfColor(Color color)
            : this()
        {
            A = color.A;
            R = color.R;
            G = color.G;
            B = color.B;
        }

        public PdfColor(byte r, byte g, byte b)
            : this()
        {
            A = 255;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        internal XColor ToXColor()
        {
            return XColor.FromArgb(A, R, G, B);
        }
    }

    /// <summary>
    /// Paints areas.
    /// </summary>
    public abstract class PdfBrush
    {
        internal abstract XBrush ToXBrush();

        /// <summary>True when nothing is painted.</summary>
        internal abstract bool IsTransparent { get; }
    }

    /// <summary>
    /// Paints in one colour.
    /// </summary>
    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(PdfColor color)
        {
            Color = color;
        }

        public PdfColor Color { get; set; }

        internal override XBrush ToXBrush()
        {
            return new XSolidBrush(Color.ToXColor());
        }

        internal override bool IsTransparent
        {
            get { return Color.A == 0; }
        }
    }

    /// <summary>
    /// Brushes of common colours.
    /// </summary>
    public static class PdfBrushes
    {
        public static PdfBrush Transparent
        {
            get { return new PdfSolidBrush(new PdfColor(Color.Transparent)); }
        }

        public static PdfBrush Black
        {
            get { return new PdfSolidBrush(new PdfColor(Color.Black)); }
        }

        public static PdfBrush White
        {
            get { return new PdfSolidBrush(new PdfColor(Color.White)); }
        }
    }

    /// <summary>
    /// Draws lines.
    /// </summary>
    public class PdfPen
    {
        public PdfPen(PdfBrush brush, float width)
        {
            Brush = brush;
            Width = width;
        }

        public PdfPen(PdfColor color, float width)
            : this(new PdfSolidBrush(color), width)
        {
        }

        public PdfPen(PdfColor color)
            : this(color, 1f)
        {
        }

        public PdfBrush Brush { get; set; }

        public float Width { get; set; }

        /// <summary>Dash pattern; null for a solid line.</summary>
        public float[] DashPattern { get; set; }

        /// <summary>True when the pen draws something.</summary>
        internal bool IsVisible
        {
            get { return Width > 0 && Brush != null && !Brush.IsTransparent; }
        }

        internal XPen ToXPen()
        {
            PdfSolidBrush solid = Brush as PdfSolidBrush;
            XPen pen = new XPen(solid != null ? solid.Color.ToXColor() : XColors.Black, Width);
            if (DashPattern != null && DashPattern.Length > 0)
            {
                pen.DashStyle = XDashStyle.Dash;
            }
            return pen;
        }
    }

    /// <summary>
    /// A font.
    /// </summary>
    public abstract class PdfFont
    {
        static PdfFont()
        {
            PdfFontSetup.Ensure();
        }

        /// <summary>The size in points.</summary>
        public abstract float Size { get; }

        internal abstract XFont ToXFont();
    }

    /// <summary>
    /// A TrueType font given as a System.Drawing font.
    /// </summary>
    public class PdfTrueTypeFont : PdfFont
    {
        private readonly Font font;

        public PdfTrueTypeFont(Font font)
            : this(font, true)
        {
        }

        public PdfTrueTypeFont(Font font, bool unicode)
        {
            this.font = font;
            Unicode = unicode;
        }

        /// <summary>True embeds the font for any character.</summary>
        public bool Unicode { get; private set; }

        public override float Size
        {
            get { return font.SizeInPoints; }
        }

        internal override XFont ToXFont()
        {
            XFontStyleEx style = XFontStyleEx.Regular;
            if (font.Bold)
            {
                style |= XFontStyleEx.Bold;
            }
            if (font.Italic)
            {
                style |= XFontStyleEx.Italic;
            }
            if (font.Underline)
            {
                style |= XFontStyleEx.Underline;
            }
            return new XFont(font.FontFamily.Name, font.SizeInPoints, style);
        }
    }

    /// <summary>
    /// Makes fonts available to PDFsharp: the system's fonts under Windows, PDFsharp's built-in
    /// fallback fonts elsewhere.
    /// </summary>
    internal static class PdfFontSetup
    {
        private static bool done;

        internal static void Ensure()
        {
            if (done)
            {
                return;
            }
            done = true;
            try
            {
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;
                if (GlobalFontSettings.FallbackFontResolver == null)
                {
                    GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
                }
            }
            catch (InvalidOperationException)
            {
                // Font settings can no longer change once fonts were used; those in force stay.
            }
        }
    }

    /// <summary>
    /// How text lines up in a cell.
    /// </summary>
    public class PdfStringFormat : ICloneable
    {
        public PdfStringFormat()
        {
            LineAlignment = PdfVerticalAlignment.Middle;
            WordWrap = true;
        }

        public PdfTextAlignment Alignment { get; set; }

        public PdfVerticalAlignment LineAlignment { get; set; }

        /// <summary>True breaks long text into lines.</summary>
        public bool WordWrap { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// A picture.
    /// </summary>
    public class PdfImage
    {
        private readonly byte[] data;

        private PdfImage(byte[] data)
        {
            this.data = data;
        }

        /// <summary>
        /// The picture held by the stream (read from its start when it can seek).
        /// </summary>
        public static PdfImage FromStream(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return new PdfImage(copy.ToArray());
            }
        }

        internal XImage ToXImage()
        {
            return XImage.FromStream(new MemoryStream(data));
        }
    }
}
