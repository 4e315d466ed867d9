using System.Collections.Generic;
using LantaDex.HMI.Core.Core;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.ViewModel.SqlConfig;
using Xunit;

namespace LantaDex.Tests.ReportComponent
{
    /// <summary>
    /// The Select text of a configured report query in the three database dialects.
    /// </summary>
    public class SqlBuilderTests
    {
        private class Schema : IDbSchemaProvider
        {
            public List<TableItem> GetTables() { return new List<TableItem>(); }

            public List<TableColumnItem> GetTableColumns(string dataAccess)
            {
                return new List<TableColumnItem>
                {
                    new TableColumnItem { ColumnName = "Tag", DataType = "varchar" },
                    new TableColumnItem { ColumnName = "Val", DataType = "float" }
                };
            }

            public List<string> GetSqlFunctions() { return new List<string> { "MAX" }; }

            public List<string> GetSqlOperators() { return new List<string> { "=", ">" }; }
        }

        private class Repository : ISqlConfigRepository
        {
            public ReportSqlConfigData Reload() { return new ReportSqlConfigData(); }
            public ReportSqlConfigData Load() { return new ReportSqlConfigData(); }
            public void Save(ReportSqlConfigData data) { }
            public ReportSqlConfig Find(string id) { return null; }
            public ReportSqlConfig FindByName(string name) { return null; }
        }

        /// <summary>Query: MAX(Val) As "Top" from T where Tag = 'O'Neil' ordered by Tag.</summary>
        private static ReportSqlConfigViewModel Query()
        {
            var vm = new ReportSqlConfigViewModel(new Schema(), new Repository());
            vm.SelectedTable = new TableItem { TableName = "T", TableDescription = "Db1" };
            var column = new SqlConfigColumnViewModel(vm) { Alias = "Top", SqlFunction = "MAX" };
            column.SelectedColumn = vm.AllColumns[1];
            vm.Columns.Add(column);
            var filter = new SqlConfigFilterViewModel(vm) { SqlOperator = "=", Value = "O'Neil" };
            filter.SelectedColumn = vm.AllColumns[0];
            vm.Filters.Add(filter);
            return vm;
        }

        private static string Flat(string sql)
        {
            return System.Text.RegularExpressions.Regex.Replace(sql, @"\s+", " ").Trim();
        }

        [Fact]
        public void EachDialectLimitsTheTestQueryToOneRowInItsOwnWay()
        {
            var vm = Query();

            Assert.Equal("Select MAX(Val) As \"Top\" From T Where Tag = 'O''Neil' limit 1",
                Flat(new MysqlSqlBuilder(vm).Build(true, true)));
            Assert.Equal("Select MAX(Val) As \"Top\" From T Where Tag = 'O''Neil' and ROWNUM <= 1",
                Flat(new OracleSqlBuilder(vm).Build(true, true)));
            Assert.Equal("Select top 1 MAX(Val) As \"Top\" From T Where Tag = 'O''Neil'",
                Flat(new SqlServerSqlBuilder(vm).Build(true, true)));
        }

        [Fact]
        public void AFilterWithoutAColumnIsLeftOutOfTheQuery()
        {
            var vm = Query();
            // A saved filter whose column the table no longer has loads without one.
            var stale = new SqlConfigFilterViewModel(vm) { SqlOperator = "=", Value = "1" };
            stale.SelectedColumn = null;
            vm.Filters.Insert(0, stale);

            Assert.Equal("Select MAX(Val) As \"Top\" From T Where Tag = 'O''Neil'", Flat(vm.BuildSql()));
        }
    }
}
