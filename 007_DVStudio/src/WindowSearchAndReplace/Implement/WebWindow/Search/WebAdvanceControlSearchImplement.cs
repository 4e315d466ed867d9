/*
 * Builds a cross-reference tree of advanced web controls from a web window's JSON. Search reads
 * the window token's children attribute as JSON text. CrossRefModelCollection turns each named
 * entry of that array into a control node. For entries whose key is registered in
 * WebAdvanceControlDictionary, GetWebAdvanceControlPropertyCrossRefModel adds leaf nodes for that
 * control's own expression properties. Only the direct entries of the children array are examined;
 * nested children are not walked in this file. Every attribute name comes from the one
 * WebControlProperty instance created in the constructor.
 */
using System;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.Common;
using DVStudio.Resources;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Search;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Search
{
    public class WebAdvanceControlSearchImplement : IWebWindowSearchBase
    {
        #region Member

        /// <summary>
        /// Supplies the JSON attribute names used for every lookup and the DisplayType strings
        /// written on created nodes; it is created once per instance and only read afterwards.
        /// </summary>
        private WebControlProperty controlProperties;

        #endregion

        #region Ctor

        public WebAdvanceControlSearchImplement()
        {
            controlProperties = new WebControlProperty();
        }

        #endregion

        #region IWebWindowSearchBase 成员

        public CrossRefModel Search(JToken jToken)
        {
            // The returned root is never null: when the window has no children attribute, or no
            // entry yields a node, this empty root is returned, so callers can read Children
            // without a null check.
            CrossRefModel advanceControlCrossRef = new CrossRefModel();
            // The children attribute holds JSON text rather than a nested object, so it is read as
            // a string here and parsed inside the helper.
            string jsData = jToken.GetJSAttributeValue(controlProperties.children);
            if (!String.IsNullOrEmpty(jsData))
            {
                var tempList = CrossRefModelCollection(jsData);

                // The helper returns null both for an empty result and after a logged exception,
                // and either case leaves the root empty.
                if (tempList != null)
                {
                    foreach (var temp in tempList)
                    {
                        advanceControlCrossRef.Children.Add(temp);
                    }
                }

            }

            return advanceControlCrossRef;
        }

        #endregion

        #region Help Method

        #region 多控件多变量类型

        /// <summary>
        /// 搜索WebWindow中高级控件CrossRefModel集合（多控件多变量类型）
        /// </summary>
        private CrossRefModelCollection CrossRefModelCollection(string jsData)
        {
            // Parses the children text and returns one control node per array entry that has a
            // name. It returns null when the text is not a JSON array, when no entry has a name,
            // or when an exception is thrown while nodes are built.
            CrossRefModelCollection list = new CrossRefModelCollection();
            var jTokenControl = jsData.DeserializeJSON();
            // A parsed value other than an array is ignored and ends in the null return below,
            // because the list stays empty.
            if (jTokenControl.Type == JTokenType.Array)
            {
                // Only the loop is guarded; a failure here discards the nodes already built for
                // earlier entries, because the method returns null instead of the partial list.
                try
                {
                    foreach (JToken jTokenCtl in jTokenControl)
                    {
                        string name = jTokenCtl.GetJSAttributeValue(controlProperties.name);
                        string key = jTokenCtl.GetJSAttributeValue(controlProperties.key);

                        // Entries without a name are skipped entirely, even when their key names
                        // an advanced control, because there is no labelled node to attach
                        // property nodes to.
                        if (!String.IsNullOrEmpty(name))
                        {
                            // IsObj true marks a container node; its DisplayType is the shared
                            // control string, not the control's key.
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

                            // The key must be registered in the dictionary, and the helper then
                            // switches on the same key, so a registered key that matches none of
                            // its three cases still yields a control node with no children.
                            if (!String.IsNullOrEmpty(key) && WebAdvanceControlDictionary.WebAdvanceControlDic.ContainsKey(key))
                            {
                                var tempList = GetWebAdvanceControlPropertyCrossRefModel(jTokenCtl);

                                if (tempList != null)
                                {
                                    foreach (var cref in tempList)
                                    {
                                        nameControl.Children.Add(cref);
                                    }
                                }
                            }

                            // Added whether or not property nodes were found, so a named advanced
                            // control appears in the tree even when it has no bound expressions.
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

            // An empty list is reported as null, giving callers a single "nothing found" value.
            if (list.Count <= 0)
            {
                return null;
            }

            return list;
        }

        /// <summary>
        /// 获取网页高级控件属性CrossRefModel（多控件多变量类型）
        /// </summary>
        private CrossRefModelCollection GetWebAdvanceControlPropertyCrossRefModel(JToken jToken)
        {
            // Reads the key again from the token and returns the property nodes for the three
            // control kinds handled below, or null when none are produced.
            CrossRefModelCollection controlList = new CrossRefModelCollection();

            string key = jToken.GetJSAttributeValue(controlProperties.key);

            if (!String.IsNullOrEmpty(key))
            {
                switch (key)
                {
                    // Gauge case: a single leaf whose Text is the expressLook value, typed as a JS
                    // variable so that the expression is searched for variables.
                    case "LantaDex.WebHMI.CircularGauge":

                        #region 特殊属性expresslook

                        string expressLook = jToken.GetJSAttributeValue(controlProperties.expressLook);
                        if (!String.IsNullOrEmpty(expressLook))
                        {
                            // Name and DisplayName come from a localized resource string, while
                            // DisplayType keeps the raw attribute name.
                            CrossRefModel expresslookControl = new CrossRefModel()
                            {
                                Name = Resource.AdvancedVarExpression,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = expressLook,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resource.AdvancedVarExpression,
                                        DisplayType = controlProperties.expressLook,
                                        CrossRefType = CrossRefType.JSVariable
                                    }
                                }
                            };

                            controlList.Add(expresslookControl);
                        }

                        #endregion
                        break;
                    // Pie-chart case: one group node for the elements collection, with one leaf
                    // for each element that has an expression.
                    case "LantaDex.WebHMI.PieChart":

                        #region 特殊属性elements

                        string elements = jToken.GetJSAttributeValue(controlProperties.elements);
                        // The group node is created and added whenever the elements text is
                        // non-empty. If the text parses to a non-array, or no element has an
                        // expression, the group is added with no children.
                        if (!String.IsNullOrEmpty(elements))
                        {
                            CrossRefModel elementsControl = new CrossRefModel()
                            {
                                Name = Resource.AdvancedPieChartCollection,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resource.AdvancedPieChartCollection,
                                        DisplayType = controlProperties.elements

                                    }
                                }
                            };

                            // Like children, the elements attribute is JSON text and is parsed
                            // separately.
                            var jTokenElementCollection = elements.DeserializeJSON();

                            if (jTokenElementCollection.Type == JTokenType.Array)
                            {
                                foreach (JToken jTokenElemnet in jTokenElementCollection)
                                {
                                    string expressionLook = jTokenElemnet.GetJSAttributeValue(controlProperties.expressLook);
                                    string name = jTokenElemnet.GetJSAttributeValue(controlProperties.name);
                                    string indexNumber = jTokenElemnet.GetJSAttributeValue(controlProperties.index);

                                    // Elements with no expression are skipped. Each remaining leaf
                                    // takes its index from the element's own index attribute, so
                                    // skipped elements do not shift the other names.
                                    if (!String.IsNullOrEmpty(expressionLook))
                                    {
                                        // Name joins the element name and its index, so name
                                        // "Slice" with index "2" gives "Slice@2" and same-named
                                        // elements stay distinct; DisplayName keeps the bare name.
                                        CrossRefModel expressionLookControl = new CrossRefModel()
                                        {
                                            Name = name + "@" + indexNumber,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = expressionLook,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    DisplayName = name,
                                                    DisplayType = controlProperties.expressLook,
                                                    CrossRefType = CrossRefType.JSVariable
                                                }
                                            }
                                        };

                                        elementsControl.Children.Add(expressionLookControl);
                                    }
                                }
                            }

                            controlList.Add(elementsControl);
                        }

                        #endregion

                        break;
                    // Trend-chart case: same shape as the pie-chart case, built from the serials
                    // attribute.
                    case "LantaDex.WebHMI.TrendChart":

                        #region 特殊属性serials

                        string serials = jToken.GetJSAttributeValue(controlProperties.serials);
                        if (!String.IsNullOrEmpty(serials))
                        {
                            // Unlike the pie-chart group, this group's Name and DisplayName are
                            // the raw attribute name rather than a resource string.
                            CrossRefModel serialsControl = new CrossRefModel()
                            {
                                Name = controlProperties.serials,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = controlProperties.serials,
                                        DisplayType = controlProperties.serials

                                    }
                                }
                            };

                            var jTokenElementCollection = serials.DeserializeJSON();

                            if (jTokenElementCollection.Type == JTokenType.Array)
                            {

                                foreach (JToken jTokenElemnet in jTokenElementCollection)
                                {
                                    string expressionLook = jTokenElemnet.GetJSAttributeValue(controlProperties.expressLook);
                                    string name = jTokenElemnet.GetJSAttributeValue(controlProperties.name);
                                    string indexNumber = jTokenElemnet.GetJSAttributeValue(controlProperties.index);


                                    if (!String.IsNullOrEmpty(expressionLook))
                                    {
                                        // Same naming as the pie-chart elements: the element name,
                                        // "@", then the value of its index attribute.
                                        CrossRefModel expressionLookControl = new CrossRefModel()
                                        {
                                            Name = name + "@" + indexNumber,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = expressionLook,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    DisplayName = name,
                                                    DisplayType = controlProperties.expressLook,
                                                    CrossRefType = CrossRefType.JSVariable
                                                }
                                            }
                                        };


                                        serialsControl.Children.Add(expressionLookControl);
                                    }
                                }
                            }

                            controlList.Add(serialsControl);
                        }

                        #endregion

                        break;
                }
            }

            // An unmatched key, or a matched key whose attributes are empty, leaves the list empty
            // and returns null, which the caller treats as having no property nodes.
            if (controlList.Count <= 0)
            {
                return null;
            }
            return controlList;
        }

        #endregion Help Method

        #endregion
    }
}
