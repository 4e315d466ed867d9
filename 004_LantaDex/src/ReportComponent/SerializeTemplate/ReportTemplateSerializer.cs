using System.Collections.Generic;
using System.IO;

namespace LantaDex.ReportComponent.SerializeTemplate
{
    /// <summary>
    /// Reads and writes the configuration of a report template (.stl). An old template holds the
    /// bare list of sheets; a new one the ReportTemplate.
    /// </summary>
    public static class ReportTemplateSerializer
    {
        /// <summary>
        /// The template at path, read in either form; an empty template when the file is missing
        /// or unreadable.
        /// </summary>
        public static ReportTemplate DeserializeReportTemplateConfig(string path)
        {
            ReportTemplate template = SerializationUnit.Deserialize(path, typeof(ReportTemplate)) as ReportTemplate;
            if (template != null)
            {
                return template;
            }
            template = new ReportTemplate();
            List<ModelObject> sheets = SerializationUnit.Deserialize(path, typeof(List<ModelObject>)) as List<ModelObject>;
            if (sheets != null)
            {
                template.SheetModelObjects = sheets;
            }
            return template;
        }

        /// <summary>
        /// Writes the template with the given sheets to path.
        /// </summary>
        public static void SerializeReportTemplateConfig(string path, ReportTemplate template, List<ModelObject> sheets)
        {
            if (template == null)
            {
                template = new ReportTemplate();
            }
            template.SheetModelObjects = sheets ?? new List<ModelObject>();
            SerializationUnit.Serializer(path, template);
        }

        /// <summary>
        /// Rewrites an old template (the bare list of sheets) in the new form; a new one is left
        /// as it is.
        /// </summary>
        public static void UpdatReportTemplateFile(string path)
        {
            if (!File.Exists(path) || SerializationUnit.Deserialize(path, typeof(ReportTemplate)) is ReportTemplate)
            {
                return;
            }
            List<ModelObject> sheets = SerializationUnit.Deserialize(path, typeof(List<ModelObject>)) as List<ModelObject>;
            if (sheets != null)
            {
                SerializeReportTemplateConfig(path, new ReportTemplate(), sheets);
            }
        }
    }
}
