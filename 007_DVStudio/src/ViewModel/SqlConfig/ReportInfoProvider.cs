/*
 * Builds report summaries from serialized report template files. GetReportInfos asks the server
 * manager's report applet for its templates and passes each entry's Value, a file path, to
 * GetReportInfo. Only results that deserialize are kept. A report takes its name from the file
 * name without extension, and its Id and each sheet's name and id from the template.
 */
using LantaDex.IOC.BB.Model.SqlConfig;
using DiaView.MainFrame.Interface;
using LantaDex.ReportComponent.SerializeTemplate;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DVStudio.ViewModel.SqlConfig
{
    public class ReportInfoProvider : IReportInfoProvider
    {
        /// <summary>
        /// 获取报表信息
        /// </summary>
        /// <returns></returns>
        public ReportInfo GetReportInfo(string file)
        {
            // Returns null when the file is missing or does not deserialize as a ReportTemplate,
            // so callers must check the result.
            if (File.Exists(file))
            {
                var reportTemplate = SerializationUnit.Deserialize(file, typeof(ReportTemplate)) as ReportTemplate;
                if (reportTemplate != null)
                {
                    return new ReportInfo()
                    {
                        Name = Path.GetFileNameWithoutExtension(file),
                        Id = reportTemplate.Id,
                        SheetInfos = reportTemplate.SheetModelObjects.Select(it => new SheetInfo()
                         {
                             Name = it.SheetName,
                             Id = it.SheetId
                         }).ToList()
                    };
                }
            }
            return null;
        }
        /// <summary>
        /// 获取报表信息集合
        /// </summary>
        /// <returns></returns>
        public List<ReportInfo> GetReportInfos()
        {
            var list = new List<ReportInfo>();
            var reports = SCADAServerManager.GetInstance().ReportApplet.GetReportTemplates();
            // A null template collection gives an empty list, never null.
            if (reports == null) { return list; }
            foreach (var report in reports)
            {
                // Entries for which GetReportInfo returns null are left out, so the list can be
                // shorter than the template collection.
                var item = GetReportInfo(report.Value);
                if (item != null)
                {
                    list.Add(item);
                }
            }
            return list;
        }
    }
}
