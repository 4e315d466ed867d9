using System;
using System.Collections.Generic;
using System.IO;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.RENNOTIX.BB.Model;
using Xunit;

namespace LantaDex.Tests.ReportRuntime
{
    /// <summary>
    /// The runtime's SQL edits of a report, kept as JSON beside its template (keyed by report id).
    /// </summary>
    public class SqlConfigRepositoryTests : IDisposable
    {
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "p005-sql-" + Guid.NewGuid().ToString("N"));

        public SqlConfigRepositoryTests()
        {
            Directory.CreateDirectory(_directory);
        }

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        private static HmiClientReportSqlConfigData Configs(string reportId, params string[] sqls)
        {
            var designer = new List<ReportSqlConfig>();
            foreach (var sql in sqls)
            {
                var config = new ReportSqlConfig { Name = sql, Sql = sql };
                config.ReportRefs.Add(new ReportSqlReference { ReportId = reportId, SheetId = "s1", RowIndex = 2, ColumnIndex = 1 });
                designer.Add(config);
            }
            return HmiClientReportSqlConfigData.FindSqlConfigs(reportId, designer);
        }

        [Fact]
        public void AnEditedQuery_IsSavedMarkedChangedAndReadBackByTheNextRun()
        {
            var data = Configs("daily", "select * from t");
            var repository = new HmiClientSqlConfigJsonReporitory("daily", _directory);
            Assert.Null(repository.RunTimeLoad());
            repository.Update(data);

            var config = repository.Find(data.HmiClientSqlConfigs[0].SqlConfig.Id);
            config.Sql = "select * from t where a > 1";
            repository.Save(null);

            var read = new HmiClientSqlConfigJsonReporitory("daily", _directory).RunTimeLoad();
            var saved = Assert.Single(read.HmiClientSqlConfigs);
            Assert.Equal("select * from t where a > 1", saved.SqlConfig.Sql);
            Assert.True(saved.IsChanged);
            Assert.Equal(new object[] { "s1", 2, 1 }, new object[] { saved.SheetId, saved.RowIndex, saved.ColumnIndex });
            Assert.True(File.Exists(Path.Combine(_directory, "_sqlConfigTemp.config")));
        }

        [Fact]
        public void SaveWithoutAChange_WritesNothing()
        {
            var data = Configs("daily", "select 1");
            var repository = new HmiClientSqlConfigJsonReporitory("daily", _directory);
            repository.Update(data);
            repository.Find(data.HmiClientSqlConfigs[0].SqlConfig.Id);

            repository.Save(null);

            Assert.False(File.Exists(Path.Combine(_directory, "_sqlConfigTemp.config")));
        }

        [Fact]
        public void ReportsSharingTheFile_KeepEachOthersEntries()
        {
            var first = new HmiClientSqlConfigJsonReporitory("daily", _directory);
            first.RunTimeLoad();
            first.RunTimeSave(Configs("daily", "select 1"));
            var second = new HmiClientSqlConfigJsonReporitory("monthly", _directory);
            Assert.Null(second.RunTimeLoad());
            second.RunTimeSave(Configs("monthly", "select 2"));

            Assert.Equal("select 1", new HmiClientSqlConfigJsonReporitory("daily", _directory).RunTimeLoad().HmiClientSqlConfigs[0].SqlConfig.Sql);
            Assert.Equal("select 2", new HmiClientSqlConfigJsonReporitory("monthly", _directory).RunTimeLoad().HmiClientSqlConfigs[0].SqlConfig.Sql);
        }
    }
}
