/*
 * Collects script and expression references from a web window's events and from the animations and
 * events of every named control, including controls nested inside other controls. Search first
 * reads the window-level events array. It then passes the children text to
 * CrossRefModelCollection, which builds one control node per named entry and recurses into that
 * entry's own children attribute. Attribute values that hold collections are JSON text and are
 * parsed with DeserializeJSON at each level. Event scripts are typed as script text and animation
 * expressions as JS variables; "@" suffixes in node names keep repeated entries apart.
 */
using System;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.Common;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Search;
using Newtonsoft.Json.Linq;

namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Search
{
    public class WebAnimationAndEventSearchImplement : IWebWindowSearchBase
    {
        #region Member

        /// <summary>
        /// Source of every attribute name read from the JSON and of the DisplayType strings written
        /// on nodes.
        /// </summary>
        private WebControlProperty controlProperties;

        #endregion

        #region Ctor 
        public WebAnimationAndEventSearchImplement()
        {
            controlProperties=new WebControlProperty();
        }
        #endregion
        #region IWebWindowSearchBase 成员

        public CrossRefModel Search(JToken jToken)
        {
            // Root returned to the caller; it holds the window event nodes first and then the
            // control nodes, and it is empty rather than null when nothing is found.
            CrossRefModel animationAndEventSearchCrossRef = new CrossRefModel();

            #region 事件

            // Window-level events: each event entry carries an items collection, and each item
            // that has both a function name and a script becomes one leaf.
            string eventJSData = jToken.GetJSAttributeValue(controlProperties.events);
            if (!String.IsNullOrEmpty(eventJSData))
            {
                var jTokenEvents = eventJSData.DeserializeJSON();

                if (jTokenEvents.Type == JTokenType.Array)
                {
                    foreach (JToken jTokenEvent in jTokenEvents)
                    {
                        // The items attribute is JSON text nested inside the event entry, so it is
                        // parsed a second time here.
                        var jTokenItems = jTokenEvent.GetJSAttributeValue(controlProperties.items).DeserializeJSON();

                        if (jTokenItems.Type == JTokenType.Array)
                        {
                            // Counts every item, skipped ones included, so each name stays tied to
                            // its item's position: items [valid, no script, valid] for function
                            // "f" give "f@0" and "f@2".
                            int m = 0;
                            foreach (JToken jTokenItem in jTokenItems)
                            {
                                string name = jTokenItem.GetJSAttributeValue(controlProperties.functionName);
                                string vbScript = jTokenItem.GetJSAttributeValue(controlProperties.vbScript);

                                // Both the function name and the script must be present; an item
                                // missing either produces no node but still advances the counter.
                                if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(vbScript))
                                {
                                    // Typed as script text rather than a JS variable, so the whole
                                    // script is the searchable text; DisplayType is the items
                                    // attribute name.
                                    CrossRefModel events = new CrossRefModel()
                                    {
                                        Name = name + "@" + m,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = vbScript,
                                            TypeInfo = new TypeInfo()
                                            {
                                                DisplayName = name,
                                                DisplayType = controlProperties.items,
                                                CrossRefType = CrossRefType.ScriptText
                                            }
                                        }
                                    };

                                    animationAndEventSearchCrossRef.Children.Add(events);
                                }

                                m++;
                            }
                        }

                    }
                }
            }

            #endregion

            #region 名称（用于转跳界面中搜索到名称）

            // Second pass over the window's children; the control nodes are appended after the
            // window event nodes in the same root.
            string jsData = jToken.GetJSAttributeValue(controlProperties.children);
            if (!String.IsNullOrEmpty(jsData))
            {
                var tempList = CrossRefModelCollection(jsData);

                if (tempList != null)
                {
                    foreach (var temp in tempList)
                    {
                        animationAndEventSearchCrossRef.Children.Add(temp);
                    }
                }

            }

            #endregion

            return animationAndEventSearchCrossRef;
        }

        #endregion

        #region Help Method

        #region 多控件信息

        /// <summary>
        /// 搜索WebWindow中控件动画效果CrossRefModel集合（多控件多变量类型）
        /// </summary>
        private CrossRefModelCollection CrossRefModelCollection(string jsData)
        {
            // Builds control nodes for one children array and recurses into nested children. It
            // returns null when the text is not an array, when no entry has a name, or when an
            // exception is thrown inside the loop.
            CrossRefModelCollection list = new CrossRefModelCollection();
            var jTokenControl = jsData.DeserializeJSON();
            if (jTokenControl.Type == JTokenType.Array)
            {
                // An exception in this loop is logged and drops every node built at this level. An
                // exception thrown while a nested call builds its nodes is caught in that call,
                // which returns null, so this level keeps its other nodes.
                try
                {
                    foreach (JToken jTokenCtl in jTokenControl)
                    {
                        // All four attributes are read before the name check, but only named
                        // entries use them.
                        string name = jTokenCtl.GetJSAttributeValue(controlProperties.name);
                        string animations = jTokenCtl.GetJSAttributeValue(controlProperties.animations);
                        string events = jTokenCtl.GetJSAttributeValue(controlProperties.events);
                        string children = jTokenCtl.GetJSAttributeValue(controlProperties.children);

                        // Unnamed entries are skipped together with their animations, events and
                        // nested children.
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

                            if (!String.IsNullOrEmpty(animations))
                            {
                                var jTokenAnimations = animations.DeserializeJSON();

                                if (jTokenAnimations.Type == JTokenType.Array)
                                {
                                    foreach (JToken jTokenAnimation in jTokenAnimations)
                                    {
                                        // Each animation entry contributes a type, a base
                                        // expression and an optional expression table given as
                                        // JSON text.
                                        string animationType = jTokenAnimation.GetJSAttributeValue(controlProperties.type);
                                        string animationBaseData = jTokenAnimation.GetJSAttributeValue(controlProperties.vbExpression);
                                        string animationExpressTable = jTokenAnimation.GetJSAttributeValue(controlProperties.expressionTable);

                                        // An animation needs both a type and a base expression;
                                        // without them its expression table is not read either.
                                        if (!String.IsNullOrEmpty(animationType) && !String.IsNullOrEmpty(animationBaseData))
                                        {
                                            // Name is the animation type alone, so two animations
                                            // of the same type on one control produce nodes with
                                            // equal names.
                                            CrossRefModel animationControl = new CrossRefModel()
                                            {
                                                Name = animationType,
                                                ModelInfo = new ModelInfo()
                                                {
                                                    IsObj = false,
                                                    Text = animationBaseData,
                                                    TypeInfo = new TypeInfo()
                                                    {
                                                        DisplayName = animationType,
                                                        DisplayType = controlProperties.animations,
                                                        CrossRefType = CrossRefType.JSVariable
                                                    }
                                                }
                                            };

                                            nameControl.Children.Add(animationControl);

                                            #region 表达式值

                                            // The expression table is optional; when present it
                                            // becomes a sibling group node added after the
                                            // animation's own node.
                                            if (!String.IsNullOrEmpty(animationExpressTable))
                                            {
                                                var jTokenValues = animationExpressTable.DeserializeJSON();

                                                // For animation type T, Name is T, "@", then the
                                                // animations attribute name, and DisplayName is the
                                                // expressionTable attribute name, "@", then T.
                                                CrossRefModel expressTable =new CrossRefModel()
                                                                    {
                                                                        Name = animationType + "@" + controlProperties.animations,
                                                                        ModelInfo = new ModelInfo()
                                                                                    {
                                                                                        IsObj = false,
                                                                                        TypeInfo = new TypeInfo()
                                                                                                   {
                                                                                                       DisplayName = controlProperties.expressionTable+"@" + animationType,
                                                                                                       DisplayType = controlProperties.expressionTable
                                                                                                   }
                                                                                    }
                                                                    };
                                                // The group node is attached only when the table
                                                // parses to an array, and it is attached even if no
                                                // row yields an item.
                                                if (jTokenValues.Type == JTokenType.Array)
                                                {
                                                    // Row counter; like the event counter, it advances
                                                    // for every row, so item names follow row positions.
                                                    int i = 0;
                                                    foreach (JToken jTokenValue in jTokenValues)
                                                    {
                                                        // Each row's value is itself JSON text holding a
                                                        // vbExpression, so it is parsed again and only that
                                                        // expression is kept.
                                                        string value=jTokenValue.GetJSAttributeValue(controlProperties.value);
                                                        if (!String.IsNullOrEmpty(value))
                                                        {
                                                            string vbexpression=value.DeserializeJSON().GetJSAttributeValue(controlProperties.vbExpression);
                                                            if (!String.IsNullOrEmpty(vbexpression))
                                                            {
                                                                // Name uses "Item@" plus the row number, while
                                                                // DisplayName uses "Item" plus the number without
                                                                // "@": row 3 gives "Item@3" and "Item3".
                                                                CrossRefModel item = new CrossRefModel()
                                                                                     {
                                                                                         Name ="Item"+"@"+i,
                                                                                         ModelInfo =new ModelInfo()
                                                                                                    {
                                                                                                        IsObj = false,
                                                                                                        Text = vbexpression,
                                                                                                        TypeInfo = new TypeInfo()
                                                                                                                   {
                                                                                                                       DisplayName ="Item"+ i,
                                                                                                                       DisplayType = controlProperties.value,
                                                                                                                       CrossRefType = CrossRefType.JSVariable
                                                                                                                   }
                                                                                                    }
                                                                                     };

                                                                expressTable.Children.Add(item);
                                                            }
                                                        }

                                                        i++;
                                                    }

                                                    nameControl.Children.Add(expressTable);
                                                }
                                            }

                                            #endregion
                                        }
                                    }
                                }
                            }

                            // Control events: one leaf for each event that has both a type and a
                            // script, typed as script text.
                            if (!String.IsNullOrEmpty(events))
                            {
                                var jTokenEvents = events.DeserializeJSON();

                                if (jTokenEvents.Type == JTokenType.Array)
                                {
                                    foreach (JToken jTokenEvent in jTokenEvents)
                                    {
                                        string eventType = jTokenEvent.GetJSAttributeValue(controlProperties.type);
                                        // Unlike window events, control events hold the script
                                        // directly on the event entry rather than in a nested
                                        // items collection.
                                        string baseData = jTokenEvent.GetJSAttributeValue(controlProperties.vbScript);
                                        if (!String.IsNullOrEmpty(eventType) && !String.IsNullOrEmpty(baseData))
                                        {
                                            CrossRefModel eventControl = new CrossRefModel()
                                            {
                                                Name = eventType,
                                                ModelInfo = new ModelInfo()
                                                {
                                                    IsObj = false,
                                                    Text = baseData,
                                                    TypeInfo = new TypeInfo()
                                                    {
                                                        DisplayName = eventType,
                                                        DisplayType = controlProperties.events,
                                                        CrossRefType = CrossRefType.ScriptText
                                                    }
                                                }
                                            };

                                            nameControl.Children.Add(eventControl);
                                        }
                                    }
                                }

                            }

                            // Recursion into the nested children text, so controls inside
                            // containers appear under their parent's node.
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

                            // The parent node is added only after its animations, events and
                            // nested children are attached.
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

            // An empty result is reported as null, which callers treat the same way as a logged
            // failure.
            if (list.Count <= 0)
            {
                return null;
            }

            return list;
        }

        #endregion 多控件信息

        #endregion
    }
}
