using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A nixie-tube number display.
    /// </summary>
    public class HMIDigital : HMIControl
    {
        private double _number;
        private int _bit;
        private Brush _color;

        /// <summary>
        /// The number shown.
        /// </summary>
        public double Number { get { return _number; } set { _number = value; Draw(); } }

        /// <summary>
        /// Digits after the decimal point.
        /// </summary>
        public int Bit { get { return _bit; } set { _bit = value; Draw(); } }

        /// <summary>
        /// Number of digits.
        /// </summary>
        public int FullBit { get; set; }

        /// <summary>
        /// Colour of the digits.
        /// </summary>
        public Brush Color { get { return _color; } set { _color = value; Draw(); } }

        /// <summary>
        /// The number as its text, with Bit digits after the point, in the digits' colour.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new Label { Content = new TextBlock { Text = Number.ToString("F" + Math.Max(0, Bit), CultureInfo.CurrentCulture), Foreground = Color ?? Foreground } };
        }
    }
}
