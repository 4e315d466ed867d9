using System.Collections.Generic;
using System.Xml.Serialization;

namespace LantaDex.HMI.ClientService.Persistent
{


    /// <summary>
    /// 保存变量持久值
    /// </summary>
   public class VariablePersistentCollection
    {
        /// <summary>
        /// Gets or sets the state of the persistent.
        /// </summary>
        /// <value>
        /// The state of the persistent.
        /// </value>
        public string PersistentStatus { get; set; } = "Develop";

        /// <summary>
        /// Gets or sets all variable persistents.
        /// </summary>
        /// <value>
        /// All variable persistents.
        /// </value>
        public Dictionary<string, VariablePersistentProxy> AllVariablePersistents { get; set; } = new Dictionary<string, VariablePersistentProxy>();
    }
	
	 /// <summary>
    /// Class VariablePersistentProxy.
    /// </summary>
    [DIAView.Common.Excel.Configuration.ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class VariablePersistentProxy
    {
        /// <summary>
        /// Gets or sets the absoluate path.
        /// </summary>
        /// <value>
        /// The absolute path.
        /// </value>      
        [XmlElement(Order = 1)]
        [DIAView.Common.Helpers.TemplateMarkerAttributes("AbsolutePath", false)]
        [DIAView.Common.Excel.Configuration.ExcelCellFormat(HeadName = "AbsolutePath", Order = 0)]
        public string AbsolutePath { get; set; }

        /// <summary>
        /// Gets or sets the TriggerTime.
        /// </summary>
        /// <value> The TriggerTime.</value>              
        [XmlElement(Order = 2)]
        [DIAView.Common.Helpers.TemplateMarkerAttributes("TriggerTime", false)]
        [DIAView.Common.Excel.Configuration.ExcelCellFormat(HeadName = "TriggerTime", Order = 1)]
        public System.DateTime TriggerTime { get; set; }

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        /// <value> The Value.</value>              
        [XmlElement(Order = 3)]
        [DIAView.Common.Helpers.TemplateMarkerAttributes("Value", false)]
        [DIAView.Common.Excel.Configuration.ExcelCellFormat(HeadName = "Value", Order = 2)]
        public object Value { get; set; }
    }
}
