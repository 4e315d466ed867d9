using System.Collections.Generic;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.RENNOTIX.BB.Model;
using Xunit;

namespace LantaDex.Tests.ReportRuntime
{
    /// <summary>
    /// The runtime's SQL configurations of a report: taken from the designer's list, merged with
    /// the local edits.
    /// </summary>
    public class SqlConfigDataTests
    {
        private static ReportSqlConfig Config(string sql, params ReportSqlReference[] refs)
        {
            var config = new ReportSqlConfig { Name = sql, Sql = sql };
            config.ReportRefs.AddRange(refs);
            return config;
        }

        private static ReportSqlReference Ref(string reportId, string sheetId, int row, int column)
        {
            return new ReportSqlReference { ReportId = reportId, SheetId = sheetId, RowIndex = row, ColumnIndex = column };
        }

        [Fact]
        public void FindSqlConfigs_TakesTheReportsConfigsAsCopiesPlacedByTheirReference()
        {
            var mine = Config("select 1", Ref("other", "s9", 1, 1), Ref("report", "s1", 3, 2));
            var designer = new List<ReportSqlConfig> { Config("select 0", Ref("other", "s9", 1, 1)), mine };

            var found = HmiClientReportSqlConfigData.FindSqlConfigs("report", designer).HmiClientSqlConfigs;

            var config = Assert.Single(found);
            Assert.Equal(new object[] { "s1", 3, 2, "select 1", mine.Id }, new object[] { config.SheetId, config.RowIndex, config.ColumnIndex, config.SqlConfig.Sql, config.SqlConfig.Id });
            Assert.True(config.IsSelected);
            Assert.False(config.IsChanged);
            // The copy carries no references; the designer's config keeps both.
            Assert.Empty(config.SqlConfig.ReportRefs);
            Assert.Equal(2, mine.ReportRefs.Count);
        }

        [Fact]
        public void UpdateRunTimeConfig_KeepsALocalEditOnItsSheetAndRefreshesTheRest()
        {
            var edited = Config("select a", Ref("report", "s1", 1, 1));
            var unedited = Config("select b", Ref("report", "s1", 5, 1));
            var moved = Config("select c", Ref("report", "s2", 1, 1));
            var local = HmiClientReportSqlConfigData.FindSqlConfigs("report", new List<ReportSqlConfig> { edited, unedited, moved }).HmiClientSqlConfigs;
            local[0].SqlConfig.Sql = "select a where x = 1";
            local[0].IsChanged = true;
            local[2].IsChanged = true;
            local[2].SheetId = "s1";
            // Meanwhile the designer changed the unedited query and dropped none.
            unedited.Sql = "select b2";

            var merged = HmiClientReportSqlConfigData.UpdateRunTimeConfig("report", new List<ReportSqlConfig> { edited, unedited, moved }, local).HmiClientSqlConfigs;

            // The edit on its sheet survives, the unedited one follows the designer, and an edit
            // whose sheet no longer matches the designer's placement is rebuilt from the designer.
            Assert.Equal(new[] { "select a where x = 1", "select b2", "select c" }, merged.ConvertAll(c => c.SqlConfig.Sql));
            Assert.Same(local[0], merged[0]);
        }

        [Fact]
        public void UpdateRunTimeConfig_DropsLocalConfigsTheDesignerNoLongerHas()
        {
            var kept = Config("select a", Ref("report", "s1", 1, 1));
            var gone = Config("select b", Ref("report", "s1", 2, 1));
            var local = HmiClientReportSqlConfigData.FindSqlConfigs("report", new List<ReportSqlConfig> { kept, gone }).HmiClientSqlConfigs;
            local[1].IsChanged = true;

            var merged = HmiClientReportSqlConfigData.UpdateRunTimeConfig("report", new List<ReportSqlConfig> { kept }, local).HmiClientSqlConfigs;

            Assert.Equal(kept.Id, Assert.Single(merged).SqlConfig.Id);
        }
    }
}
