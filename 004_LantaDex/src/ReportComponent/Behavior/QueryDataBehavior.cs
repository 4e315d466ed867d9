/*
 * Replaces the behaviors attached to a spreadsheet grid with the set that fits its sheet model.
 * Outside run time every sheet gets the cell import and export behaviors. At run time a type equal
 * to 0x00000001 gets those two as well. Any other type gets the basic run-time behavior plus data
 * import behaviors chosen from the bit flags in the type, with each flag adding its own behavior.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.XlsIo;
using System.Windows.Interactivity;

namespace LantaDex.ReportComponent.Behavior
{
    public class QueryDataBehavior : IGridHavior
    {
        public void AddBehavior(DiaViewSpreadsheet grid, SheetModel model)
        {
            // Without a model object or a sheet, the existing behaviors stay attached.
            if (model.ModelObject == null || model.Sheet == null)
            {
                return;
            }
            BehaviorCollection behaviorCollection = Interaction.GetBehaviors(grid);
            // Every existing behavior is detached before the collection is cleared, so none stays
            // hooked to the grid.
            foreach (var item in behaviorCollection)
            {
                item.Detach();
            }
            behaviorCollection.Clear();

            int type = model.ModelObject.Type;
            if (!CommonHelper.IsRunTime)
            {
                GridCellImportingBehavior gGridCellImportingBehavior = new GridCellImportingBehavior(model.Sheet,model);
                behaviorCollection.Add(gGridCellImportingBehavior);
                GridCellExportingBehavior gridCellExporting = new GridCellExportingBehavior(model.Sheet,model);
                behaviorCollection.Add(gridCellExporting);

                return;
            }

            if (type == 0x00000001)
            {
                GridCellImportingBehavior gGridCellImportingBehavior = new GridCellImportingBehavior(model.Sheet,model);
                behaviorCollection.Add(gGridCellImportingBehavior);
                GridCellExportingBehavior gridCellExporting = new GridCellExportingBehavior(model.Sheet,model);
                behaviorCollection.Add(gridCellExporting);
            }
            else
            {
                RunTimeBasicBehavior imp = new RunTimeBasicBehavior(model);
                behaviorCollection.Add(imp);

                // The OEE flag takes precedence: its import behavior is added and the method
                // returns, so the sub-report, SQL and external flags are not checked for it.
                if ((type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
                {
                    OeeDtImportBehavior oeeImportBehavior = new OeeDtImportBehavior(model.DtStorage, model);
                    behaviorCollection.Add(oeeImportBehavior);
                    return;
                }
                else if ((type & (int)DiaViewSheetType.DataTableReport) == (int)DiaViewSheetType.DataTableReport || (type & (int)DiaViewSheetType.GuideReport) == (int)DiaViewSheetType.GuideReport)
                {
                    DataTableImportBehavior importBehavior = new DataTableImportBehavior(model.DtStorage, model);
                    behaviorCollection.Add(importBehavior);
                }
            }

            // The remaining flags are tested independently, so a type carrying several of them
            // gets one behavior per flag, e.g. SqlReport together with SubReport adds both import
            // behaviors. These checks also run for a type equal to 0x00000001.
            if ((type & (int)DiaViewSheetType.SubReport) == (int)DiaViewSheetType.SubReport)
            {
                SubReportDtImportBehavior importBehavior = new SubReportDtImportBehavior(model.SubDsStorage, model);
                behaviorCollection.Add(importBehavior);
            }

            if ((type & (int)DiaViewSheetType.SqlReport) == (int)DiaViewSheetType.SqlReport)
            {
                SQLDtImportBehavior importBehavior = new SQLDtImportBehavior(model.DsStorage, model);
                behaviorCollection.Add(importBehavior);
            }

            if ((type & (int)DiaViewSheetType.ExternalDataReport) == (int)DiaViewSheetType.ExternalDataReport)
            {
                ExternalDtImportBehavior imp = new ExternalDtImportBehavior(model);
                behaviorCollection.Add(imp);
            }

            if ((type & (int)DiaViewSheetType.ExternalDataSetReport) == (int)DiaViewSheetType.ExternalDataSetReport)
            {
                ExternalDataSetImportBehvior imp = new ExternalDataSetImportBehvior(model);
                behaviorCollection.Add(imp);
            }
        }
    }
}
