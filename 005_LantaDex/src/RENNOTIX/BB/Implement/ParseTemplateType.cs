/*
 * Reclassifies a sheet's report template type from what the sheet contains. InitReportTemplateType
 * leaves external-variable templates alone. It collapses the alarm, history and wizard types to
 * Alarm, then raises the type to History if any cell value names the history or data-access
 * functions. It raises it to ReportSetup if IsReportWizard finds a wizard formula in the guide
 * cell, and finally ORs in the SubSheet and Sql flags. IsReportWizard reads one cell and accepts
 * it only if its text is a ReportTypeEnum name followed by a parenthesized list of at least twelve
 * arguments.
 */
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Manager;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Views;
using NPOI.SS.UserModel;
using System;
using System.Linq;

namespace LantaDex.RENNOTIX.BB.Implement
{
    class ParseTemplateType 
    {

        /// <summary>
        /// Initializes the type of the report template.
        /// </summary>
        /// <param name="sheetModel">The sheet model.</param>
        public static void InitReportTemplateType(SheetModel sheetModel, HMIClientSqlManager operation)
        {
            if (sheetModel != null)
            {
                var modelObject = sheetModel.ModelObject;
                //外部变量报表
                if (modelObject.Type == (int)ReportTemplateType.External)
                {
                    return;
                }
                //报警、历史和报表向导类型根据模板内容重新判定
                if (modelObject.Type == (int)ReportTemplateType.Alarm ||
                    modelObject.Type == (int)ReportTemplateType.History ||
                    modelObject.Type == (int)ReportTemplateType.ReportSetup)
                {
                    // Starting from Alarm means a sheet with neither a history function nor a
                    // wizard cell ends as Alarm, whatever type it had before. The checks that
                    // follow run in order, so ReportSetup overrides History.
                    modelObject.Type = (int)ReportTemplateType.Alarm;
                    //根据模板cell的信息进行更改
                    foreach (var item in modelObject.Cells)
                    {
                        var value = item.Value;
                        if (value.Contains("GetHisData") || value.Contains("GetDataAccess"))
                        {
                            modelObject.Type = (int)ReportTemplateType.History;
                            break;
                        }
                    }

                    //根据报表名称进行更改
                    if (IsReportWizard(sheetModel))
                    {
                        modelObject.Type = (int)ReportTemplateType.ReportSetup;
                    }
                    //是否还有子模板
                    if (modelObject.SubReportTemplates.Count > 0)
                    {
                        // The OR keeps the base type bits, so QueryDataManager can still test
                        // History or ReportSetup with a mask.
                        modelObject.Type |= (int)ReportTemplateType.SubSheet;
                    }
                }
                //检查是否是sql的模板
                if (operation.IsSqlTemplate(modelObject.SheetId))
                {
                    modelObject.Type |= (int)ReportTemplateType.Sql;
                }
            }
        }

        /// <summary>
        /// 是否是报表向导模板
        /// </summary>
        /// <param name="sheetModel"></param>
        /// <returns></returns>
        public static bool IsReportWizard(SheetModel sheetModel)
        {
            var modelObject = sheetModel.ModelObject;
            // Without a BasicGuideModel both indices stay 0, so cell A1 is examined.
            int rowIndex = 0;
            int colIndex = 0;
            if (modelObject.ReportWizardModel is BasicGuideModel)
            {
                var model = modelObject.ReportWizardModel as BasicGuideModel;
                // The model's indices are 1-based and NPOI's are 0-based. For example,
                // ResultRowIndex 3 and ResultColumnIndex 2 give row 2, column 1, which is cell B3.
                rowIndex = model.ResultRowIndex - 1;
                colIndex = model.ResultColumnIndex - 1;
            }
            ICell guideCell = sheetModel.Sheet.GetRow(rowIndex)?.GetCell(colIndex);
            if (guideCell == null || guideCell.CellType != NPOI.SS.UserModel.CellType.String)
                return false;
            string showText = guideCell.StringCellValue;
            if (!String.IsNullOrEmpty(showText))
            {
                int i = showText.IndexOf('(');
                // -1 means there is no parenthesis, and 0 means the text starts with one, so there
                // is no name before it to parse.
                if (i < 1)
                {
                    return false;
                }
                ReportTypeEnum reportType = ReportTypeEnum.No;
                try
                {
                    // Enum.Parse is case-sensitive. A name that fails to parse, or No, means the
                    // sheet is not a wizard.
                    reportType = (ReportTypeEnum)Enum.Parse(typeof(ReportTypeEnum), showText.Substring(0, i));
                }
                catch
                {
                    return false;
                }
                if (reportType == ReportTypeEnum.No)
                {
                    return false;
                }
                // Takes the text after '(' and drops its last character, taken to be ')'. For
                // example, "Name(a,b,c)" gives "a,b,c", which splits into 3 arguments and returns
                // false.
                string arguments = showText.Substring(i + 1);
                arguments = arguments.Substring(0, arguments.Length - 1);
                string[] args = arguments.Split(new char[1] { ',' });
                // Empty arguments count too, so eleven commas alone already give 12 entries.
                if (args.Length >= 12)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
