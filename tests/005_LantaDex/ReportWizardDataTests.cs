using System;
using System.Data;
using LantaDex.RENNOTIX.BB.Query;
using LantaDex.ReportComponent.Views;
using Xunit;

namespace LantaDex.Tests.ReportRuntime
{
    /// <summary>
    /// A report wizard sheet's history reduced to one row per time bucket.
    /// </summary>
    public class ReportWizardDataTests
    {
        private static readonly DateTime Start = new DateTime(2024, 3, 1, 8, 0, 0);

        private static DataTable History()
        {
            var table = new DataTable();
            table.Columns.Add("TriggerTime", typeof(DateTime));
            table.Columns.Add("Level", typeof(double));
            // Given out of order; the buckets read them by time.
            table.Rows.Add(Start.AddMinutes(90), 30.0);
            table.Rows.Add(Start.AddMinutes(10), 10.0);
            table.Rows.Add(Start.AddMinutes(40), 20.0);
            return table;
        }

        [Theory]
        [InlineData(ValueTypeEnum.Average, 15.0, 30.0)]
        [InlineData(ValueTypeEnum.Max, 20.0, 30.0)]
        [InlineData(ValueTypeEnum.Min, 10.0, 30.0)]
        public void HourlyBuckets_AggregateTheirRows_AndAnEmptyBucketIsNull(ValueTypeEnum valueType, double first, double second)
        {
            var item = new ReportItem { ReportType = ReportTypeEnum.Day, ValueType = valueType, StartTime = Start, TimeCount = 3 };

            var buckets = new ReportWizardDataQuery(null, null, null).FilterByFetchType(History(), item);

            Assert.Equal(3, buckets.Rows.Count);
            Assert.Equal(new object[] { Start, first }, buckets.Rows[0].ItemArray);
            Assert.Equal(new object[] { Start.AddHours(1), second }, buckets.Rows[1].ItemArray);
            Assert.Equal(DBNull.Value, buckets.Rows[2][1]);
        }

        [Theory]
        [InlineData(ValueTypeEnum.Basic)]
        [InlineData(ValueTypeEnum.Min)]
        [InlineData(ValueTypeEnum.Max)]
        public void AMissingSample_GivesAnEmptyCell_AndTheOtherBucketsKeepTheirValues(ValueTypeEnum valueType)
        {
            var table = new DataTable();
            table.Columns.Add("TriggerTime", typeof(DateTime));
            table.Columns.Add("Level", typeof(double));
            table.Rows.Add(Start.AddMinutes(10), DBNull.Value);
            table.Rows.Add(Start.AddMinutes(70), 30.0);
            var item = new ReportItem { ReportType = ReportTypeEnum.Day, ValueType = valueType, StartTime = Start, TimeCount = 2 };

            var buckets = new ReportWizardDataQuery(null, null, null).FilterByFetchType(table, item);

            Assert.Equal(DBNull.Value, buckets.Rows[0][1]);
            Assert.Equal(30.0, buckets.Rows[1][1]);
        }
    }
}
