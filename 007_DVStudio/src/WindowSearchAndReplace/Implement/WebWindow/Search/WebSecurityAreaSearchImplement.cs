/*
 * Gathers security-area references from a web window and its controls. Search adds one leaf for
 * the window's own safeArea value. It then passes the children text to CrossRefModelCollection.
 * That method builds a node per named control, adds a safeArea leaf when the control has one, and
 * recurses into nested children. Every safeArea leaf is typed ControlSecurity and carries the raw
 * value as its Text.
 */
using System;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.Common;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Search;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Search
{
    public class WebSecurityAreaSearchImplement : IWebWindowSearchBase
    {
        #region Member

        /// <summary>
        /// Provides the attribute names and DisplayType strings; the same safeArea name serves as
        /// each leaf's Name, DisplayName and DisplayType.
        /// </summary>
        private WebControlProperty controlProperties;

        #endregion

        #region Ctor

        public WebSecurityAreaSearchImplement()
        {
            controlProperties = new WebControlProperty();
        }

        #endregion

        #region IWebWindowSearchBase 成员

        public CrossRefModel Search(JToken jToken)
        {
            // Returned even when empty, so the caller never receives null from this search.
            CrossRefModel securityAreaSearchCrossRef = new CrossRefModel();

            #region 安全区域

            string safeArea = jToken.GetJSAttributeValue(controlProperties.safeArea);

            if (!String.IsNullOrEmpty(safeArea))
            {
                // The window's own security area sits directly under the root, ahead of any
                // control nodes.
                CrossRefModel childCrossRef = new CrossRefModel()
                {
                    Name = controlProperties.safeArea,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = false,
                        Text = safeArea,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayName = controlProperties.safeArea,
                            DisplayType = controlProperties.safeArea,
                            CrossRefType = CrossRefType.ControlSecurity
                        }
                    }
                };

                securityAreaSearchCrossRef.Children.Add(childCrossRef);
            }

            #endregion
           

            #region 名称（用于转跳界面中搜索到名称）

            // Control nodes follow the window leaf, built from the children text.
            string jsData = jToken.GetJSAttributeValue(controlProperties.children);
            if (!String.IsNullOrEmpty(jsData))
            {
                var tempList = CrossRefModelCollection(jsData);

                if (tempList != null)
                {
                    foreach (var temp in tempList)
                    {
                        securityAreaSearchCrossRef.Children.Add(temp);
                    }
                }

            }
            #endregion
            return securityAreaSearchCrossRef;
        }

        #endregion

        #region Help Method

        #region 多控件多变量类型

        /// <summary>
        /// 搜索WebWindow中控件安全区域CrossRefModel集合（多控件多变量类型）
        /// </summary>
        private CrossRefModelCollection CrossRefModelCollection(string jsData)
        {
            // Returns null when the text is not a JSON array, when no entry has a name, or when an
            // exception is thrown in the loop; in that last case the nodes already built at this
            // level are dropped.
            CrossRefModelCollection list = new CrossRefModelCollection();
            var jTokenControl = jsData.DeserializeJSON();
            if (jTokenControl.Type == JTokenType.Array)
            {
                try
                {
                    foreach (JToken jTokenCtl in jTokenControl)
                    {
                        string name = jTokenCtl.GetJSAttributeValue(controlProperties.name);
                        string safeArea = jTokenCtl.GetJSAttributeValue(controlProperties.safeArea);
                        // Read before the name check; unnamed entries are skipped together with
                        // their nested children.
                        string children = jTokenCtl.GetJSAttributeValue(controlProperties.children);

                        if (!String.IsNullOrEmpty(name))
                        {
                            CrossRefModel nameControl = new CrossRefModel()
                            {
                                Name = name,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = true,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = name,
                                        DisplayType = controlProperties.control
                                    }
                                }
                            };

                            #region 特殊属性safeArea

                            // Controls without a security area still get a node, so that their
                            // names can be found in the tree.
                            if (!String.IsNullOrEmpty(safeArea))
                            {
                                CrossRefModel securityAreaControl = new CrossRefModel()
                                {
                                    Name = controlProperties.safeArea,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = safeArea,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = controlProperties.safeArea,
                                            DisplayType = controlProperties.safeArea,
                                            CrossRefType = CrossRefType.ControlSecurity
                                        }
                                    }
                                };

                                nameControl.Children.Add(securityAreaControl);
                            }

                            #endregion


                            // Recursion places nested controls under their parent; when the nested
                            // call returns null, for an empty or failed level, nothing is added.
                            if (!String.IsNullOrEmpty(children))
                            {
                                var tempList = CrossRefModelCollection(children);

                                if (tempList != null)
                                {
                                    foreach (var cref in tempList)
                                    {
                                        nameControl.Children.Add(cref);
                                    }
                                }
                            }

                            list.Add(nameControl);
                        }
                    }
                }
                catch (Exception e)
                {
                    CoreLogger.Error(e);

                    return null;
                }
            }

            // An empty result is reported as null, the same value the caller sees after a logged
            // failure.
            if (list.Count <= 0)
            {
                return null;
            }

            return list;
        }
        #endregion

        #endregion
    }
}
