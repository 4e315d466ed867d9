/*
 * Builds a cross-reference tree of the script expressions used by animations in an HMI window,
 * either from a loaded panel object or from the window's XML document. The object path runs from
 * Search(HMIPanel) through GetAnimationCrossRefModel and the recursive
 * GetChildrenAnimationCrossRefModel into SearchAnimations and SearchAnalogValueStringAnimation.
 * The XML path runs from Search(XmlDocument) through the recursive ControlCrossRefModel into
 * SearchAnimationsByXml and SearchAnalogValueStringAnimationByXml. Each animation becomes an
 * object node holding an "Expression" leaf with the script text, and value-string animations add
 * an "ExpressionTable" node of "Item@n" leaves. Branches with no children are returned as null and
 * dropped, so only controls that carry animations appear; the SearchVariable overloads simply
 * forward to Search.
 */
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.Core.HMI.Core;
using DVStudio.Properties;
using DVStudio.Resources;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using SCADA.HMI.Windows.HMIAnimations;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Animation;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    ///// <summary>
    ///// 画面查找替换
    ///// </summary>
    [Obsolete("使用AnimationSearchUtils.Search", false)]
    public class AnimationSearchImplement : IWindowSearchBase
    {
        /// <summary>
        /// 画面中的所有动态
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <returns></returns>
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            // The root node has no name or ModelInfo; the window's own animations are attached
            // directly under it, while each child control gets its own named subtree.
            var windowVariableCrossRefModel = new CrossRefModel();
            var animationCrossRefModel = GetAnimationCrossRefModel(hmiWindow);
            if (animationCrossRefModel !=null)
            {
                foreach (var crossRef in animationCrossRefModel)
                {
                    windowVariableCrossRefModel.Children.Add(crossRef);
                }
            }
            // Only the direct children are walked here; deeper nesting is handled by the recursion
            // inside GetChildrenAnimationCrossRefModel, and children with no animations anywhere
            // come back null and are skipped.
            foreach (var item in hmiWindow.Children)
            {
                var childControlCrossRef = GetChildrenAnimationCrossRefModel(item);
                if (childControlCrossRef != null)
                {
                    windowVariableCrossRefModel.Children.Add(childControlCrossRef);
                }
            }
            return windowVariableCrossRefModel;
        }

        private readonly HMITextAnimation  _HMITextAnimation = new HMITextAnimation();

        /// <summary>
        /// 控件的所有动态
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private CrossRefModelCollection GetAnimationCrossRefModel(HMIElement element)
        {
            // Collects a flat list from three sources in a fixed order: extend-property
            // animations, then faceplate custom and custom-variable animations, then ordinary
            // expression animations. Because SearchAnimations skips names already in the
            // collection, an earlier source wins over a later one with the same name. Returns null
            // instead of an empty collection so callers can test for null alone.
            if (element == null)
            {
                return null;
            }

            CrossRefModelCollection actionCrossRefModel = new CrossRefModelCollection();
            var extendProperty = element as ISupportExtendProperty;
            
            if (extendProperty != null)
            {
                var animationCrossRefModel = GetExtendAnimationCrossRefModel(extendProperty);
                if (animationCrossRefModel != null)
                {
                    // Only the children of the returned wrapper are taken, so the
                    // "ExtendPropertyAnimations" wrapper and its display name do not reach this
                    // list; each per-property node is added flat next to the other animations.
                    actionCrossRefModel.AddRange(animationCrossRefModel.Children.OfType<CrossRefModel>());
                }
            }
            var faceplateControl = element as HMIFaceplateControl;
            if (faceplateControl != null)
            {
                // Names get the "CustomAnimations$" prefix, so a custom animation named Blink
                // becomes "CustomAnimations$Blink", and the animation's Id is stored in the node's
                // State; the custom-variable call below does the same with its own prefix and
                // CustomVariableId.
                SearchAnimations(faceplateControl.CustomAnimations.OfType<HMICustomInstanceAnimation>(), actionCrossRefModel, a => a.CustomAnimation.Name, a => a.CustomAnimation.Name, (a, animationRef) => { animationRef.State["Id"] = a.Id; }, "CustomAnimations");
                SearchAnimations(faceplateControl.CustomVariableAnimations.OfType<HMICustomVariableAnimation>(), actionCrossRefModel, a => a.Variable.Name, a => a.Variable.Name, (a, animationRef) => { animationRef.State["CustomVariableId"] = a.CustomVariableId; }, "CustomVariableAnimations");
            }
            if (element.Animations != null)
            {
                // OfType skips any animation that is not an HMIExpressionAnimation. The node name
                // is the runtime type name, so if one element has two animations of the same type,
                // only the first is kept by the duplicate-name check.
                SearchAnimations(element.Animations.OfType<HMIExpressionAnimation>(), actionCrossRefModel,
                    a => a.GetType().Name,
                    a => HMIAnimationManager.GetDisplayName(a.GetType().Name));
            }

            if (actionCrossRefModel.Count == 0)
            {
                return null;
            }
            else
            {
                return actionCrossRefModel;
            }
        }

        /// <summary>
        /// Wraps one node per extend-property animation, named after its PropertyName, under an
        /// "ExtendPropertyAnimations" group. Returns null when the element is null, when the
        /// collection is null, or when it is empty. The group's display name depends on whether the
        /// element is a faceplate control, and a null resource string becomes "".
        /// </summary>
        private CrossRefModel GetExtendAnimationCrossRefModel(ISupportExtendProperty element)
        {
            if (element == null)
            {
                return null;
            }

            if (element.ExtendPropertyAnimations != null)
            {
                var extendAnimationModel = new CrossRefModel()
                {
                    Name = "ExtendPropertyAnimations",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayName = element is HMIFaceplateControl ?  LantaDex.HMI.AnimationEditor.Resources.Resource.Fpt_Animation1 ?? "" : LantaDex.HMI.AnimationEditor.Resources.Resource.ExtendPropertyAnimation ?? "",
                            DisplayType = "ExtendPropertyAnimations",
                        }
                    }
                };
                // The foreach casts every entry to HMIExtendPropertyAnimation, so the collection
                // is expected to hold only that type; an entry of another type would throw
                // InvalidCastException.
                foreach (HMIExtendPropertyAnimation animation in element.ExtendPropertyAnimations)
                {
                    var animationCrossRefModel = new CrossRefModel()
                    {
                        Name = animation.PropertyName,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = animation.PropertyName,
                                DisplayType = "Animation",
                            }
                        }
                    };
                    // IsObj false marks this as a leaf whose Text holds the script, and
                    // CrossRefType.Script classifies it as a script reference.
                    var expressionModel = new CrossRefModel()
                    {
                        Name = "Expression",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = ((HMIExpressionAnimation)animation).Expression,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = Resource.Expression,
                                DisplayType = "Animation",
                                CrossRefType = CrossRefType.Script
                            }
                        }
                    };
                    animationCrossRefModel.Children.Add(expressionModel);

                    extendAnimationModel.Children.Add(animationCrossRefModel);
                }

                // Reached only when ExtendPropertyAnimations exists but is empty.
                if (extendAnimationModel.Children.Count == 0)
                {
                    return null;
                }
                else
                {
                    return extendAnimationModel;
                }
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 所有子控件的动态
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private CrossRefModel GetChildrenAnimationCrossRefModel(HMIElement element)
        {
            // Builds the subtree for one control, named after element.Name, and recurses through
            // HMIPanel children so nested groups become nested control nodes.
            var controlAnimationCrossRefModel = new CrossRefModel()
            { Name = element.Name, ModelInfo = new ModelInfo() { IsObj = true, TypeInfo = new TypeInfo() { DisplayName = element.Name, DisplayType = "Control" } } };
            var animationCrossRefModel = GetAnimationCrossRefModel(element);
            if (animationCrossRefModel != null)
            {
                foreach (var crossRef in animationCrossRefModel)
                {
                    controlAnimationCrossRefModel.Children.Add(crossRef);
                }
            }
            // Only HMIPanel elements are descended into; the children of any other element type
            // are not visited.
            if (element is HMIPanel)
            {
                foreach (var item in (element as HMIPanel).Children)
                {
                    var childControlCrossRef = GetChildrenAnimationCrossRefModel(item);
                    if (childControlCrossRef != null)
                    {
                        controlAnimationCrossRefModel.Children.Add(childControlCrossRef);
                    }
                }
            }
            // Prunes empty branches. For example, a panel holding a button with no animations and
            // a text with one animation yields a panel node with a single child, the text node;
            // the button is dropped.
            if (controlAnimationCrossRefModel.Children.Count == 0)
            {
                return null;
            }
            else
            {
                return controlAnimationCrossRefModel;
            }
        }

        /// <summary>
        /// Turns each animation into a node with an "Expression" leaf and adds it to the
        /// collection. namePrefix, when given, is joined to the name with "$". fillState lets the
        /// caller store extra identifying data in the node's State.
        /// </summary>
        private void SearchAnimations<T>(IEnumerable<T> animations, CrossRefModelCollection controlCrossRefModel, Func<T, string> getName, Func<T, string> getDisplayName, Action<T, CrossRefModel> fillState = null, string namePrefix = null) where T : HMIExpressionAnimation
        {
            foreach (var animation in animations)
            {
                var animationCrossRefModel = new CrossRefModel()
                {
                    Name = namePrefix == null ? getName(animation) : namePrefix + "$" + getName(animation),
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo() { DisplayName = getDisplayName(animation), DisplayType = "Animation" }
                    }
                };
                var expressionModel = new CrossRefModel()
                {
                    Name = "Expression",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = false,
                        Text = animation.Expression,
                        TypeInfo = new TypeInfo() { DisplayName = Resource.Expression, DisplayType = "Animation", CrossRefType = CrossRefType.Script }
                    }
                };
                // The Expression leaf is added first, so it precedes any ExpressionTable node
                // added by the block below.
                animationCrossRefModel.Children.Add(expressionModel);
                {
                    var avsa = animation as HMIAnalogValueStringAnimation;
                    if (avsa != null)
                    {
                        SearchAnalogValueStringAnimation(avsa, animationCrossRefModel);
                    }
                    else
                    {
                        // For a custom instance animation, the wrapped InstanceAnimation is
                        // checked, so its value-string table is also collected.
                        var a = animation as HMICustomInstanceAnimation;
                        if (a != null)
                        {
                            var avsa1 = a.InstanceAnimation as HMIAnalogValueStringAnimation;
                            if (avsa1 != null)
                            {
                                SearchAnalogValueStringAnimation(avsa1, animationCrossRefModel);
                            }

                        }
                    }

                }
                // fillState runs after the children are built, but before the duplicate check, so
                // it also runs for nodes that are then discarded.
                if (fillState != null)
                {
                    fillState(animation, animationCrossRefModel);
                }
                // The code treats a null from the name indexer as "not present". When an entry
                // with the same name already exists, the new node is discarded, so the first
                // animation with a given name wins.
                if (controlCrossRefModel[animationCrossRefModel.Name] == null)
                {
                    controlCrossRefModel.Add(animationCrossRefModel);
                }
            }
        }

        /// <summary>
        /// 搜索数据字典变量
        /// </summary>
        /// <param name="avsa"></param>
        /// <param name="actionCrossRefModel"></param>
        private void SearchAnalogValueStringAnimation(HMIAnalogValueStringAnimation avsa, CrossRefModel actionCrossRefModel)
        {           
            // Adds an ExpressionTable node only when the table has rows. The table is added
            // whenever any row exists, even if no row is an expression, in which case the node is
            // left empty.
            if (avsa.ExpressionTable.Count > 0)
            {
                var tableCrossRefModel = new CrossRefModel()
                {
                    Name = "ExpressionTable",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo() { DisplayName = "ExpressionTable", DisplayType = "ExpressionTable" }
                    }
                };
                // index counts every row, not only expression rows, so names keep table positions.
                // For example, rows [text, expression, expression] yield Item@1 and Item@2.
                var index = 0;
                foreach (var item in avsa.ExpressionTable)
                {
                    // Each row is cast to HMIDiscreteItem. Only rows whose Value is a DisplayItem
                    // of type Expression produce a leaf.
                    var displayItem = ((HMIDiscreteItem)item).Value as DisplayItem;
                    if (displayItem != null && displayItem.Type == DisplayItemType.Expression)
                    {
                        var itemCrossRefModel = new CrossRefModel()
                        {
                            Name = "Item@" + index,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                Text = displayItem.Value,
                                TypeInfo = new TypeInfo() { DisplayName = "Item@" + index, DisplayType = "DisplayItem", CrossRefType = CrossRefType.Script }
                            }
                        };
                        tableCrossRefModel.Children.Add(itemCrossRefModel);
                    }
                    index++;
                }
                actionCrossRefModel.Children.Add(tableCrossRefModel);
            }
        }

        /// <summary>
        /// Returns string.Empty both when the XPath matches nothing and when the match has an empty
        /// value, so callers only need an IsNullOrEmpty test.
        /// </summary>
        string GetAttributeValue(XmlNode xmlNode, string xpath)
        {
            var selectSingleNode = xmlNode.SelectSingleNode(xpath);
            if (selectSingleNode != null && !string.IsNullOrEmpty(selectSingleNode.Value))
            {
                return selectSingleNode.Value;
            }
            else
            {
                return string.Empty;
            }
        }

        #region XML

        /// <summary>
        /// XML counterpart of Search(HMIPanel). It walks the root element's direct child elements,
        /// handles "ChildScript" nodes apart, skips "MenuItems" nodes, and treats every other node
        /// as a possible control.
        /// </summary>
        public CrossRefModel Search(XmlDocument document)
        {
            var windowVariableCrossRefModel = new CrossRefModel();
            var childNodes = document.DocumentElement.SelectNodes("*");
            if (childNodes != null && childNodes.Count > 0)
            {
                foreach (XmlNode childControlNode in childNodes)
                {
                    if (childControlNode.Name.EndsWith("ChildScript"))
                    {
                        var scriptCrossRefModel = new CrossRefModel() { Name = Resource.WindowVariableAnimationSearh_WindowScript };
                        scriptCrossRefModel.ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo() { DisplayName = Resource.WindowVariableAnimationSearh_WindowScript, DisplayType = "WindowScript" }
                        };
                        //获取所有当前画面的脚本
                        foreach (XmlNode item in childControlNode)
                        {
                            var functionCrossRef = new CrossRefModel() { Name = SearchAndReplaceHelper.GetAttributeValue(item, "@FunName").Trim() };
                            functionCrossRef.ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                Text = item.SelectSingleNode("@ScriptContent").Value.ToString(),
                                TypeInfo = new TypeInfo() { DisplayName = SearchAndReplaceHelper.GetAttributeValue(item, "@FunName").Trim(), DisplayType = "WindowScript", CrossRefType = CrossRefType.WindowScript }
                            };
                        }
                    }
                    else if (!childControlNode.Name.EndsWith("MenuItems"))//不获取菜单项的内容
                    {
                        // A node without a NamePath attribute, or one with no animations beneath
                        // it, comes back null and is not added.
                        var childControlCrossRef = ControlCrossRefModel(childControlNode);
                        if (childControlCrossRef != null)
                        {
                            // If Add throws, the catch checks whether an existing child has the
                            // same name. If one does, a warning naming the window file and the
                            // control is logged and the loop continues without the new node. Any
                            // other failure is logged as an error and the whole search returns
                            // null.
                            try
                            {
                                windowVariableCrossRefModel.Children.Add(childControlCrossRef);
                            }
                            catch (Exception e)
                            {
                                bool isReapeat = false;
                                foreach (CrossRefModel model in windowVariableCrossRefModel.Children)
                                {
                                    if (String.Equals(model.Name, childControlCrossRef.Name))
                                    {
                                        isReapeat = true;
                                        // The window name comes from the document's BaseURI:
                                        // slashes are normalised, the last path segment is taken,
                                        // and everything from its first dot on is dropped, so a
                                        // URI ending in /Windows/Main.xml gives "Main".
                                        string[] names = document.BaseURI.Replace('/', '\\').Split('\\');
                                        string name = names.LastOrDefault();
                                        CoreLogger.Warn(name.Split('.').FirstOrDefault() + " " + Resource.RepeatedControlName + " " + model.Name);
                                    }
                                }
                                if (!isReapeat)
                                {
                                    CoreLogger.Error(e);
                                    return null;
                                }
                            }
                        }
                    }
                }
            }

            return windowVariableCrossRefModel;
        }
        /// <summary>
        /// 控件的动态
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CrossRefModel ControlCrossRefModel(XmlNode node)
        {
            var controlName = GetAttributeValue(node as XmlNode, "@NamePath");
            if (!string.IsNullOrEmpty(controlName))
            {
                // Keeps the text after the last dot and trims it, so "Window1.Group1.Button1"
                // becomes "Button1". With no dot, LastIndexOf returns -1 and Remove(0, 0) keeps
                // the whole name.
                controlName = controlName.Remove(0, controlName.LastIndexOf('.') + 1).Trim();
                var controlAnimationCrossRefModel = new CrossRefModel()
                {
                    Name = controlName,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo() { DisplayName = controlName, DisplayType = "Control" }
                    }
                };

                if (node.HasChildNodes)
                {
                    // 获取控件配置的动态
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        // Child elements are dispatched by name: animation collections,
                        // extend-property collections, and the two faceplate collections. The
                        // faceplate names do not end with ".Animations" or
                        // ".ExtendPropertyAnimations", so they reach their own branches.
                        if (item.Name.EndsWith(".Animations"))//子控件不包含Animations
                        {
                            if (item.HasChildNodes)
                            {
                                SearchAnimationsByXml(controlAnimationCrossRefModel, item.ChildNodes,
                                    n => n.Name,
                                    n => HMIAnimationManager.GetDisplayName(n.Name));
                            }
                        }
                        else if (item.Name.EndsWith(".ExtendPropertyAnimations"))
                        {
                            if (item.HasChildNodes)
                            {
                                // Extend-property animations are named and displayed by their
                                // PropertyName attribute.
                                SearchAnimationsByXml(controlAnimationCrossRefModel, item.ChildNodes,
                                    n => ((XmlElement)n).GetAttribute("PropertyName"),
                                    n => ((XmlElement)n).GetAttribute("PropertyName"));
                            }
                        }
                        else if (item.Name == "HMIFaceplateControl.CustomAnimations" && item.HasChildNodes)
                        {
                            // FaceplateSearch resolves the name of each entry. A null result makes
                            // SearchAnimationsByXml skip that entry, and the Id attribute is
                            // copied into State, matching the object path's "CustomAnimations$"
                            // naming.
                            SearchAnimationsByXml(controlAnimationCrossRefModel, item.ChildNodes, n => FaceplateSearch.GetOrAddCustomAnimationFromSearchContext((XmlElement)n), n => FaceplateSearch.GetOrAddCustomAnimationFromSearchContext((XmlElement)n), (a, animationRef) => { animationRef.State["Id"] = a.GetAttribute("Id"); }, "CustomAnimations");
                        }
                        else if (item.Name == "HMIFaceplateControl.CustomVariableAnimations" && item.HasChildNodes)
                        {
                            SearchAnimationsByXml(controlAnimationCrossRefModel, item.ChildNodes, n => FaceplateSearch.GetOrAddCustomVarFromSearchContext((XmlElement)n), n => FaceplateSearch.GetOrAddCustomVarFromSearchContext((XmlElement)n), (a, animationRef) => { animationRef.State["CustomVariableId"] = a.GetAttribute("CustomVariableId"); }, "CustomVariableAnimations");
                        }
                        else if (!item.Name.EndsWith(".Actions"))
                        {
                            var childCrossRefModel = ControlCrossRefModel(item);
                            if (childCrossRefModel != null)
                            {
                                controlAnimationCrossRefModel.Children.Add(childCrossRefModel);
                            }
                        }
                    }
                }
                if (controlAnimationCrossRefModel.Children.Count == 0)
                {
                    return null;
                }
                else
                {
                    return controlAnimationCrossRefModel;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// XML mirror of SearchAnimations, producing the same node shapes and the same "$" name
        /// prefixing from attribute data instead of objects.
        /// </summary>
        private void SearchAnimationsByXml(CrossRefModel controlCrossRefModel, XmlNodeList animationNodes, Func<XmlNode, string> getName, Func<XmlNode, string> getDisplayName, Action<XmlElement, CrossRefModel> fillState = null, string namePrefix = null)
        {
            foreach (XmlNode item in animationNodes)
            {
                var animationName = getName(item);
                // A null name skips the node entirely, before its Expression attribute is read.
                if (animationName != null)
                {
                    var animationCrossRefModel = new CrossRefModel()
                    {
                        Name = namePrefix == null ? animationName : namePrefix + "$" + animationName,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo() { DisplayName = getDisplayName(item), DisplayType = "Animation" }
                        }
                    };
                    var expressionCrossRefModel = new CrossRefModel()
                    {
                        Name = "Expression",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = item.SelectSingleNode("@Expression").Value,
                            TypeInfo = new TypeInfo() { DisplayName = Resource.Expression, DisplayType = "Animation", CrossRefType = CrossRefType.Script }
                        }
                    };
                    // Dispatch is by element name. For a custom instance animation, only the first
                    // descendant HMIAnalogValueStringAnimation element found is used for the
                    // table.
                    if (item.Name == "HMIAnalogValueStringAnimation")
                    {
                        SearchAnalogValueStringAnimationByXml(animationCrossRefModel, (XmlElement)item);
                    }
                    else if (item.Name == "HMICustomInstanceAnimation")//获取自定义动态的ValueString
                    {
                        XmlNodeList analogValueStrings = ((XmlElement)item).GetElementsByTagName("HMIAnalogValueStringAnimation");
                        if (analogValueStrings != null && analogValueStrings.Count > 0)
                        {
                            SearchAnalogValueStringAnimationByXml(animationCrossRefModel, (XmlElement)analogValueStrings[0]);
                        }
                    }
                    if (fillState != null)
                    {
                        fillState((XmlElement)item, animationCrossRefModel);
                    }
                    // Here the Expression leaf is added after any ExpressionTable, the reverse of
                    // the object path's child order.
                    animationCrossRefModel.Children.Add(expressionCrossRefModel);
                    // Same first-wins rule as the object path: a node whose name is already among
                    // the control's children is dropped.
                    if (controlCrossRefModel.Children[animationCrossRefModel.Name] == null)
                    {
                        controlCrossRefModel.Children.Add(animationCrossRefModel);
                    }
                }
            }
        }

        private void SearchAnalogValueStringAnimationByXml(CrossRefModel controlAnimationCrossRefModel, XmlElement node)
        {
            // GetElementsByTagName searches all descendants, not only direct children, so
            // DisplayItem elements nested anywhere under the animation are included.
            XmlNodeList displayItems = node.GetElementsByTagName("DisplayItem");
            if (displayItems.Count > 0)
            {
                CrossRefModel tableCrossRefModel = new CrossRefModel()
                {
                    Name = "ExpressionTable",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo() { DisplayName = "ExpressionTable", DisplayType = "ExpressionTable" }
                    }
                };
                int index = 0;
                foreach (XmlElement displayItem in displayItems)
                {
                    // The Type attribute is compared with the enum member's name as text, so the
                    // match is exact and case-sensitive.
                    if (displayItem.GetAttribute("Type") == DisplayItemType.Expression.ToString())
                    {
                        var value = displayItem.GetAttribute("Value");
                        var itemExpression = value;
                        CrossRefModel itemCrossRefModel = new CrossRefModel()
                        {
                            Name = "Item@" + index,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                Text = itemExpression,
                                TypeInfo = new TypeInfo() { DisplayName = "Item@" + index, DisplayType = "DisplayItem", CrossRefType = CrossRefType.Script }
                            }
                        };
                        tableCrossRefModel.Children.Add(itemCrossRefModel);
                    }
                    // As in the object path, the index advances for every DisplayItem, so item
                    // names reflect positions among all items.
                    index++;
                }
                controlAnimationCrossRefModel.Children.Add(tableCrossRefModel);
            }
        }
        #endregion

        /// <summary>
        /// Same result as Search(XmlDocument).
        /// </summary>
        public CrossRefModel SearchVariable(XmlDocument document)
        {
            return Search(document);
        }

        /// <summary>
        /// Same result as Search(HMIPanel).
        /// </summary>
        public CrossRefModel SearchVariable(HMIPanel hmiPanel)
        {
            return Search(hmiPanel);
        }
    }
}
