/*
 * Two parallel brush hierarchies rooted at Brush, whose only member is the Type string. The
 * DIA-prefixed classes use numeric coordinates and offsets and a typed Pattern. The unprefixed
 * classes keep coordinates and offsets as strings and Pattern as a plain object. In both
 * hierarchies, the linear and radial classes inherit CycleIndex and their stop list from the
 * shared gradient base.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI.Media
{
    public class DIADrawingBrush : Brush
    {
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        public Pattern Pattern { get; set; }
    }

    /// <summary>
    /// Integer w, h, sx and sy plus string d, used only by DIADrawingBrush.
    /// </summary>
    public class Pattern
    {
        public int w { get; set; }
        public int h { get; set; }
        public int sx { get; set; }
        public int sy { get; set; }
        public string d { get; set; }
    }

    /// <summary>
    /// Direction exists only on this DIA gradient base, not on the unprefixed GradientBrush.
    /// </summary>
    public class DIAGradientBrush : Brush
    {
        public int CycleIndex { get; set; }
        public double Direction { get; set; }
        public List<DIAGradientStop> GradientStops { get; set; }
    }

    public class DIAGradientStop
    {
        public string Color { get; set; }
        /// <summary>
        /// DefaultValue is metadata only: a new instance still has Offset 0, and -1 matters only to
        /// code that reads DefaultValueAttribute.
        /// </summary>
        [DefaultValue(-1)]
        public double Offset { get; set; }
    }

    public class DIAImageBrush : Brush
    {
        public string ImageSource { get; set; }
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        public string DisplayMode { get; set; }
    }

    public class DIALinearGradientBrush : DIAGradientBrush
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    /// <summary>
    /// Adds Focus, which the unprefixed RadialGradientBrush does not have.
    /// </summary>
    public class DIARadialGradientBrush : DIAGradientBrush
    {
        public double CX { get; set; }
        public double CY { get; set; }
        public double R { get; set; }
        public double FX { get; set; }
        public double FY { get; set; }
        public double Focus { get; set; }
    }

    public class DIASolidColorBrush : Brush
    {
        public string Color { get; set; }
    }

    /// <summary>
    /// A concrete class, so a bare Brush with only Type can be created and used where no subclass
    /// fits.
    /// </summary>
    public class Brush
    {
        public string Type { get; set; }
    }

    public class DrawingBrush : Brush
    {
        public string ForegroundColor { get; set; }
        public string BackgroundColor { get; set; }
        /// <summary>
        /// Typed object, unlike DIADrawingBrush's Pattern, so any shape of pattern value can be
        /// held here.
        /// </summary>
        public Object Pattern { get; set; }
    }

    public class GradientBrush : Brush
    {
        public int CycleIndex { get; set; }
        public List<GradientStop> GradientStops { get; set; }
    }

    /// <summary>
    /// Offset is a string here, whereas DIAGradientStop uses a double.
    /// </summary>
    public class GradientStop
    {
        public string Color { get; set; }
        public string Offset { get; set; }
    }

    public class ImageBrush : Brush
    {
        public string ImageSource { get; set; }
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        public string DisplayMode { get; set; }
    }

    public class LinearGradientBrush : GradientBrush
    {
        public string X1 { get; set; }
        public string Y1 { get; set; }
        public string X2 { get; set; }
        public string Y2 { get; set; }
    }

    public class RadialGradientBrush : GradientBrush
    {
        public string CX { get; set; }
        public string CY { get; set; }
        public string R { get; set; }
        public string FX { get; set; }
        public string FY { get; set; }
    }

    public class SolidColorBrush : Brush
    {
        public string Color { get; set; }
    }
}
