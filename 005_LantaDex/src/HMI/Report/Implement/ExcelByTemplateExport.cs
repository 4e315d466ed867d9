/*
 * Checks the inputs for a batch Excel export, makes sure the output folder exists, and hands the
 * work to ExcelExportData together with the per-sheet times, interval unit, applet service and
 * data writer.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.Helper;
using System.IO;
using DIAView.Common.Helpers;
using LantaDex.HMI.DataSources.Interface;
using LantaDex.HMI.Report.Interface;

namespace LantaDex.HMI.Report.Implement
{
    public class ExcelByTemplateExport
    {
        public void SplitBatchExcelExport(string fileName, string tempalteName,IDataService dataService)
        {
            // Returns quietly on any missing input, including a null or empty time map;
            // dataService itself must not be null.
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(tempalteName)
                || dataService.Data == null || dataService.ServiceFactory == null ||
                dataService.Time == null || dataService.Time.Count == 0)
            {
                return;
            }
            var name = Path.GetFileNameWithoutExtension(tempalteName);
            // Alongside the template, a file with the same base name and the ConstStatic.Xls
            // extension in the template's folder is passed as the first export path.
            string destFileName = Path.Combine(Path.GetDirectoryName(tempalteName), name + ConstStatic.Xls);
            if (!File.Exists(tempalteName))
            {
                return;
            }

            string dir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            ExcelExportData exportData = new ExcelExportData(dataService.Time);
            exportData.SplitBatchExcelExport(destFileName, fileName, tempalteName, dataService.IntervalUnit,dataService.ServiceFactory.GetAppletService(), dataService.Data);


        }
    }
}
