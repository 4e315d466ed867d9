using System.Text.RegularExpressions;

namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// A value axis.
    /// </summary>
    public class HMINumericalAxis
    {
        /// <summary>
        /// The axis title (written as DevTextInfo).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string Header { get; set; }

        /// <summary>
        /// The axis title as a text object, over Header.
        /// </summary>
        public DevTextInfo DevTextInfo
        {
            get { return new DevTextInfo { Text = Header }; }
            set { Header = value == null ? null : value.Text; }
        }

        /// <summary>
        /// The smallest value shown.
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// The largest value shown.
        /// </summary>
        public double Maximum { get; set; } = 100;

        /// <summary>
        /// The step between labels.
        /// </summary>
        public double Interval { get; set; } = 10;

        /// <summary>
        /// Whether grid lines are drawn.
        /// </summary>
        public bool IsShowGridLines { get; set; } = true;

        /// <summary>
        /// Whether the axis is drawn.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The expression of the maximum (written in ExtendedKeyValues).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string VarExpMax { get; set; }

        /// <summary>
        /// Whether the series show their own value axes.
        /// </summary>
        public bool IsShowMultiNumAxis { get; set; }

        /// <summary>
        /// The expression of the minimum (written in ExtendedKeyValues).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string VarExpMin { get; set; }

        /// <summary>
        /// The expressions of the range as window files hold them, a tag per set expression
        /// (<c>&lt;VarExpMax Value="A.B" /&gt;&lt;VarExpMin Value="C.D" /&gt;</c>); null when neither is set.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string ExtendedKeyValues
        {
            get { return GetKeyValues(VarExpMax, VarExpMin); }
            set
            {
                VarExpMax = GetKeyValue(value, "VarExpMax");
                VarExpMin = GetKeyValue(value, "VarExpMin");
            }
        }

        /// <summary>
        /// The expressions of the range; null when neither is set.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIMaxMinExpression MaxMinExpression
        {
            get
            {
                return string.IsNullOrEmpty(VarExpMax) && string.IsNullOrEmpty(VarExpMin) ? null
                    : new HMIMaxMinExpression { MaxinumVariablePath = VarExpMax, MininumVariablePath = VarExpMin };
            }
        }

        /// <summary>
        /// The tags of a range's expressions; null when neither is set.
        /// </summary>
        internal static string GetKeyValues(string varExpMax, string varExpMin)
        {
            string keyValues = (string.IsNullOrEmpty(varExpMax) ? "" : "<VarExpMax Value=\"" + varExpMax + "\" />")
                + (string.IsNullOrEmpty(varExpMin) ? "" : "<VarExpMin Value=\"" + varExpMin + "\" />");
            return keyValues.Length == 0 ? null : keyValues;
        }

        /// <summary>
        /// The quoted value of a key's tag, matched as the variable replace matches it; null when there is none.
        /// </summary>
        internal static string GetKeyValue(string keyValues, string key)
        {
            Match match = Regex.Match(keyValues ?? "", "(?<=" + key + "\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase);
            return match.Success ? match.Value : null;
        }
    }

    /// <summary>
    /// The expressions of an axis' range.
    /// </summary>
    public class HMIMaxMinExpression
    {
        public string MaxinumVariablePath { get; set; }

        public string MininumVariablePath { get; set; }
    }
}
