using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media;

namespace SCADA.HMI.Windows.BaseDataStruct
{
    /// <summary>
    /// Converts the points of a shape to and from text: each point "x,y", the points separated by spaces
    /// ("10,20 30.5,40"), always in the invariant culture.
    /// </summary>
    public class HMIPointCollectionConverter : TypeConverter
    {
        /// <summary>
        /// Whether the points can be read from the given type (text).
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Whether the points can be written as the given type (text).
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// The points read from the text (empty text gives no points); the culture is not used.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            return new HMIPointCollection(PointCollection.Parse(text));
        }

        /// <summary>
        /// The points as text (no points give ""); the culture is not used.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var points = value as HMIPointCollection;
            if (destinationType == typeof(string) && points != null)
            {
                return new PointCollection(points).ToString(CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
