using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LantaDex.HMI.Core.Common;

namespace SCADA.HMI.Windows.HMIShapes
{
    /// <summary>
    /// A text.
    /// </summary>
    public class HMIText : HMIShape
    {
        private string _text;
        private Brush _foreColor;
        private bool _isStretch;

        /// <summary>
        /// The text.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Text { get { return _text; } set { _text = value; Draw(); } }

        /// <summary>
        /// The text colour.
        /// </summary>
        public Brush ForeColor { get { return _foreColor; } set { _foreColor = value; Draw(); } }

        /// <summary>
        /// Whether the text stretches to the size.
        /// </summary>
        public bool IsStretch { get { return _isStretch; } set { _isStretch = value; Draw(); } }

        /// <summary>
        /// The text in its colour and the element's font (which it inherits), stretched to the size
        /// when IsStretch.
        /// </summary>
        protected override FrameworkElement CreateShape()
        {
            var text = new TextBlock { Text = MultiLanguageHelper.DevGetResValue(Text) };
            if (ForeColor != null)
            {
                text.Foreground = ForeColor;
            }
            return IsStretch ? new Viewbox { Stretch = Stretch.Fill, Child = text } : (FrameworkElement)text;
        }
    }
}
