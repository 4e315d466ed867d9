using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Replace;
using LantaDex.HMI.Core.Common;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Replace
{
    /// <summary>
    /// Replaces the expressions of a web window's integrated controls, as WebAdvanceControlSearchImplement
    /// finds them: a gauge's ExpressLook, and the ExpressLook of each pie slice (Elements) or trend
    /// series (Serials), a slice or series named "name@index" by its search node.
    /// </summary>
    public class WebAdvanceControlReplaceImplement : IWebWindowVariableReplaceBase
    {
        private readonly WebControlProperty controlProperties = new WebControlProperty();

        /// <summary>
        /// Returns false only if the walk throws. The error is logged, not rethrown.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, JToken jToken, ref List<WebReplacedData> replacedData)
        {
            try
            {
                Replace(crossRefModel, string.Empty, jToken, ref replacedData);
                return true;
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                return false;
            }
        }

        // Walks down the children arrays by the names of ParentAbsolutePath ("Window.Control") to the
        // control, as the animation and event replacer does.
        private JToken Replace(CrossRefModel crossRefModel, string namePath, JToken jToken, ref List<WebReplacedData> replacedData)
        {
            var windowUrl = crossRefModel.ModelInfo.ParentAbsolutePath;
            var name = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.name);
            if (!string.IsNullOrEmpty(name))
            {
                namePath = string.IsNullOrEmpty(namePath) ? name : namePath + "." + name;
            }
            int depth = namePath.Split('.').Length;
            if (windowUrl.Split('.').Length > depth)
            {
                var children = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.children);
                if (string.IsNullOrEmpty(children))
                {
                    return jToken;
                }
                JToken controlToken = SearchAndReplaceHelper.DeserializeJSON(children);
                if (controlToken.Type == JTokenType.Array)
                {
                    string nextName = windowUrl.Split('.')[depth];
                    JToken newControlToken = controlToken.DeepClone();
                    int index = 0;
                    foreach (JToken childJToken in controlToken)
                    {
                        if (string.Equals(SearchAndReplaceHelper.GetJSAttributeValue(childJToken, controlProperties.name), nextName))
                        {
                            newControlToken[index] = Replace(crossRefModel, namePath, childJToken, ref replacedData);
                            break;
                        }
                        index++;
                    }
                    jToken[controlProperties.children] = newControlToken;
                }
            }
            else if (string.Equals(windowUrl, namePath))
            {
                string displayType = crossRefModel.ModelInfo.TypeInfo.DisplayType;
                if (displayType == controlProperties.expressLook)
                {
                    jToken[controlProperties.expressLook] = crossRefModel.ModelInfo.Text;
                }
                else if (displayType == controlProperties.elements || displayType == controlProperties.serials)
                {
                    var entries = SearchAndReplaceHelper.GetJSAttributeValue(jToken, displayType);
                    if (string.IsNullOrEmpty(entries))
                    {
                        return jToken;
                    }
                    JToken entriesToken = SearchAndReplaceHelper.DeserializeJSON(entries);
                    if (entriesToken.Type != JTokenType.Array)
                    {
                        return jToken;
                    }
                    foreach (var entryModel in crossRefModel.Children)
                    {
                        string entryIndex = entryModel.Name.Split('@').LastOrDefault();
                        JToken entry = entriesToken.FirstOrDefault(e =>
                            string.Equals(SearchAndReplaceHelper.GetJSAttributeValue(e, controlProperties.index), entryIndex));
                        if (entry != null)
                        {
                            entry[controlProperties.expressLook] = entryModel.ModelInfo.Text;
                        }
                    }
                    jToken[displayType] = entriesToken;
                }
                else
                {
                    return jToken;
                }
                AddNewWebReplacedData(new WebReplacedData
                {
                    Data = jToken,
                    Identify = name,
                    Path = windowUrl,
                    PropertyType = displayType
                }, replacedData);
            }
            return jToken;
        }

        // One record per path, property type and control; a repeated change updates its data.
        private static void AddNewWebReplacedData(WebReplacedData newData, List<WebReplacedData> replacedData)
        {
            var existing = replacedData.FirstOrDefault(o => o.Path == newData.Path &&
                o.PropertyType == newData.PropertyType && o.Identify == newData.Identify);
            if (existing != null)
            {
                existing.Data = newData.Data;
            }
            else
            {
                replacedData.Add(newData);
            }
        }
    }
}
