/*
 * Runs the report wizard on the active sheet. If the sheet is already a guide report, the user
 * must confirm a reset; declining ends the command. Accepting clears stored cells, unmerges
 * covered ranges, blanks every grid cell, resets row and column sizes and turns the report back
 * into a normal report. The wizard dialog then collects parameters, and on confirmation the
 * command writes a time column, one history formula per variable, per-row statistics to the right
 * and per-column statistics below. ChangeRowHeight and ChangeColumnWidth keep three size stores in
 * step: the model object's list, the grid's line sizes and the NPOI sheet.
 */
using System;
using System.Collections.Generic;
using LantaDex.IOC.BB.Helper;
using LantaDex.IOC.BB.Model;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Graphics;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Views;
using System.Windows;
using LantaDex.IOC.BB.Views;
using LantaDex.IOC.BB.Resources;

namespace LantaDex.IOC.BB.Commands
{
    public class ReportGuideCommand : CommandBase<DiaViewMainControl>
    {
        public ReportGuideCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);
            // Type is tested as a flag, so the reset prompt appears whenever the GuideReport bit
            // is set, even alongside other bits.
            if((AssociatedControl.ActiveModel.ModelObject.Type&ReportType.GuideReport) == ReportType.GuideReport)
            {
                ResetAlarmWindow f = new ResetAlarmWindow(Resource.RestMessage)
                {
                    Owner=Application.Current.MainWindow,
                    WindowStartupLocation=WindowStartupLocation.CenterOwner
                };
                f.ShowDialog();
                // Returning here also skips the wizard dialog, so nothing on the sheet changes.
                if (f.WindowResult == false)
                {
                    // 执行报表向导，且该模板已生成报表，提示重新生成报表
                    return;
                }
                AssociatedControl.ActiveModel.ModelObject.Cells.Clear();
                DiaViewSpreadsheet grid = AssociatedControl.ActiveGrid;
                // The ranges are copied into a list first, so CoveredCells is not being enumerated
                // while MergeCellsForRange runs on each range.
                List<GridRangeInfo> list = new List<GridRangeInfo>();
                foreach (CoveredCellInfo coverInfo in AssociatedControl.ActiveModel.Model.CoveredCells)
                {
                    GridRangeInfo g = new GridRangeInfo(coverInfo.Top, coverInfo.Left, coverInfo.Bottom, coverInfo.Right);
                    list.Add(g);
                }

                foreach (GridRangeInfo g in list)
                {
                    grid.MergeCellsForRange(g, false);
                }

                // Both loops start at 0, so header row 0 and column 0 are blanked too, and each
                // cell's font size goes back to 10.
                for (int i = 0; i < AssociatedControl.ActiveGrid.RowCount; i++)
                {
                    for (int j = 0; j < AssociatedControl.ActiveGrid.ColumnCount; j++)
                    {
                        AssociatedControl.ActiveGrid.Model[i, j].CellValue = "";
                        AssociatedControl.ActiveGrid.Model[i, j].Font.FontSize = 10;

                        AssociatedControl.ActiveGrid.InvalidateCell(GridRangeInfo.Cell(i, j));
                    }
                }
                // Sizes are reset from index 1 because the helpers map grid index i to sheet row
                // or column i - 1. Rows become 20 pixels high and columns 65 pixels wide.
                ChangeRowHeight(AssociatedControl.ActiveModel, 1, AssociatedControl.ActiveGrid.RowCount - 1, 20);
                ChangeColumnWidth(AssociatedControl.ActiveModel, 1, AssociatedControl.ActiveGrid.ColumnCount - 1, 65);
                AssociatedControl.InvalidateVisual(true);
                // Because the GuideReport bit is cleared here, the next run does not prompt for a
                // reset unless the type is set again elsewhere.
                AssociatedControl.ActiveModel.ModelObject.Type = ReportType.NormalReport;
                AssociatedControl.ActiveModel.ModelObject.ReportWizardModel = null;
                AssociatedControl.IsChange = true;
            }

