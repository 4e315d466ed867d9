namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    class OracleSqlBuilder : SqlBuilder
    {
        public OracleSqlBuilder(ReportSqlConfigViewModel vm) : base(vm)
        {
        }

        /// <summary>
        /// Oracle form: the single-row limit is a "ROWNUM &lt;= 1" predicate. With grouping or
        /// ordering it is applied to the grouped and ordered query wrapped as a subquery; otherwise
        /// it is joined to existing filters with "and", or it becomes the whole Where clause when
        /// there are no filters.
        /// </summary>
        protected override string ConcatSql(string table, string cols, string filters, string groups, string orders, bool topOne)
        {
            if (topOne && (!string.IsNullOrWhiteSpace(groups) || !string.IsNullOrWhiteSpace(orders)))
            {
                return "Select * From (" + ConcatSql(table, cols, filters, groups, orders, false) + ") Where ROWNUM <= 1";
            }

            if (!string.IsNullOrEmpty(filters))
            {
                filters = " Where " + filters;
                if (topOne)
                {
                    filters = filters + " and ROWNUM <= 1 ";
                }
            }
            else if (topOne)
            {
                filters = " Where ROWNUM <= 1";
            }

            return "Select " + cols + " From " + table + " " + filters + " " + groups + " " + orders;
        }
    }
}
