using System;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.SerializeTemplate
{
    /// <summary>
    /// The configuration of a report template (.stl): one ModelObject per sheet.
    /// </summary>
    [Serializable]
    public class ReportTemplate
    {
        public ReportTemplate()
        {
            SheetModelObjects = new List<ModelObject>();
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>Id of the template, kept across renames.</summary>
        public string Id { get; set; }

        /// <summary>The sheets of the template.</summary>
        public List<ModelObject> SheetModelObjects { get; set; }
    }
}
