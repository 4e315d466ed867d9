/*
 * Assembles SQL Server select text, where a single-row request puts "top 1" in front of the column
 * list: "Select  top 1 a From T  Where x=1  ". Groups and orders are appended as given.
 */
namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    class SqlServerSqlBuilder : SqlBuilder
    {
        public SqlServerSqlBuilder(ReportSqlConfigViewModel vm) : base(vm)
        {
        }

        protected override string ConcatSql(string table, string cols, string filters, string groups, string orders, bool topOne)
        {
            if (topOne)
            {
                cols = " top 1 " + cols;
            }
            if (!string.IsNullOrEmpty(filters))
            {
                filters = " Where " + filters;
            }

            return "Select " + cols + " From " + table + " " + filters + " " + groups + " " + orders;
        }
    }
}
