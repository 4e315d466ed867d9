/*
 * One filter line of the SQL editor, made of a column from the base class, an operator from the
 * database schema provider, a value and an And/Or joiner. FormatFilterValue turns the value into
 * SQL literal text that suits the chosen column's type.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class SqlConfigFilterViewModel : SelectedColumnVMBase
    {
        public ObservableCollection<string> ConditionItems { get; } = new ObservableCollection<string> { "And", "Or" };

        public SqlConfigFilterViewModel(ReportSqlConfigViewModel parent) : base(parent)
        {
            // The operator list depends on the provider, and SqlOperator is null if the provider
            // returns none.
            SqlOperatorItems = new ObservableCollection<string>(_parent.DbSchemaProvider.GetSqlOperators());

            this.SqlOperator = SqlOperatorItems.FirstOrDefault();
            this.Condition = ConditionItems.FirstOrDefault();
        }

        private string _sqlOp;

        public string SqlOperator
        {
            get
            {
                return _sqlOp;
            }

            set
            {
                _sqlOp = value;
                RaisePropertyChanged("SqlOperator");
            }
        }

        private string _val;

        public string Value
        {
            get
            {
                return _val;
            }

            set
            {
                // Raises a change notification only when the text really differs.
                if (_val != value)
                {
                    _val = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        private string _condition;

        public string Condition
        {
            get
            {
                return _condition;
            }

            set
            {
                _condition = value;
                RaisePropertyChanged("Condition");
            }
        }

        public ObservableCollection<string> SqlOperatorItems { get; }

        private bool _showCondition;

        public bool ShowCondition
        {
            get
            {
                return _showCondition;
            }
            set
            {
                _showCondition = value;
                RaisePropertyChanged("ShowCondition");
            }
        }


        public string FormatFilterValue()
        {
            var dict = DIAView.Common.Util.EnumUtil.GetEnumDescDictionary(typeof(Model.SqlConfig.SqlOperatorEnum));
            // No value text is produced for the operators whose descriptions match keys 6 and 7.
            if (SqlOperator == dict[6] || SqlOperator == dict[7])
            {
                return "";
            }
            // format string
            else if (SelectedColumn != null && (SelectedColumn.IsString() || SelectedColumn.IsDateTime()))
            {
                // Embedded quotes are doubled, so O'Brien becomes 'O''Brien'. A null Value yields
                // ''.
                return "'" + Value?.Replace("'", "''") + "'";
            }

            // Other column types are inserted as typed when the value is a number, and as null when
            // empty; any other text is quoted like a string.
            decimal number;
            // Parsed with the invariant culture and NumberStyles.Float, so "1.5" and "2e3" pass
            // unquoted, while "1,5" fails and is quoted as '1,5'.
            if (string.IsNullOrEmpty(Value) || decimal.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return Value;
            }
            return "'" + Value.Replace("'", "''") + "'";
        }
    }
}
