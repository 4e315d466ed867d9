using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Interface.WebWindow.Replace
{
    /// <summary>
    /// One kind of reference replaced in a web window's JSON.
    /// </summary>
    public interface IWebWindowVariableReplaceBase
    {
        /// <summary>
        /// Replaces the reference in the window JSON, appending what it changed to replacedData.
        /// </summary>
        bool Replace(CrossRefModel crossRefModel, JToken jToken, ref List<WebReplacedData> replacedData);
    }
}
