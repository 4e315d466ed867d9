using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Media;
using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A series of a trend or XY chart.
    /// </summary>
    public class HMISeries : ISupportInitialize
    {
        // ExtendedKeyValues as a window file gives it, set again on FixAxisConfig at EndInit: the file's
        // FixAxisConfig element is read after the attributes and replaces the axis they were set on.
        private string _readKeyValues;

        /// <summary>
        /// The series name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether the series is drawn.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The series colour.
        /// </summary>
        public Brush Interior { get; set; }

        /// <summary>
        /// The variable expression of the values (X values for XY series).
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string VarExp { get; set; }

        /// <summary>
        /// How the series is drawn.
        /// </summary>
        public ChartSeriesType ChartSeriesType { get; set; } = ChartSeriesType.FastLine;

        /// <summary>
        /// The series' own vertical axis.
        /// </summary>
        public LantaDex.HMI.Charts.Axis.HMINumericalAxisExtend FixAxisConfig { get; set; } = new LantaDex.HMI.Charts.Axis.HMINumericalAxisExtend();

        /// <summary>
        /// The expressions of the own axis' range as window files hold them, a tag per set expression
        /// (<c>&lt;MininumVariablePath&gt;A.B&lt;/MininumVariablePath&gt;&lt;MaxinumVariablePath&gt;C.D&lt;/MaxinumVariablePath&gt;</c>);
        /// null when neither is set.
        /// </summary>
        [DefaultValue(null)]
        public string ExtendedKeyValues
        {
            get
            {
                string keyValues = GetTag("MininumVariablePath", FixAxisConfig.VarExpMin) + GetTag("MaxinumVariablePath", FixAxisConfig.VarExpMax);
                return keyValues.Length == 0 ? null : keyValues;
            }
            set
            {
                _readKeyValues = value;
                FixAxisConfig.VarExpMin = GetTagText(value, "MininumVariablePath");
                FixAxisConfig.VarExpMax = GetTagText(value, "MaxinumVariablePath");
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            if (_readKeyValues != null)
            {
                ExtendedKeyValues = _readKeyValues;
                _readKeyValues = null;
            }
        }

        private static string GetTag(string name, string text)
        {
            return string.IsNullOrEmpty(text) ? "" : "<" + name + ">" + text + "</" + name + ">";
        }

        // The text of a tag, matched as the variable replace matches it; null when there is none.
        private static string GetTagText(string keyValues, string name)
        {
            Match match = Regex.Match(keyValues ?? "", "(?<=<" + name + ">).*?(?=</" + name + ">)", RegexOptions.IgnoreCase);
            return match.Success ? match.Value : null;
        }
    }
}
