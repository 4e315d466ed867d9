/*
 * Assembles MySQL select text from pre-built parts. "Where" is prefixed only to non-empty filters,
 * groups and orders go in as given, and a single-row request appends " limit 1", giving for
 * example "Select a From T  Where x=1   limit 1".
 */
namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    class MysqlSqlBuilder : SqlBuilder
    {
        public MysqlSqlBuilder(ReportSqlConfigViewModel vm) : base(vm)
        {
        }

        protected override string ConcatSql(string table, string cols, string filters, string groups, string orders, bool topOne)
        {
            if (!string.IsNullOrEmpty(filters))
            {
                filters = " Where " + filters;
            }

            var sql = "Select " + cols + " From " + table + " " + filters + " " + groups + " " + orders;

            if (topOne)
            {
                sql += " limit 1";
            }

            return sql;
        }
    }
}
