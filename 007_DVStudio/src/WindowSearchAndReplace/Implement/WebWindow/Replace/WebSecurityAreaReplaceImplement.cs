/*
 * Walks a web window's JSON control tree toward a security-area cross reference without editing
 * any entry. The public Replace starts a recursive walk with an empty path. Each level appends the
 * control's name to a dotted path and follows only the child named by the next segment of the
 * model's ParentAbsolutePath. The children arrays along the way are rebuilt from clones and
 * written back. At the target the token is returned unchanged, so replacedData receives no
 * records.
 */
using System;
using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Replace;
using Newtonsoft.Json.Linq;
using LantaDex.HMI.Core.Common;
namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Replace
{
    public class WebSecurityAreaReplaceImplement: IWebWindowVariableReplaceBase
    {
        private WebControlProperty controlProperties;
        public WebSecurityAreaReplaceImplement()
        {
            controlProperties = new WebControlProperty();
        }

        /// <summary>
        /// Returns false only when the walk throws; the exception is logged first.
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

        /// <summary>
        /// Returns the same jToken it was given, so the parent level can store it in its cloned
        /// children array.
        /// </summary>
        private JToken Replace(CrossRefModel crossRefModel, string namePath, JToken jToken, ref List<WebReplacedData> replacedData)
        {
            var windowUrl = crossRefModel.ModelInfo.ParentAbsolutePath;
            var name = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.name);
            var children = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.children);
            if (!string.IsNullOrEmpty(name))
            {
                if (string.IsNullOrEmpty(namePath))
                {
                    namePath = name;
                }
                else
                {
                    namePath = namePath + "." + name;
                }
            }
            // Keeps descending while the target path has more segments than namePath. An empty
            // namePath counts as one segment.
            if (windowUrl.Split('.').Length > namePath.Split('.').Length)
            {
                if (!string.IsNullOrEmpty(children))
                {
                    JToken controlToken = SearchAndReplaceHelper.DeserializeJSON(children);
                    JToken newControlToken = controlToken.DeepClone();
                    if (controlToken.Type == JTokenType.Array)
                    {
                        // For namePath "Main" and target "Main.Area1", this picks "Area1" as the
                        // child to follow.
                        string nextName = windowUrl.Split('.')[namePath.Split('.').Length];
                        int index = 0;
                        foreach (JToken childJToken in controlToken)
                        {
                            string childName = SearchAndReplaceHelper.GetJSAttributeValue(childJToken, controlProperties.name);
                            if (!string.IsNullOrEmpty(childName) && string.Equals(childName, nextName))
                            {
                                var newJToken = Replace(crossRefModel, namePath, childJToken, ref replacedData);
                                newControlToken[index] = newJToken;
                                // Only the first child with that name is followed.
                                break;
                            }
                            index++;
                        }
                        jToken[controlProperties.children] = newControlToken;
                    }
                    else if (controlToken.Type == JTokenType.Object)
                    {

                    }
                }
            }
            else if ((windowUrl.Split('.').Length == namePath.Split('.').Length) && string.Equals(windowUrl, namePath))
            {
                // A security-area model ends the walk here with jToken unchanged; any other type
                // reaches the same final return.
                if (crossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.SecurityArea)
                {
                    return jToken;
                }
            }

            return jToken;
        }
    }
}
