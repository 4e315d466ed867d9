/*
 * Turns the selections of a ReportSqlConfigViewModel into SQL text. Build reads the selected
 * table, asks private helpers for the column list, filter conditions and ordering, adds the group
 * text, and ConcatSql joins the parts. The helpers read the view model at call time, so the text
 * reflects its current state.
 */
using System;
using System.Linq;
using DIAView.Common.Helpers;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    internal class SqlBuilder
    {
        private readonly ReportSqlConfigViewModel _vm;

        public SqlBuilder(ReportSqlConfigViewModel vm)
        {
            _vm = vm;
        }

        /// <summary>
        /// Returns null when no table is selected. A test query gives every unaliased column a
        /// generated alias and leaves out ordering.
        /// </summary>
        public string Build(bool testQuery = false, bool topOne = false)
        {
            var table = _vm.SelectedTable?.TableName;
            if (string.IsNullOrEmpty(table))
            {
                return null;
            }

            var cols = BuildColumns(testQuery);
            var filters = BuildFilters();
            // SelectedGroups is inserted as typed, after a line break and "Group By".
            var groups = string.IsNullOrEmpty(_vm.SelectedGroups) ? "" : $"{Environment.NewLine}Group By " + _vm.SelectedGroups;
            var orders = testQuery ? "" : BuildOrders();
            var sql = ConcatSql(table, cols, filters, groups, orders, topOne);
            return sql;
        }

        protected virtual string ConcatSql(string table, string cols, string filters, string groups, string orders, bool topOne)
        {
            if (!string.IsNullOrEmpty(filters))
            {
                // The Where keyword is added only when at least one filter produced text.
                filters = $" {Environment.NewLine}Where " + filters;
            }

            return "Select " + cols + " " +
                   Environment.NewLine + "From " + table + " " +
                   filters + " " + groups + " " + orders;
        }

        private string BuildFilters()
        {
            if (_vm.Filters.Count > 0)
            {
                var text = "";
                for (int i = 0; i < _vm.Filters.Count; i++)
                {
                    var filter = _vm.Filters[i];
                    if (filter.SelectedColumn == null)
                    {
                        continue;
                    }
                    // The first kept filter has no joining word, and each later one is prefixed by
                    // its Condition. With two kept filters the text reads "colA opA valueA CondB
                    // colB opB valueB ".
                    text += text.Length == 0 ?
                        filter.SelectedColumn.ColumnName + " " + filter.SqlOperator + " " + filter.FormatFilterValue() + " " :
                        filter.Condition + " " + filter.SelectedColumn.ColumnName + " " + filter.SqlOperator + " " + filter.FormatFilterValue() + " ";
                }

                return text;
            }
            return "";
        }

        private string BuildColumns(bool testQuery)
        {
            var sb = "";
            int colIndex = 0;
            foreach (var col in _vm.Columns.Where(it => it.SelectedColumn != null))
            {
                var alias = string.IsNullOrWhiteSpace(col.Alias) ? "" : (" As \"" + col.Alias + "\"");

                var aliasStr = alias;
                if (testQuery && string.IsNullOrEmpty(aliasStr))
                {
                    // Generated aliases are numbered only across the columns that lacked one: the
                    // first gets "__col0", the next "__col1", and so on.
                    aliasStr = alias = $" as \"__col{colIndex++}\"";
                }

                if (!string.IsNullOrWhiteSpace(col.SqlFunction))
                {
                    sb += ", " + col.SqlFunction + "(" + col.SelectedColumn.ColumnName + ")" + aliasStr;
                }
                else
                {
                    sb += ", " + col.SelectedColumn.ColumnName + aliasStr;
                }
            }

            // Substring(1) drops the leading comma, so ", a, b" becomes " a, b". With no selected
            // columns the list is empty.
            return sb.Length > 0 ? sb.Substring(1) : "";
        }

        private string BuildOrders()
        {
            if (_vm.Orders.Count == 0)
            {
                return "";
            }

            var text = "";
            foreach (var order in _vm.Orders.Where(it => it.SelectedColumn != null))
            {
                text += ", " + order.SelectedColumn.ColumnName + " " + order.OrderType;
            }

            // The "Order By" heading is emitted whenever Orders has any entries; the text before
            // it drops its leading comma the same way the column list does.
            return Environment.NewLine + "Order By " + (text.Length > 0 ? text.Substring(1) : "");
        }
    }
}
