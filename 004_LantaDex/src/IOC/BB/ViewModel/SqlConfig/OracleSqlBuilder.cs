namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    class OracleSqlBuilder : SqlBuilder
    {
        public OracleSqlBuilder(ReportSqlConfigViewModel vm) : base(vm)
        {
        }

        /// <summary>
        /// Oracle form: the single-row limit is a "ROWNUM &lt;= 1" predicate. It is joined to
        /// existing filters with "and", or it becomes the whole Where clause when there are no
        /// filters.
        /// </summary>
        protected override string ConcatSql(string table, string cols, string filters, string groups, string orders, bool topOne)
        {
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
