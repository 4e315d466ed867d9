/*
 * Loads one sheet's report data for a query time range and stores it in SheetModel.DtStorage. When
 * a report item is present, it first reduces the rows to fixed time buckets using an average,
 * minimum, maximum or single sample. A continuation then runs on the UI thread: it writes a
 * "Result:" label and opens a modal chart window. If the chart is accepted, the chart image
 * becomes an image cell in the sheet's graphic model. The task returned by QueryDataTask is
 * created but not started, so the caller has to start it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.XlsIo.Export;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.RENNOTIX.BB.Views;
using LantaDex.RENNOTIX.BB.XlsIo;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.Views;
using NPOI.SS.UserModel;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.RENNOTIX.BB.Query
{
    class ReportWizardDataQuery : DataQueryBase
    {
        /// <summary>
        /// Used to run the chart step on the UI thread after the query finishes on a worker thread.
        /// </summary>
        private Dispatcher _dispatcher;
        public ReportWizardDataQuery(IReportDataService reportDataService, SheetModel sheetModel, Dispatcher dispatcher)
            : base(reportDataService, sheetModel)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// The continuation is attached before the task is returned and runs however the task ends.
        /// </summary>
        public override Task QueryDataTask()
        {
            var taskQueryData = new Task(() =>
             {
                 if (QueryTime == null)
                 {
                     CoreLogger.Warn("QueryTime is null");
                     return;
                 }

                 // Stays empty when the service returns null, so DtStorage is still set and named.
                 DataTable dtFetchType = new DataTable();

                 DataTable dt = ReportDataService.GetTable(SheetModel.ModelObject,
                     QueryTime.StartTime, QueryTime.EndTime, QueryTime.InternelTime, QueryTime.RuleName, OrderIndex);

                 if (dt != null)
                 {
                     dtFetchType = dt;
                     if (QueryTime.ReportItem != null)
                     {
                         dtFetchType = FilterByFetchType(dt, QueryTime.ReportItem as ReportItem);
                     }
                 }

                 //the sheet model caption as the datatable name.
                 dtFetchType.TableName = SheetModel.SheetName;
                 // Assigned on the worker thread, before the continuation reads it for the chart.
                 SheetModel.DtStorage = dtFetchType;
             });

            taskQueryData.ContinueWith(tempTask =>
            {
                // Invoke blocks the continuation until AddChartBitmap returns, including while the
                // modal chart window is open.
                _dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    AddChartBitmap();
                }));
            });

            return taskQueryData;
        }

        /// <summary>
        /// Copies the column schema, sorts rows by TriggerTime, then emits TimeCount rows, one per
        /// span starting at StartTime. Each output row holds the bucket start followed by one value
        /// per non-time column. Times are read from column 0 and values from columns 1 and up. For
        /// example, a Day report with StartTime 00:00 and TimeCount 24 gives 24 hourly rows timed
        /// 00:00 through 23:00.
        /// </summary>
        public DataTable FilterByFetchType(DataTable dt, ReportItem reportItem)
        {
            DataTable dtFetchType = new DataTable();
            DataColumn[] columns = new DataColumn[dt.Columns.Count];
            dt.Columns.CopyTo(columns, 0);
            foreach (var col in columns)
            {
                dtFetchType.Columns.Add(new DataColumn(col.ColumnName) { DataType = col.DataType });
            }

            TimeSpan spanFilter = GetCurrentTimeSpan(reportItem);

            // "1=1" selects every row; only the sort order matters here.
            var rows = dt.Select("1=1", "TriggerTime asc");
            DateTime tempDateTime = new DateTime(reportItem.StartTime.Ticks);
            // Shared across all buckets, so each source row is consumed by at most one bucket;
            // rows earlier than StartTime fall into the first bucket.
            int index = 0;
            for (int i = 0; i < reportItem.TimeCount; i++)
            {
                // tempDateTime becomes the bucket end; the output row subtracts the span back to
                // get the bucket start.
                tempDateTime = tempDateTime.Add(spanFilter);
                int count = 0;
                double[] values = new double[dt.Columns.Count - 1];
                switch (reportItem.ValueType)
                {
                    case ValueTypeEnum.Average:
                        double[] temp = new double[dt.Columns.Count - 1];
                        for (int j = 0; j < temp.Length; j++)
                        {
                            temp[j] = 0;
                        }
                        for (; index < rows.Length; index++)
                        {
                            // A row exactly at the bucket end belongs to this bucket; the first
                            // later row stops the scan and waits for the next bucket.
                            if (DateTime.Parse(rows[index][0].ToString()) > tempDateTime)
                            {
                                break;
                            }
                            for (int col = 0; col < temp.Length; col++)
                            {
                                double d;
                                // Non-numeric cells add nothing to the sum, but count++ still
                                // counts their row; for example, 2, "x" and 4 average to 6/3 =
                                // 2.0.
                                if (double.TryParse(rows[index][col + 1].ToString(), out d))
                                {
                                    temp[col] = temp[col] + d;
                                }
                            }
                            count++;
                        }
                        for (int j = 0; j < values.Length; j++)
                        {
                            // Rounded to one decimal, so 10/3 gives 3.3. An empty bucket gives 0/0
                            // = NaN, which is written as DBNull below.
                            values[j] = Math.Round(temp[j] / count, 1);
                        }
                        break;
                    case ValueTypeEnum.Min:
                        for (int j = 0; j < values.Length; j++)
                        {
                            // A column that keeps this sentinel had no numeric value and is
                            // written as DBNull.
                            values[j] = double.MaxValue;
                        }
                        for (; index < rows.Length; index++)
                        {
                            if (DateTime.Parse(rows[index][0].ToString()) > tempDateTime)
                            {
                                break;
                            }
                            for (int col = 0; col < values.Length; col++)
                            {
                                double d;
                                if (double.TryParse(rows[index][col + 1].ToString(), out d))
                                {
                                    if (d < values[col])
                                        values[col] = d;
                                }
                            }
                            count++;
                        }
                        break;
                    case ValueTypeEnum.Max:
                        for (int j = 0; j < values.Length; j++)
                        {
                            // Same sentinel rule as Min, with double.MinValue.
                            values[j] = double.MinValue;
                        }
                        for (; index < rows.Length; index++)
                        {
                            if (DateTime.Parse(rows[index][0].ToString()) > tempDateTime)
                            {
                                break;
                            }
                            for (int col = 0; col < values.Length; col++)
                            {
                                double d;
                                if (double.TryParse(rows[index][col + 1].ToString(), out d))
                                {
                                    if (d > values[col])
                                    {
                                        values[col] = d;
                                    }
                                }
                            }
                            count++;
                        }
                        break;
                    case ValueTypeEnum.Basic:
                        // Takes the next unconsumed row as the single sample only if its time is
                        // after end minus 2*span and before the end. With 1-hour buckets from
                        // 01:00 to 02:00, rows at 00:30 or 01:59 are taken, while rows at 00:00 or
                        // 02:00 are not. A rejected row is not consumed.
                        if (index != rows.Length)
                        {
                            var time = DateTime.Parse(rows[index][0].ToString());
                            if (time > tempDateTime || Math.Abs((time - tempDateTime + spanFilter).Ticks) >= spanFilter.Ticks)
                            {
                                count = 0;
                                break;
                            }

                            for (int j = 0; j < values.Length; j++)
                            {
                                // A non-numeric cell here gives NaN, which is written as DBNull
                                // below.
                                double d;
                                values[j] = double.TryParse(rows[index][j + 1].ToString(), out d) ? d : double.NaN;
                            }
                            count = 1;
                            // Starts at the sampled row and skips every row before the bucket end,
                            // so only one sample per bucket is used; a row at exactly the end is
                            // left for the next bucket.
                            for (; index < rows.Length; index++)
                            {
                                time = DateTime.Parse(rows[index][0].ToString());
                                if (time >= tempDateTime)
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }

                List<object> oCells = new List<object>();
                oCells.Add(tempDateTime - spanFilter);
                for (int col = 0; col < values.Length; col++)
                {
                    // DBNull marks an empty bucket, a NaN value, or a Min/Max sentinel that was
                    // never replaced.
                    if (count == 0 || double.IsNaN(values[col])
                        || (reportItem.ValueType == ValueTypeEnum.Min && values[col] == double.MaxValue)
                        || (reportItem.ValueType == ValueTypeEnum.Max && values[col] == double.MinValue))
                    {
                        oCells.Add(DBNull.Value);
                    }
                    else
                    {
                        oCells.Add(values[col]);
                    }
                }
                dtFetchType.Rows.Add(oCells.ToArray());
            }
            return dtFetchType;
        }

        /// <summary>
        /// Runs on the UI thread. The defaults 1,1 are replaced by the guide model's result
        /// position when ReportWizardModel is a BasicGuideModel. These positions are 1-based and
        /// are shifted to NPOI's 0-based GetRow and GetCell.
        /// </summary>
        private void AddChartBitmap(int oRow = 1, int oCol = 1)
        {
            if (QueryTime.ReportItem == null)
            {
                return;
            }

            var guideModel = SheetModel.ModelObject.ReportWizardModel as BasicGuideModel;
            if (guideModel != null)
            {
                oRow = guideModel.ResultRowIndex;
                oCol = guideModel.ResultColumnIndex;
            }

            //add TextCell
            var resultRow = SheetModel.Sheet.GetRow(oRow - 1);
            var resultCell = resultRow.GetCell(oCol - 1);
            resultCell.SetCellValue("Result:");
          
            var reportItem = (ReportItem)QueryTime.ReportItem;
            ChartWindow win = new ChartWindow(SheetModel.DtStorage, reportItem);
            // Blocks until the chart window closes. Its ChartImage is used only when the chart was
            // built, which the window reports with a true dialog result.
            var dialogResult = win.ShowDialog();
            if (dialogResult != true)
            {
                return;
            }

            int timeCount = reportItem.TimeCount;
            if (reportItem.ReportType == ReportTypeEnum.Month)
            {
                // Months always reserve 31 rows, so the image sits below the longest month
                // whatever the actual day count.
                timeCount = 31;
            }
            //add ImageCell
            int row = timeCount + reportItem.RowIndex + 4;
            int column = reportItem.ColumnIndex;
            var model = SheetModel.Model;
            var info = new GraphicCellSpanInfo(row, column, reportItem.Size.Width, reportItem.Size.Height);

            // An entry that Contains treats as equal is removed first, so a rerun replaces the
            // image cell instead of adding a second one.
            if (model.GraphicModel.GraphicCells.Contains(info))
            {
                model.GraphicModel.GraphicCells.Remove(info);
            }

            model.GraphicModel.GraphicCells.Add(info);

            // CellSpanIndex selects the style entry in GraphicModel that receives the image.
            int index = info.CellSpanIndex;
            var graphicStyleInfo = model.GraphicModel[index];
            graphicStyleInfo.CellType = "ImageCell";
            graphicStyleInfo.CellName = info.Name;
            System.Windows.Media.Imaging.BitmapImage img = new System.Windows.Media.Imaging.BitmapImage();
            img.BeginInit();
            // The MemoryStream stays as StreamSource, so the chart bytes can be read back from the
            // image later.
            img.StreamSource = new System.IO.MemoryStream(win.ChartImage);
            img.EndInit();
            graphicStyleInfo.CellValue = img;
            graphicStyleInfo.Enabled = false;
            graphicStyleInfo.BorderThickness = new System.Windows.Thickness(0);
        }

        /// <summary>
        /// With a Year item and TimeCount 12, the 30-day span gives 12 buckets covering 360 days
        /// from StartTime.
        /// </summary>
        private TimeSpan GetCurrentTimeSpan(ReportItem item)
        {
            // Months are approximated as 30 days. Day still uses 1-hour buckets and Month
            // 1-day buckets. Any other type returns TimeSpan.MaxValue, which
            // makes the first DateTime.Add in FilterByFetchType throw.
            TimeSpan spanFilter = TimeSpan.MaxValue;
            switch (item.ReportType)
            {
                case ReportTypeEnum.Class:
                case ReportTypeEnum.Day:
                    spanFilter = new TimeSpan(1, 0, 0);
                    break;
                case ReportTypeEnum.Week:
                case ReportTypeEnum.Month:
                    spanFilter = new TimeSpan(1 * 24, 0, 0);
                    break;
                case ReportTypeEnum.Year:
                case ReportTypeEnum.Quarter:
                case ReportTypeEnum.HalfYear:
                    spanFilter = new TimeSpan(30 * 24, 0, 0);
                    break;
                default:
                    break;
            }
            return spanFilter;
        }
    }
}