            // 表格向导模型赋值
            ReportGuidWindow window = new ReportGuidWindow(AssociatedControl);
            window.Owner = Application.Current.MainWindow;
            // Cells are written only when the dialog returns true; cancelling leaves the sheet as
            // it is, even after the reset above.
            if (window.ShowDialog() == true)
            {
                BasicGuideModel basicGuideModel = new BasicGuideModel();
                // The formula row and header row sit at RowIndex - 2 and RowIndex - 1, so RowIndex
                // 3 puts them in rows 1 and 2. With a smaller RowIndex they are skipped, and the
                // ResultRowIndex, ResultColumnIndex and Config of basicGuideModel keep their
                // defaults.
                if (window.ReportParam.RowIndex >= 3)
                {
                    basicGuideModel.ResultRowIndex = window.ReportParam.RowIndex - 2;
                    basicGuideModel.ResultColumnIndex = window.ReportParam.ColumnIndex;
                    basicGuideModel.Config = window.ReportParam.Formula;
                    AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex - 2, window.ReportParam.ColumnIndex, window.ReportParam.Formula);
                    AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex - 1, window.ReportParam.ColumnIndex, "Time");
                    for (int i = 0; i < window.ReportParam.VariablePaths.Count; i++)
                    {
                        // The header shows the path after its first dot, so "Group.Temp" gives
                        // "Temp". A path with no dot gives IndexOf -1, and Substring(0) keeps the
                        // whole path.
                        int splitIndex = window.ReportParam.VariablePaths[i].IndexOf('.');
                        AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex - 1, window.ReportParam.ColumnIndex + 1 + i, window.ReportParam.VariablePaths[i].Substring(splitIndex + 1));
                    }
                    for (int i = 0; i < window.ReportParam.RowStatistic.Count; i++)
                    {
                        AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex - 1, window.ReportParam.ColumnIndex + 1 + window.ReportParam.VariablePaths.Count + i, window.ReportParam.RowStatistic[i]);
                    }
                }

                // The first time cell reads TriggerTime through a #GetHisData formula on the first
                // variable. With no variables, it holds StartTime as text instead.
                string timeFormula = null;
                if (window.ReportParam.VariablePaths.Count > 0)
                {
                    timeFormula = @"#GetHisData(""" + window.ReportParam.VariablePaths[0] + ",Year,Month,Day,Hour,Minute,Second,TriggerTime" + @""")";
                }
                else
                {
                    timeFormula = window.ReportParam.StartTime.ToString();
                }
                AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex, window.ReportParam.ColumnIndex, timeFormula);
                // The loop starts at 1 because row RowIndex already holds timeFormula. With unit
                // Hour and TimeCount 3, rows RowIndex + 1 and RowIndex + 2 get StartTime plus 1
                // and 2 hours. Any other unit leaves dt as the current time.
                for (int i = 1; i < window.ReportParam.TimeCount; i++)
                {
                    DateTime dt = DateTime.Now;
                    switch (window.ReportParam.TimeUnit)
                    {
                        case TimeUnitEnum.Second:
                            dt = window.ReportParam.StartTime.AddSeconds(i);
                            break;
                        case TimeUnitEnum.Minute:
                            dt = window.ReportParam.StartTime.AddMinutes(i);
                            break;
                        case TimeUnitEnum.Hour:
                            dt = window.ReportParam.StartTime.AddHours(i);
                            break;
                        case TimeUnitEnum.Day:
                            dt = window.ReportParam.StartTime.AddDays(i);
                            break;
                        case TimeUnitEnum.Month:
                            dt = window.ReportParam.StartTime.AddMonths(i);
                            break;
                        default:
                            break;
                    }
                    AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex + i, window.ReportParam.ColumnIndex, string.Format("{0:yyyy/MM/dd HH:mm:ss}", dt));
                }

                // Only the first data row, RowIndex, gets the per-variable history formulas, one
                // column per variable right after the time column.
                for (int i = 0; i < window.ReportParam.VariablePaths.Count; i++)
                {
                    string formula = "#GetHisData(\"" + window.ReportParam.VariablePaths[i] + @",Year,Month,Day,Hour,Minute,Second,Value" + "\")";
                    AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex, window.ReportParam.ColumnIndex + 1 + i, formula);
                }

                // Month reports always get 31 statistics rows, whatever TimeCount is. The column
                // statistics rows are placed below that count.
                int timeStatsticCount = window.ReportParam.TimeCount;
                if (window.ReportParam.ReportType == ReportTypeEnum.Month)
                {
                    timeStatsticCount = 31;
                }
                for (int k = 0; k < window.ReportParam.RowStatistic.Count; k++)
                {
                    for (int i = 0; i < timeStatsticCount; i++)
                    {
                        int row = window.ReportParam.RowIndex + i;
                        // 'A' + ColumnIndex names the sheet column of the first variable, since
                        // grid column c is sheet column c - 1, and the grid row equals the row
                        // number. ColumnIndex 1 with 3 variables at row 5 gives "=MAX(B5:D5)" for
                        // "Max".
                        string beginIndex = GridRangeInfo.GetAlphaLabel(1 + window.ReportParam.ColumnIndex);
                        string endIndex = GridRangeInfo.GetAlphaLabel(1 + window.ReportParam.ColumnIndex + window.ReportParam.VariablePaths.Count - 1);
                        string formula = "=" + window.ReportParam.RowStatistic[k].ToString().ToUpper() + @"(" + beginIndex.ToString() + row.ToString() + ":" + endIndex.ToString() + row.ToString() + @")";
                        // Row statistics columns follow the variable columns, one per entry in
                        // RowStatistic, in order.
                        AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex + i, window.ReportParam.ColumnIndex + window.ReportParam.VariablePaths.Count + 1 + k, formula);
                    }
                }

                // Column statistics cover sheet rows RowIndex through RowIndex + TimeCount - 1,
                // which uses the same row-number convention as the row formulas. With RowIndex 5
                // and TimeCount 24 the range is rows 5 to 28.
                int cindex1 = window.ReportParam.RowIndex;
                int cindex2 = window.ReportParam.RowIndex + window.ReportParam.TimeCount - 1;
                for (int i = 0; i < window.ReportParam.ColumnStatistic.Count; i++)
                {
                    string beginIndex;
                    string endIndex;
                    // The statistic's name goes into the time column as the label for its row.
                    AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex + timeStatsticCount + i, window.ReportParam.ColumnIndex, window.ReportParam.ColumnStatistic[i].ToString());
                    for (int j = 0; j < window.ReportParam.VariablePaths.Count; j++)
                    {
                        // Begin and end use the same column, so each formula sums up one
                        // variable's column, for example "=SUM(B5:B28)" for the first variable.
                        beginIndex = GridRangeInfo.GetAlphaLabel(1 + window.ReportParam.ColumnIndex + j);
                        endIndex = GridRangeInfo.GetAlphaLabel(1 + window.ReportParam.ColumnIndex + j);
                        string formula = "=" + window.ReportParam.ColumnStatistic[i].ToString().ToUpper() + @"(" + beginIndex.ToString() + cindex1.ToString() + ":" + endIndex.ToString() + cindex2.ToString() + @")";
                        AssociatedControl.ActiveGrid.CellAndControlValue(window.ReportParam.RowIndex + timeStatsticCount + i, window.ReportParam.ColumnIndex + 1 + j, formula);

                    }
                }

                // The model is stored even when RowIndex < 3, in which case its result fields are
                // left at their defaults.
                AssociatedControl.ActiveModel.ModelObject.ReportWizardModel = basicGuideModel;

                AssociatedControl.IsChange = true;
            }
        }

        /// <summary>
        /// For each index from Top to Bottom inclusive, this replaces any stored RowHeightInfo with
        /// one holding Value, sets the grid's line size, and sets NPOI row i - 1 to Value converted
        /// from pixels to points. When Top &gt; Bottom, nothing changes.
        /// </summary>
        private void ChangeRowHeight(SheetModel sheetModel, int Top, int Bottom, double Value)
        {
            for (int i = Top; i <= Bottom; ++i)
            {
                // Find returns only the first match, so only one existing entry per row is removed
                // before the new one is added.
                RowHeightInfo rowSize = sheetModel.ModelObject.RowHeight.Find((w) => w.RowIndex == i);
                if (rowSize != null)
                {
                    sheetModel.ModelObject.RowHeight.Remove(rowSize);
                }

                sheetModel.ModelObject.RowHeight.Add(new RowHeightInfo
                {
                    RowIndex = i,
                    Height = Value
                });

                ((IEditableLineSizeHost)sheetModel.Model.RowHeights)[i] = Value;

                var u = new PdfUnitConvertor();
                sheetModel.Sheet.GetRow(i - 1).HeightInPoints = u.ConvertFromPixels((float)Value, PdfGraphicsUnit.Point);
            }

        }

        /// <summary>
        /// For each index from Left to Right inclusive, this replaces any stored ColumnWidthInfo
        /// with one holding Value and sets the grid's line size. It also sets NPOI column i - 1 to
        /// Value converted from pixels to Excel width units, truncated to an int.
        /// </summary>
        private void ChangeColumnWidth(SheetModel sheetModel, int Left, int Right, double Value)
        {
            for (int i = Left; i <= Right; ++i)
            {
                // Find returns only the first match, so only one existing entry per column is
                // removed before the new one is added.
                ColumnWidthInfo columnSize = sheetModel.ModelObject.ColumnWidth.Find((w) => w.ColumnIndex == i);
                if (columnSize != null)
                {
                    sheetModel.ModelObject.ColumnWidth.Remove(columnSize);
                }

                sheetModel.ModelObject.ColumnWidth.Add(new ColumnWidthInfo
                {
                    ColumnIndex = i,
                    Width = Value
                });
                ((IEditableLineSizeHost)sheetModel.Model.ColumnWidths)[i] = Value;
                var width = MSExcelUtil.pixel2WidthUnits(Value);
                sheetModel.Sheet.SetColumnWidth(i - 1, (int)width);
            }
        }
    }
}
