/*
 * Runs an OEE report wizard dialog over the active sheet, then lays out or re-lays out the
 * report's header columns and #CALC formulas in the grid. ExecuteCommand tests the OeeReport bit
 * of the sheet's Type to choose between a new layout and an edit, and copies the stored wizard
 * model before the dialog opens. If the user confirms, it calls SetNewOee or EditOee and then
 * saves a fresh model built from the view model. Both layout methods place columns in the same
 * fixed order, so EditOee can compare the new choices with the copy item by item and insert or
 * remove single columns instead of rebuilding the sheet. Row heights and column widths are written
 * to the saved model lists, the grid and the workbook sheet together, and GetColumnChar turns
 * zero-based column indexes into letters for the formulas.
 */
using LantaDex.IOC.BB.Helper;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Resources;
using LantaDex.IOC.BB.ViewModel;
using LantaDex.IOC.BB.Views;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.Graphics;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace LantaDex.IOC.BB.Commands
{
    /// <summary>
    /// OEE报表向导
    /// </summary>
    public class OeeReportGuideCommand : CommandBase<DiaViewMainControl>
    {
        public OeeReportGuideCommand(DiaViewMainControl excelEditorControl):
            base(excelEditorControl)
        {

        }

        /// <summary>
        /// Created anew on each execution and read by SetNewOee and EditOee after the dialog
        /// closes, so both layout methods work from the values the user confirmed.
        /// </summary>
        private OeeReportGuideWindowViewModel _viewModel;

        /// <summary>
        /// Nothing is written unless the dialog returns true; on confirmation the grid is laid out
        /// first and the stored wizard model is replaced afterwards.
        /// </summary>
        protected override void ExecuteCommand(object parameter)
        {
            _viewModel = new OeeReportGuideWindowViewModel();
            _viewModel.control = this.AssociatedControl;

            OeeReportGuideWindow window = new OeeReportGuideWindow(_viewModel);

            // oeeReportModel stays null for a new report; it is only read in the edit branch,
            // where it has always been set.
            bool isNew = true;
            OeeReportModel oeeReportModel = null;
            // Type is tested as a bit flag: the sheet is treated as an existing OEE report to edit
            // only when the OeeReport bit is set, otherwise the wizard starts empty and a new
            // layout is written.
            if ((AssociatedControl.ActiveModel.ModelObject.Type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
            {
                isNew = false;
                var model = (OeeReportModel)AssociatedControl.ActiveModel.ModelObject.ReportWizardModel;
                // The XML deep copy is a separate object graph holding the layout as it was before
                // the dialog; EditOee compares against it to decide which columns to insert or
                // remove, so changes made through the view model after LoadModel cannot reach it.
                oeeReportModel = DeepCopy.DeepCopyByXml<OeeReportModel>(model);
                _viewModel.LoadModel(model);
            }
            // The dialog is owned by the control's window; any result other than true leaves both
            // the sheet and the stored wizard model untouched.
            window.Owner = Window.GetWindow(AssociatedControl);
            bool? result = window.ShowDialog();

            if (result == true)
            {
                if (isNew)
                {
                    SetNewOee();
                }
                else
                {
                    EditOee(oeeReportModel);
                }
                // The stored model is rebuilt from the view model after the grid is laid out, so
                // the next edit compares against exactly these flags; the plan lists keep every
                // item, checked or not, so their positions still line up by index.
                OeeReportModel model = new OeeReportModel();
                model.DeviceName = _viewModel.DeviceName;
                model.TotalPlanWorkTime = _viewModel.TotalPlanWorkTime;
                model.PlanList = GetPlanItems(_viewModel.PlanList);
                model.UnPlanList = GetPlanItems(_viewModel.UnPlanList);
                model.ProuctionCycle = _viewModel.ProuctionCycle;
                model.QuantityOfNonconformingProducts = _viewModel.QuantityOfNonconformingProducts;
                model.QuantityOfQualifiedProduct = _viewModel.QuantityOfQualifiedProduct;
                model.DisplayTimeVibrationRate = _viewModel.DisplayTimeVibrationRate;
                model.DisplayYieldRate = _viewModel.DisplayYieldRate;
                model.DisplayPerformanceVibrationRate = _viewModel.DisplayPerformanceVibrationRate;
                model.DisplayAvargeOEE = _viewModel.DisplayAvargeOEE;
                model.TimeVibrationRateName = _viewModel.TimeVibrationRateName;
                model.YieldRateName = _viewModel.YieldRateName;
                model.PerformanceVibrationRateName = _viewModel.PerformanceVibrationRateName;
                model.OeeName = _viewModel.OeeName;
                // Replacing ReportWizardModel and setting IsChange records the new wizard state on
                // the sheet and marks the control as changed.
                AssociatedControl.ActiveModel.ModelObject.ReportWizardModel = model;
                AssociatedControl.IsChange = true;
            }
        }

        /// <summary>
        /// 设置新建的OEE
        /// </summary>
        private void SetNewOee()
        {
            // Rows 1 and 2 hold the title and device, rows 3 and 4 hold headers (merged down where
            // a column has no sub-header) and row 5 holds values and #CALC formulas. Grid columns
            // are 1-based while GetColumnChar is 0-based, so GetColumnChar(2) is C, the letter of
            // grid column 3.
            DiaViewSpreadsheet activeGrid = AssociatedControl.ActiveGrid;
            // Assigning rather than OR-ing leaves Type with the OeeReport value alone, replacing
            // any other bits it had.
            AssociatedControl.ActiveModel.ModelObject.Type = (int)DiaViewSheetType.OeeReport;

            // The grid is widened to at least 23 columns before cells are written and is never
            // narrowed here.
            if (activeGrid.Model.ColumnCount < 23)
            {
                activeGrid.Model.ColumnCount = 23;
            }

            // Columns 1 and 2 span both header rows because they have no second-level header.
            GridRangeInfo rangeInfo = new GridRangeInfo(3, 1, 4, 1);
            activeGrid.MergeCellsForRange(rangeInfo);
            rangeInfo = new GridRangeInfo(3, 2, 4, 2);
            activeGrid.MergeCellsForRange(rangeInfo);

            activeGrid.CellValue(1, 1, Resource.Oee_Report_Title);

            activeGrid.CellValue(2, 1, Resource.Guide_DeviceName);
            activeGrid.Model[2, 1].HorizontalAlignment = HorizontalAlignment.Left;

            activeGrid.CellValue(2, 2, _viewModel.DeviceName);
            activeGrid.CellValue(3, 1, Resource.Oee_Time);
            activeGrid.CellValue(3, 2, Resource.Guide_Plan_TotalTime);
            // Column 1 gets the total plan work time text with every exact, case-sensitive
            // occurrence of Value replaced by TriggerTime; column 2 keeps the text unchanged.
            activeGrid.CellValue(5, 1, _viewModel.TotalPlanWorkTime.Replace("Value", "TriggerTime"));
            activeGrid.CellValue(5, 2, _viewModel.TotalPlanWorkTime);

            // Starts at 9 for the fixed columns (time, total plan time, load time, vibration time,
            // production cycle, theoretical output, qualified, nonconforming, OEE) and grows by
            // one for each checked item and each displayed rate, so at the end it equals the OEE
            // column's index.
            int totalColumnCount = 9;

            // Counts checked planned items; the k-th one, counting from 0, goes to grid column
            // 3+k, and every later column is pushed right by this count.
            int movefunctionColumn = 0;
            // The load time formula starts from column B (total plan time) and subtracts each
            // planned column; with two checked items it becomes #CALC BCOLUMN-CCOLUMN-DCOLUMN.
            StringBuilder loadTimeFunction = new StringBuilder("#CALC BCOLUMN");
            for (int i = 0; i < _viewModel.PlanList.Count; i++)
            {
                PlanItemViewModel model = _viewModel.PlanList[i];
                // Unchecked items take no column, so checked ones are packed to the left in list
                // order.
                if (model.HasPlan)
                {
                    activeGrid.CellValue(4, 3 + movefunctionColumn, model.PlanTitle);
                    activeGrid.CellValue(5, 3 + movefunctionColumn, model.PlanTime);
                    loadTimeFunction.Append("-");
                    loadTimeFunction.Append(GetColumnChar(2 + movefunctionColumn));
                    loadTimeFunction.Append("COLUMN");
                    movefunctionColumn++;
                    totalColumnCount++;
                }
            }

            // The planned-downtime group header sits over the first planned column and is merged
            // across the group only when the group spans two or more columns.
            if (movefunctionColumn > 0)
            {
                activeGrid.CellValue(3, 3, Resource.Guide_Scheduled_Down_Time);

                if (movefunctionColumn > 1)
                {
                    rangeInfo = new GridRangeInfo(3, 3, 3, 2 + movefunctionColumn);
                    activeGrid.MergeCellsForRange(rangeInfo);
                }
            }

            // Load time comes right after the planned columns at 3+m, merged down both header
            // rows, with its subtraction formula in row 5.
            rangeInfo = new GridRangeInfo(3, 3 + movefunctionColumn, 4, 3 + movefunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo);
            activeGrid.CellValue(3, 3 + movefunctionColumn, Resource.Oee_Load_Time);
            activeGrid.CellValue(5, 3 + movefunctionColumn, loadTimeFunction.ToString());

            // The vibration time formula starts from the load-time letter (GetColumnChar(2+m)
            // names grid column 3+m) and subtracts each checked unplanned column.
            StringBuilder workColumnValue = new StringBuilder("#CALC ");
            workColumnValue.Append(GetColumnChar(2 + movefunctionColumn));
            workColumnValue.Append("COLUMN");

            // Unplanned items go to grid columns 4+m+u, after load time; with m=2 and one checked
            // unplanned item that item lands in column 6 (F) and the formula becomes #CALC
            // ECOLUMN-FCOLUMN.
            int unMoveFunctionColumn = 0;
            for (int i = 0; i < _viewModel.UnPlanList.Count; i++)
            {
                PlanItemViewModel model = _viewModel.UnPlanList[i];
                if (model.HasPlan)
                {
                    workColumnValue.Append("-");
                    workColumnValue.Append(GetColumnChar(3 + movefunctionColumn + unMoveFunctionColumn));
                    workColumnValue.Append("COLUMN");
                    activeGrid.CellValue(4, 4 + movefunctionColumn + unMoveFunctionColumn, model.PlanTitle);
                    activeGrid.CellValue(5, 4 + movefunctionColumn + unMoveFunctionColumn, model.PlanTime);
                    unMoveFunctionColumn++;
                    totalColumnCount++;
                }
            }

            if (unMoveFunctionColumn > 0)
            {
                activeGrid.CellValue(3, 4 + movefunctionColumn, Resource.Guide_Downtime_Loss_Time);

                if (unMoveFunctionColumn > 1)
                {
                    rangeInfo = new GridRangeInfo(3, 4 + movefunctionColumn, 3, 3 + movefunctionColumn + unMoveFunctionColumn);
                    activeGrid.MergeCellsForRange(rangeInfo);
                }
            }


            // Vibration time follows the unplanned columns at 4+m+u and holds the formula built
            // above.
            rangeInfo = new GridRangeInfo(3, 4 + movefunctionColumn + unMoveFunctionColumn, 4, 4 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo);
            activeGrid.CellValue(3, 4 + movefunctionColumn + unMoveFunctionColumn, Resource.Oee_Vibration_Time);
            activeGrid.CellValue(5, 4 + movefunctionColumn + unMoveFunctionColumn, workColumnValue.ToString());

            // The production cycle and theoretical output columns are both merged over the two
            // header rows before theoretical output receives its header.
            rangeInfo = new GridRangeInfo(3, 5 + movefunctionColumn + unMoveFunctionColumn, 4, 5+ movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo);
            activeGrid.CellValue(3, 5 + movefunctionColumn + unMoveFunctionColumn, Resource.Guide_Production_Cycle);
            rangeInfo = new GridRangeInfo(3, 6 + movefunctionColumn + unMoveFunctionColumn, 4, 6 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo);
            activeGrid.CellValue(5, 5 + movefunctionColumn + unMoveFunctionColumn, _viewModel.ProuctionCycle);

            activeGrid.CellValue(3, 6 + movefunctionColumn + unMoveFunctionColumn, Resource.Oee_Theoretical_Total_Output);
            // Theoretical output divides the load-time column by the production-cycle column
            // (GetColumnChar(4+m+u) names grid column 5+m+u); with m=2 and u=1 this is #CALC
            // ECOLUMN/HCOLUMN.
            StringBuilder theoreticalTotalOutput = new StringBuilder("#CALC ");
            theoreticalTotalOutput.Append(GetColumnChar(2 + movefunctionColumn));
            theoreticalTotalOutput.Append("COLUMN");
            theoreticalTotalOutput.Append("/");
            theoreticalTotalOutput.Append(GetColumnChar(4 + movefunctionColumn + unMoveFunctionColumn));
            theoreticalTotalOutput.Append("COLUMN");
            activeGrid.CellValue(5, 6 + movefunctionColumn + unMoveFunctionColumn, theoreticalTotalOutput.ToString());

            // Actual output is the one group header over two sub-columns: row 3 is merged across
            // the qualified and nonconforming columns, whose own labels go in row 4.
            rangeInfo = new GridRangeInfo(3, 7 + movefunctionColumn + unMoveFunctionColumn, 3, 8 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo);
            activeGrid.CellValue(3, 7 + movefunctionColumn + unMoveFunctionColumn, Resource.Oee_Actual_Total_Output);
            activeGrid.CellValue(4, 7 + movefunctionColumn + unMoveFunctionColumn, Resource.Guide_Quantity_Of_Qualified_Product);
            activeGrid.CellValue(5, 7 + movefunctionColumn + unMoveFunctionColumn, _viewModel.QuantityOfQualifiedProduct);

            activeGrid.CellValue(4, 8 + movefunctionColumn + unMoveFunctionColumn, Resource.Guide_Quantity_Of_Nonconforming_Products);
            activeGrid.CellValue(5, 8 + movefunctionColumn + unMoveFunctionColumn, _viewModel.QuantityOfNonconformingProducts);

            // Holds the index of the last column used so far, starting at the nonconforming column
            // 8+m+u; each displayed rate then takes the next column in the fixed order time
            // vibration, performance vibration, yield.
            int currentValueRow = 8 + movefunctionColumn + unMoveFunctionColumn;
            if (_viewModel.DisplayTimeVibrationRate)
            {
                totalColumnCount++;
                currentValueRow++;
                activeGrid.CellValue(3, currentValueRow, Resource.Guide_Time_Vibration_Rate);
                rangeInfo = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
                activeGrid.MergeCellsForRange(rangeInfo);
                // Row 5 of a rate column receives the name supplied by the wizard, not a #CALC
                // formula built here.
                activeGrid.CellValue(5, currentValueRow, _viewModel.TimeVibrationRateName);
            }

            if (_viewModel.DisplayPerformanceVibrationRate)
            {
                totalColumnCount++;
                currentValueRow++;
                activeGrid.CellValue(3, currentValueRow, Resource.Guide_Performance_Vibration_Rate);
                rangeInfo = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
                activeGrid.MergeCellsForRange(rangeInfo);
                activeGrid.CellValue(5, currentValueRow, _viewModel.PerformanceVibrationRateName);
            }

            if (_viewModel.DisplayYieldRate)
            {
                totalColumnCount++;
                currentValueRow++;
                activeGrid.CellValue(3, currentValueRow, Resource.Guide_Yield_Rate);
                rangeInfo = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
                activeGrid.MergeCellsForRange(rangeInfo);
                activeGrid.CellValue(5, currentValueRow, _viewModel.YieldRateName);
            }

            // OEE always takes the column after the last placed one, so its index equals
            // totalColumnCount; with m=2, u=1 and all three rates shown it is column 15.
            currentValueRow++;
            activeGrid.CellValue(3, currentValueRow, "OEE");
            rangeInfo = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
            activeGrid.MergeCellsForRange(rangeInfo);

            // The title in row 1 is merged across every report column, and the device name in row
            // 2 from column 2 to the end; both need totalColumnCount to be final.
            rangeInfo = new GridRangeInfo(1, 1, 1, totalColumnCount);
            activeGrid.MergeCellsForRange(rangeInfo);
            rangeInfo = new GridRangeInfo(2, 2, 2, totalColumnCount);
            activeGrid.MergeCellsForRange(rangeInfo);

            activeGrid.CellValue(5, currentValueRow, _viewModel.OeeName);

            // Font sizes and the title row height are set only for new layouts; EditOee leaves
            // them as they were.
            activeGrid.ChangeFontSize(1, 1, 20);

            activeGrid.Model.RowHeights[1] = 50;
            activeGrid.ChangeFontSize(2, 1, 11);
            activeGrid.ChangeFontSize(2, 2, 11);

            // These helpers also record the sizes in the saved model lists and the workbook sheet,
            // not only in the grid; every report column becomes 100 wide.
            this.ChangeRowHeight(AssociatedControl.ActiveModel, 1, 2, 50);
            this.ChangeColumnWidth(AssociatedControl.ActiveModel, 1, totalColumnCount, 100);
        }

        /// <summary>
        /// 编辑已有Oee
        /// </summary>
        private void EditOee(OeeReportModel oldModel)
        {
            // Uses the same layout as SetNewOee but compares the new choices with oldModel,
            // inserting a column where an item is newly checked and removing one where it was
            // unchecked, so untouched columns keep their contents.
            DiaViewSpreadsheet activeGrid = AssociatedControl.ActiveGrid;
            AssociatedControl.ActiveModel.ModelObject.Type = (int)DiaViewSheetType.OeeReport;

            // The merged ranges are copied into a list before being unmerged, so the unmerge loop
            // walks a fixed snapshot instead of the live CoveredCells collection; every merge is
            // then rebuilt below from the new column counts.
            List<GridRangeInfo> coveredCellInfos = new List<GridRangeInfo>();
            foreach (CoveredCellInfo cell in AssociatedControl.ActiveModel.Model.CoveredCells)
            {
                GridRangeInfo rangeInfo = new GridRangeInfo(cell.Top, cell.Left, cell.Bottom, cell.Right);
                coveredCellInfos.Add(rangeInfo);
            }

            foreach (GridRangeInfo info in coveredCellInfos)
            {
                activeGrid.MergeCellsForRange(info, false);
            }

            if (activeGrid.Model.ColumnCount < 23)
            {
                activeGrid.Model.ColumnCount = 23;
            }

            GridRangeInfo rangeInfo1 = new GridRangeInfo(3, 1, 4, 1);
            activeGrid.MergeCellsForRange(rangeInfo1);
            rangeInfo1 = new GridRangeInfo(3, 2, 4, 2);
            activeGrid.MergeCellsForRange(rangeInfo1);

            // The title, the row-2 label and the headers of columns 1 and 2 are not rewritten;
            // only the values the wizard can change are written again.
            activeGrid.CellValue(2, 2, _viewModel.DeviceName);
            activeGrid.CellValue(5, 1, _viewModel.TotalPlanWorkTime.Replace("Value", "TriggerTime"));
            activeGrid.CellValue(5, 2, _viewModel.TotalPlanWorkTime);

            int totalColumnCount = 9;

            int movefunctionColumn = 0;
            StringBuilder loadTimeFunction = new StringBuilder("#CALC BCOLUMN");
            // Requires oldModel.PlanList to line up with the view model's list by index and to be
            // at least as long. Example: old flags T,F,T and new F,T,T with old items at columns 3
            // and 4. At i=0 column 3 is removed, at i=1 a column is inserted at 3 for item 1, and
            // at i=2 item 2, now at column 4, is rewritten.
            for (int i = 0; i < _viewModel.PlanList.Count; i++)
            {
                PlanItemViewModel model = _viewModel.PlanList[i];
                if (model.HasPlan)
                {
                    //如果以前没有数据这一行，插入数据
                    if (!oldModel.PlanList[i].HasPlan)
                    {
                        // Column 3+m is where this item belongs, because earlier kept items fill
                        // columns 3 to 2+m; inserting there shifts every later column one to the
                        // right.
                        activeGrid.Model.InsertColumns(3 + movefunctionColumn, 1);
                    }

                    activeGrid.CellValue(4, 3 + movefunctionColumn, model.PlanTitle);
                    activeGrid.CellValue(5, 3 + movefunctionColumn, model.PlanTime);
                    loadTimeFunction.Append("-");
                    loadTimeFunction.Append(GetColumnChar(2 + movefunctionColumn));
                    loadTimeFunction.Append("COLUMN");
                    movefunctionColumn++;
                    totalColumnCount++;
                }
                //如果原来这一行有数据，当前行没有，删除当前行
                else if (oldModel.PlanList[i].HasPlan)
                {
                    // The old column of this item sits at 3+m for the same reason; removing it
                    // shifts later columns left, and m is not advanced.
                    activeGrid.Model.RemoveColumns(3 + movefunctionColumn, 1);
                }
            }

            // The group header and its merge follow the same rules as in SetNewOee.
            if (movefunctionColumn > 0)
            {
                activeGrid.CellValue(3, 3, Resource.Guide_Scheduled_Down_Time);
            }
            if (movefunctionColumn > 1)
            {
                rangeInfo1 = new GridRangeInfo(3, 3, 3, 2 + movefunctionColumn);
                activeGrid.MergeCellsForRange(rangeInfo1);
            }


            rangeInfo1 = new GridRangeInfo(3, 3 + movefunctionColumn, 4, 3 + movefunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo1);
            activeGrid.CellValue(3, 3 + movefunctionColumn, Resource.Oee_Load_Time);
            activeGrid.CellValue(5, 3 + movefunctionColumn, loadTimeFunction.ToString());

            StringBuilder workColumnValue = new StringBuilder("#CALC ");
            workColumnValue.Append(GetColumnChar(2 + movefunctionColumn));
            workColumnValue.Append("COLUMN");

            int unMoveFunctionColumn = 0;
            // Unplanned items are compared the same way at column 4+m+u, which is already the
            // right position because the planned pass has put load time at 3+m.
            for (int i = 0; i < _viewModel.UnPlanList.Count; i++)
            {
                PlanItemViewModel model = _viewModel.UnPlanList[i];
                if (model.HasPlan)
                {
                    if (!oldModel.UnPlanList[i].HasPlan)
                    {
                        activeGrid.Model.InsertColumns(4 + movefunctionColumn + unMoveFunctionColumn, 1);
                    }

                    workColumnValue.Append("-");
                    workColumnValue.Append(GetColumnChar(3 + movefunctionColumn + unMoveFunctionColumn));
                    workColumnValue.Append("COLUMN");
                    activeGrid.CellValue(4, 4 + movefunctionColumn + unMoveFunctionColumn, model.PlanTitle);
                    activeGrid.CellValue(5, 4 + movefunctionColumn + unMoveFunctionColumn, model.PlanTime);
                    unMoveFunctionColumn++;
                    totalColumnCount++;
                }
                else if (oldModel.UnPlanList[i].HasPlan)
                {
                    activeGrid.Model.RemoveColumns(4 + movefunctionColumn + unMoveFunctionColumn, 1);
                }
            }

            if (unMoveFunctionColumn > 0)
            {
                activeGrid.CellValue(3, 4 + movefunctionColumn, Resource.Guide_Downtime_Loss_Time);
            }
            if (unMoveFunctionColumn > 1)
            {
                rangeInfo1 = new GridRangeInfo(3, 4 + movefunctionColumn, 3, 3 + movefunctionColumn + unMoveFunctionColumn);
                activeGrid.MergeCellsForRange(rangeInfo1);
            }


            rangeInfo1 = new GridRangeInfo(3, 4 + movefunctionColumn + unMoveFunctionColumn, 4, 4 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo1);
            // The vibration time and production cycle headers are not written here; only their
            // merges and row-5 values are refreshed.
            activeGrid.CellValue(5, 4 + movefunctionColumn + unMoveFunctionColumn, workColumnValue.ToString());

            rangeInfo1 = new GridRangeInfo(3, 5 + movefunctionColumn + unMoveFunctionColumn, 4, 5 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo1);
            rangeInfo1 = new GridRangeInfo(3, 6 + movefunctionColumn + unMoveFunctionColumn, 4, 6 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo1);
            activeGrid.CellValue(5, 5 + movefunctionColumn + unMoveFunctionColumn, _viewModel.ProuctionCycle);
            activeGrid.CellValue(3, 6 + movefunctionColumn + unMoveFunctionColumn, Resource.Oee_Theoretical_Total_Output);
            StringBuilder theoreticalTotalOutput = new StringBuilder("#CALC ");
            theoreticalTotalOutput.Append(GetColumnChar(2 + movefunctionColumn));
            theoreticalTotalOutput.Append("COLUMN");
            theoreticalTotalOutput.Append("/");
            theoreticalTotalOutput.Append(GetColumnChar(4 + movefunctionColumn + unMoveFunctionColumn));
            theoreticalTotalOutput.Append("COLUMN");
            activeGrid.CellValue(5, 6 + movefunctionColumn + unMoveFunctionColumn, theoreticalTotalOutput.ToString());

            rangeInfo1 = new GridRangeInfo(3, 7 + movefunctionColumn + unMoveFunctionColumn, 3, 8 + movefunctionColumn + unMoveFunctionColumn);
            activeGrid.MergeCellsForRange(rangeInfo1);
            activeGrid.CellValue(3, 7 + movefunctionColumn + unMoveFunctionColumn, Resource.Oee_Actual_Total_Output);
            activeGrid.CellValue(4, 7 + movefunctionColumn + unMoveFunctionColumn, Resource.Guide_Quantity_Of_Qualified_Product);
            activeGrid.CellValue(5, 7 + movefunctionColumn + unMoveFunctionColumn, _viewModel.QuantityOfQualifiedProduct);

            activeGrid.CellValue(4, 8 + movefunctionColumn + unMoveFunctionColumn, Resource.Guide_Quantity_Of_Nonconforming_Products);
            activeGrid.CellValue(5, 8 + movefunctionColumn + unMoveFunctionColumn, _viewModel.QuantityOfNonconformingProducts);

            int currentValueRow = 8 + movefunctionColumn + unMoveFunctionColumn;
            // Each optional rate column is inserted or removed at currentValueRow+1, the slot just
            // after the last placed column; this only lines up with the old layout because the
            // rate order matches SetNewOee.
            if (_viewModel.DisplayTimeVibrationRate)
            {
                if (!oldModel.DisplayTimeVibrationRate)
                {
                    activeGrid.Model.InsertColumns(currentValueRow + 1, 1);
                }

                totalColumnCount++;
                currentValueRow++;
                activeGrid.CellValue(3, currentValueRow, Resource.Guide_Time_Vibration_Rate);
                rangeInfo1 = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
                activeGrid.MergeCellsForRange(rangeInfo1);
                activeGrid.CellValue(5, currentValueRow, _viewModel.TimeVibrationRateName);
            }
            else if (oldModel.DisplayTimeVibrationRate)
            {
                // currentValueRow is not advanced after a removal, so the next rate or the OEE
                // column takes this slot.
                activeGrid.Model.RemoveColumns(currentValueRow + 1, 1);
            }

            if (_viewModel.DisplayPerformanceVibrationRate)
            {
                if (!oldModel.DisplayPerformanceVibrationRate)
                {
                    activeGrid.Model.InsertColumns(currentValueRow + 1, 1);
                }

                totalColumnCount++;
                currentValueRow++;
                activeGrid.CellValue(3, currentValueRow, Resource.Guide_Performance_Vibration_Rate);
                rangeInfo1 = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
                activeGrid.MergeCellsForRange(rangeInfo1);
                activeGrid.CellValue(5, currentValueRow, _viewModel.PerformanceVibrationRateName);
            }
            else if (oldModel.DisplayPerformanceVibrationRate)
            {
                activeGrid.Model.RemoveColumns(currentValueRow + 1, 1);
            }

            if (_viewModel.DisplayYieldRate)
            {
                if (!oldModel.DisplayYieldRate)
                {
                    activeGrid.Model.InsertColumns(currentValueRow + 1, 1);
                }

                totalColumnCount++;
                currentValueRow++;
                activeGrid.CellValue(3, currentValueRow, Resource.Guide_Yield_Rate);
                rangeInfo1 = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
                activeGrid.MergeCellsForRange(rangeInfo1);
                activeGrid.CellValue(5, currentValueRow, _viewModel.YieldRateName);
            }
            else if (oldModel.DisplayYieldRate)
            {
                activeGrid.Model.RemoveColumns(currentValueRow + 1, 1);
            }

            // OEE again ends up at totalColumnCount, right after the last kept rate.
            currentValueRow++;
            activeGrid.CellValue(3, currentValueRow, "OEE");
            rangeInfo1 = new GridRangeInfo(3, currentValueRow, 4, currentValueRow);
            activeGrid.MergeCellsForRange(rangeInfo1);

            // The title and device-name merges are rebuilt across the new column count, since all
            // merges were cleared at the start.
            rangeInfo1 = new GridRangeInfo(1, 1, 1, totalColumnCount);
            activeGrid.MergeCellsForRange(rangeInfo1);
            rangeInfo1 = new GridRangeInfo(2, 2, 2, totalColumnCount);
            activeGrid.MergeCellsForRange(rangeInfo1);

            activeGrid.CellValue(5, currentValueRow, _viewModel.OeeName);
        }

        /// <summary>
        /// Sets rows Top to Bottom inclusive to Value in three places kept in step: the saved
        /// RowHeight list (an existing entry for the row is removed before the new one is added),
        /// the grid's RowHeights, and the workbook sheet row, which is zero-based and takes points
        /// converted from the pixel value.
        /// </summary>
        private void ChangeRowHeight(SheetModel sheetModel, int Top, int Bottom, double Value)
        {
            int topRowIndex = Top;
            while (topRowIndex <= Bottom)
            {
                RowHeightInfo model = sheetModel.ModelObject.RowHeight.Find(w => w.RowIndex == topRowIndex);
                if (model != null)
                {
                    sheetModel.ModelObject.RowHeight.Remove(model);
                }
                sheetModel.ModelObject.RowHeight.Add(new RowHeightInfo
                {
                    RowIndex = topRowIndex,
                    Height = Value,
                });
                sheetModel.Model.RowHeights[topRowIndex] = Value;
                PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                sheetModel.Sheet.GetRow(topRowIndex - 1).HeightInPoints =
                    unitCvtr.ConvertFromPixels((float)Value, PdfGraphicsUnit.Point);
                topRowIndex++;
            }
        }

        /// <summary>
        /// Sets columns Left to Right inclusive the same way: the saved ColumnWidth entry is
        /// replaced, the grid width is set, and the zero-based sheet column gets the width from
        /// pixel2WidthUnits, with the cast to int dropping any fraction.
        /// </summary>
        private void ChangeColumnWidth(SheetModel sheetModel, int Left, int Right, double Value)
        {
            int leftColumnIndex = Left;
            while (leftColumnIndex <= Right)
            {
                ColumnWidthInfo model = sheetModel.ModelObject.ColumnWidth.Find(w => w.ColumnIndex == leftColumnIndex);
                if (model != null)
                {
                    sheetModel.ModelObject.ColumnWidth.Remove(model);
                }
                sheetModel.ModelObject.ColumnWidth.Add(new ColumnWidthInfo
                {
                    ColumnIndex = leftColumnIndex,
                    Width = Value,
                });
                sheetModel.Model.ColumnWidths[leftColumnIndex] = Value;
                double pixels = MSExcelUtil.pixel2WidthUnits(Value);
                sheetModel.Sheet.SetColumnWidth(leftColumnIndex - 1, (int)pixels);
                leftColumnIndex++;
            }
        }
        /// <summary>
        /// Turns a zero-based column index into spreadsheet letters, with 65 being the character
        /// code of A: 0 gives A and 25 gives Z; 26 gives firstChar=1 and secChar=0, so
        /// GetColumnChar(0)+A is AA; 52 gives BA. Callers pass the grid column minus one.
        /// </summary>
        private string GetColumnChar(int col)
        {
            int firstChar = col / 26;
            int secChar = col % 26;

            if (firstChar > 0)
            {
                return GetColumnChar(firstChar - 1) + ((char)(secChar + 65)).ToString();
            }
            else
            {
                return ((char)(secChar + 65)).ToString();
            }
        }

        /// <summary>
        /// Copies every item, checked or not, in list order into plain PlanItem objects for saving;
        /// keeping unchecked items preserves the positions that EditOee indexes by on the next
        /// edit.
        /// </summary>
        private List<PlanItem> GetPlanItems(ObservableCollection<PlanItemViewModel> collection)
        {
            List<PlanItemViewModel> list = new List<PlanItemViewModel>(collection);

            List<PlanItem> resultList = new List<PlanItem>();

            list.ForEach((p) =>
            {
                resultList.Add(new PlanItem
                {
                    PlanName = p.PlanName,
                    PlanTime = p.PlanTime,
                    PlanTitle = p.PlanTitle,
                    HasPlan = p.HasPlan,
                });
            });
            return resultList;
        }
    }
}
