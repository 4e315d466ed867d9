using DIAView.Common.CrossReferenceModel.Model;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Interface.WebWindow.Search
{
    /// <summary>
    /// One kind of reference searched in a web window's JSON.
    /// </summary>
    public interface IWebWindowSearchBase
    {
        /// <summary>
        /// Builds the references found in the window JSON.
        /// </summary>
        CrossRefModel Search(JToken jToken);
    }
}
