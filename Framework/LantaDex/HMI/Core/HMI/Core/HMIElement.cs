using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Animation;

namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// Base of every element of an HMI window: a WPF control that keeps the properties the designer and the converters set.
    /// Its texts (Content) are written as attributes: an element has no content property unless it holds others.
    /// </summary>
    [System.Windows.Markup.ContentProperty]
    public class HMIElement : UserControl
    {
        /// <summary>
        /// Left edge on the window's canvas.
        /// </summary>
        public double Left
        {
            get { return Canvas.GetLeft(this); }
            set { Canvas.SetLeft(this, value); }
        }
        
        /// <summary>
        /// Top edge on the window's canvas.
        /// </summary>
        public double Top
        {
            get { return Canvas.GetTop(this); }
            set { Canvas.SetTop(this, value); }
        }
        
        /// <summary>
        /// The window or group holding the element; set by the collection it is added to.
        /// </summary>
        public new HMIElement Parent { get; internal set; }

        /// <summary>
        /// Whether the element is shown at run time.
        /// </summary>
        public bool IsShow { get; set; } = true;

        /// <summary>
        /// The element's path in its window (window, groups and name joined by dots).
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string NamePath { get; set; }

        /// <summary>
        /// The security areas allowed to use the element, comma separated.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string SecurityAreasString { get; set; }

        /// <summary>
        /// The security areas, as the property grid edits them.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CustomType.HMISecurityArea SecurityAreasView
        {
            get { return new CustomType.HMISecurityArea(SecurityAreasString); }
            set { SecurityAreasString = value == null ? null : value.Areas; }
        }

        /// <summary>
        /// The animations of the element.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIAnimationCollection Animations { get; set; } = new HMIAnimationCollection();

        /// <summary>
        /// The actions and events of the element.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIActionCollection Actions { get; set; } = new HMIActionCollection();

        /// <summary>
        /// Origin of the transforms, relative to the size (0..1).
        /// </summary>
        public Point TransformOrigin { get; set; }

        /// <summary>
        /// Horizontal scale.
        /// </summary>
        public double ScaleX { get; set; } = 1;

        /// <summary>
        /// Vertical scale.
        /// </summary>
        public double ScaleY { get; set; } = 1;

        /// <summary>
        /// Horizontal skew angle.
        /// </summary>
        public double SkewAngleX { get; set; }

        /// <summary>
        /// Vertical skew angle.
        /// </summary>
        public double SkewAngleY { get; set; }

        /// <summary>
        /// Horizontal translation.
        /// </summary>
        public double TranslationX { get; set; }

        /// <summary>
        /// Vertical translation.
        /// </summary>
        public double TranslationY { get; set; }

        /// <summary>
        /// Rotation angle.
        /// </summary>
        public double RotateAngle { get; set; }

        private UIElement _drawing;

        /// <summary>
        /// Shows what the element draws (its shape, control or children) in place of its template;
        /// null shows the template, and so the Content, again. The drawing is not saved with the element.
        /// </summary>
        protected void ShowDrawing(UIElement drawing)
        {
            if (_drawing != null)
            {
                RemoveVisualChild(_drawing);
            }
            _drawing = drawing;
            if (drawing != null)
            {
                AddVisualChild(drawing);
            }
            InvalidateMeasure();
        }

        /// <summary>
        /// One child, the drawing, while there is one; else the template's.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _drawing == null ? base.VisualChildrenCount : 1; }
        }

        /// <summary>
        /// The drawing while there is one; else the template's child.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _drawing ?? base.GetVisualChild(index);
        }
    }
}
