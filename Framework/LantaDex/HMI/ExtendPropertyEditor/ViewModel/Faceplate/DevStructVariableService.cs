using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Variable;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;

namespace LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate
{
    /// <summary>
    /// The designer's structure-type service for panel templates, over the open project's
    /// "StructVariableType" applet.
    /// </summary>
    public class DevStructVariableService : IStructVariableService
    {
        private static StructVariableTypeApplet GetApplet()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return null;
            }
            if (!project.ServerApplets.ContainsKey("StructVariableType"))
            {
                project.AddApplet("StructVariableType", "", false, false, false);
            }
            return project.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
        }

        public List<ExportStructTypeData> ExportStructTypeDataInFaceplate(string faceplateContent)
        {
            var result = new List<ExportStructTypeData>();
            var applet = GetApplet();
            if (applet == null || string.IsNullOrEmpty(faceplateContent))
            {
                return result;
            }
            var doc = new XmlDocument();
            doc.LoadXml(faceplateContent);
            var ids = doc.SelectNodes("//@StructTypeId").OfType<XmlAttribute>().Select(a => a.Value)
                .Where(v => !string.IsNullOrEmpty(v)).Distinct();
            foreach (string id in ids)
            {
                var type = applet.StructVariableTypes.StructVariableTypes.FirstOrDefault(t => t.Id == id);
                if (type != null)
                {
                    result.Add(new ExportStructTypeData { Id = type.Id, Name = type.Name, Content = JsonConvert.SerializeObject(type) });
                }
            }
            return result;
        }

        public void ReplaceStructTypeIdInFaceplate(HMIFaceplateTemplate faceplate, List<ExportStructTypeData> structTypeData)
        {
            var applet = GetApplet();
            if (applet == null || faceplate == null || structTypeData == null)
            {
                return;
            }
            bool added = false;
            foreach (CustomVariable variable in faceplate.CustomVariables.Where(v => !string.IsNullOrEmpty(v.StructTypeId)))
            {
                var exported = structTypeData.FirstOrDefault(d => d.Id == variable.StructTypeId);
                if (exported == null)
                {
                    continue;
                }
                var types = applet.StructVariableTypes.StructVariableTypes;
                var type = types.FirstOrDefault(t => string.Equals(t.Name, exported.Name, StringComparison.OrdinalIgnoreCase));
                if (type == null)
                {
                    type = JsonConvert.DeserializeObject<StructVariableType>(exported.Content);
                    type.Id = Guid.NewGuid().ToString();
                    types.Add(type);
                    added = true;
                }
                variable.StructTypeId = type.Id;
            }
            if (added)
            {
                applet.OnSave();
            }
        }
    }
}
