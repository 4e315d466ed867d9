using System;
using LantaDex.ReportComponent.ExcelFormat;

namespace LantaDex.ReportComponent.ExcelExtension
{
    /// <summary>
    /// Writes one value at the place Parameter gives.
    /// </summary>
    public abstract class SimpleFormatter : ElementFormatter
    {
        protected SimpleFormatter(Parameter parameter, object value)
        {
            Parameter = parameter;
            Value = value;
        }

        /// <summary>Where the value goes.</summary>
        public Parameter Parameter { get; set; }

        /// <summary>The value written.</summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// Writes, for each record of a table, the value DgSetValue takes from it at the place
    /// Parameter gives.
    /// </summary>
    public abstract class SimpleFormatter<TSource> : EmbeddedFormatter<TSource>
    {
        protected SimpleFormatter(Parameter parameter, Func<TSource, object> dgSetValue)
        {
            Parameter = parameter;
            DgSetValue = dgSetValue;
        }

        /// <summary>Where the value goes.</summary>
        public Parameter Parameter { get; set; }

        /// <summary>Takes the value from a record.</summary>
        public Func<TSource, object> DgSetValue { get; set; }
    }
}
