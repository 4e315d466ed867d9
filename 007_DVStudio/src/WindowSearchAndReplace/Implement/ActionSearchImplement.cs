/*
 * Builds a tree of cross-reference entries for every script and action expression in an HMI
 * window, either from the live object model (HMIPanel) or from the window's XML form
 * (XmlDocument). On the object path, Search(HMIPanel) gathers the window-level script groups
 * through GetActionCrossRefModel and then recurses into child controls with
 * GetChildrenActionCrossRefModel, which drops controls that have no actions anywhere below them.
 * On the XML path, Search(XmlDocument) routes each top-level element: script sections go to
 * XmlNode overloads that rebuild the script collections and hand them to the object-path builders,
 * and everything else goes to the recursive ControlCrossRefModel. Leaf entries carry the script or
 * expression in ModelInfo.Text and are typed Event or Expression; control entries have IsObj set
 * and only group their children. The class keeps no fields, so calls share no state, and the
 * SearchVariable overloads only forward to Search.
 */
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Core;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIActions;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.HMI.Windows.HMIWindows.WindowFunction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// Implements the window search interface; every method builds fresh CrossRefModel objects and
    /// returns them, so each call is independent of earlier ones.
    /// </summary>
    public class ActionSearchImplement : IWindowSearchBase
    {
        #region hmi无xml属性搜索
        /// <summary>
        /// The root entry has no name and gets the panel's own action groups as direct children,
        /// followed by one subtree per child element; children whose subtree holds no actions come
        /// back null and are skipped.
        /// </summary>
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            CrossRefModel modelCrossRefModel = new CrossRefModel();
            // If the panel is an HMIWindow, this yields its program, shortcut and function script
            // groups; for a plain panel, it yields the panel's own expression actions.
            var actionCrossRefModels = GetActionCrossRefModel(hmiWindow);
            if (actionCrossRefModels != null)
            {
                foreach (var item in actionCrossRefModels)
                {
                    modelCrossRefModel.Children.Add(item);
                }
            }
            foreach (var item in hmiWindow.Children)
            {
                var childrenActionCrossRefModel = GetChildrenActionCrossRefModel(item);
                if (childrenActionCrossRefModel != null)
                {
                    modelCrossRefModel.Children.Add(childrenActionCrossRefModel);
                }
            }
            return modelCrossRefModel;
        }

        /// <summary>
        /// Returns null for a null element, for a window with no non-empty script collection, for a
        /// non-window element whose Actions is null, and for one where nothing was collected, so
        /// callers can treat null as "nothing to show".
        /// </summary>
        private CrossRefModelCollection GetActionCrossRefModel(HMIElement element)
        {
            if (element == null)
            {
                return null;
            }

            CrossRefModelCollection actionsCrossRefModels = new CrossRefModelCollection();

            // For windows, only the three script collections are read and the element's Actions
            // list is not examined; the groups are added in the order program, shortcut, function.
            if (element is HMIWindow)
            {
                var hmiPanel = element as HMIWindow;

                // 窗口程序脚本
                if (hmiPanel.ChildScript != null && hmiPanel.ChildScript.Count > 0)
                {
                    actionsCrossRefModels.Add(GetProgramScriptCrossRefModel(hmiPanel.ChildScript));
                }

                // 快捷脚本
                if (hmiPanel.ChildShortcutScript != null && hmiPanel.ChildShortcutScript.Count > 0)
                {
                    actionsCrossRefModels.Add(GetShortctScriptCrossRefModel(hmiPanel.ChildShortcutScript));
                }
                //窗口函数
                if (hmiPanel.WindowFunctions != null && hmiPanel.WindowFunctions.Count > 0)
                {
                    actionsCrossRefModels.Add(GetWindowFunctionCrossRefModel(hmiPanel.WindowFunctions));
                }
                if (actionsCrossRefModels.Count == 0)
                {
                    return null;
                }
                return actionsCrossRefModels;
            }
            if (element.Actions != null)
            {
                // Faceplate extended events and ordinary actions share this collection, so
                // SearchAction's duplicate-name check runs across both sets.
                var actions = new CrossRefModelCollection();

                // Both name callbacks return the custom event's name, and the "ExtendEvents"
                // prefix makes entries such as "ExtendEvents$Clicked"; the stored Id lets the
                // entry be tied back to its CustomInstanceEvent. This runs even when
                // element.Actions is empty, because the count check below is separate.
                if (element is HMIFaceplateControl)
                {
                    var hmi = (HMIFaceplateControl)element;
                    SearchActions(hmi.ExtendEvents.OfType<CustomInstanceEvent>(), actions,
                        (a) => ((CustomInstanceEvent)a).CustomEvent.Name, (a) => ((CustomInstanceEvent)a).CustomEvent.Name,
                        (a, actioneRef) =>
                            {
                                // Called only when SearchAction actually added the entry, so a
                                // dropped duplicate never receives an Id.
                                actioneRef.State["Id"] = ((CustomInstanceEvent)a).Id;
                            }, "ExtendEvents");
                }
                if (element.Actions.Count > 0)
                {
                    // HMIEvent entries are named by their DisplayName; other actions are named by
                    // their type name passed through HMIActionManager.GetDisplayName. Because
                    // names must be unique in the collection, two actions of the same type on one
                    // element yield only the first.
                    SearchActions(element.Actions.OfType<HMIExpressionAction>(), actions,
                        (a) => (a as HMIEvent)?.DisplayName,
                        (a) => HMIActionManager.GetDisplayName(a.GetType().Name));
                }

                if (actions.Count == 0)
                {
                    return null;
                }

                return actions;
            }

            return null;
        }

        /// <summary>
        /// 获取窗口程序脚本交叉引用模型
        /// </summary>
        /// <param name="windowScriptCollection"></param>
        /// <returns></returns>
        private CrossRefModel GetProgramScriptCrossRefModel(HMIWindowScriptCollection windowScriptCollection)
        {
            // One group node holds an entry per program script, with the script text in
            // ModelInfo.Text.
            var windowProgrmaScript = new CrossRefModel
            {
                Name = "WindowProgrmaScript",
                ModelInfo = new ModelInfo
                {
                    IsObj = false,
                    TypeInfo = new TypeInfo
                    {
                        DisplayName = Resources.Resource.WindowScitptTypeName_WindowProgram,
                        DisplayType = "Event",
                        CrossRefType = CrossRefType.Event
                    }
                }
            };
            // The counter starts at 1 and advances for every script, named or not. Scripts "Init",
            // "", "" therefore become "Init", "Program2", "Program3".
            int num = 1;
            foreach (var item in windowScriptCollection)
            {
                string name = item.FunName;
                // Only program scripts get a generated name; shortcut scripts and window functions
                // keep FunName as it is, even when it is empty.
                if (string.IsNullOrEmpty(name))
                {
                    name = "Program" + num;
                }

                var childModelCrossRef = new CrossRefModel
                {
                    Name = name,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = item.ScriptContent,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = name,
                            DisplayType = "Event",
                            CrossRefType = CrossRefType.Event
                        }
                    }
                };
                windowProgrmaScript.Children.Add(childModelCrossRef);
                num++;
            }
            return windowProgrmaScript;
        }

        /// <summary>
        /// 获取窗口快捷脚本交叉引用模型
        /// </summary>
        /// <param name="windowShortcutScriptCollection"></param>
        /// <returns></returns>
        private CrossRefModel GetShortctScriptCrossRefModel(HMIWindowShortcutScriptCollection windowShortcutScriptCollection)
        {
            // Same shape as the program-script group, but with no fallback name, so an empty
            // FunName gives an entry with an empty name.
            var windowShortcutScript = new CrossRefModel
            {
                Name = "WindowShortcutScript",
                ModelInfo = new ModelInfo
                {
                    IsObj = false,
                    TypeInfo = new TypeInfo
                    {
                        DisplayName = Resources.Resource.WindowScitptTypeName_ShortcutProgram,
                        DisplayType = "Event",
                        CrossRefType = CrossRefType.Event
                    }
                }
            };
            foreach (var item in windowShortcutScriptCollection)
            {
                var childModelCrossRef = new CrossRefModel
                {
                    Name = item.FunName,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = item.ScriptContent,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = item.FunName,
                            DisplayType = "Event",
                            CrossRefType = CrossRefType.Event
                        }
                    }
                };
                windowShortcutScript.Children.Add(childModelCrossRef);
            }
            return windowShortcutScript;
        }

        /// <summary>
        /// 获取窗口函数脚本交叉引用模型
        /// </summary>
        /// <param name="windowFunctionCollection"></param>
        /// <returns></returns>
        private CrossRefModel GetWindowFunctionCrossRefModel(HMIWindowFunctionCollection windowFunctionCollection)
        {
            // Window functions take their group caption from the SCADA resource set rather than
            // this project's resources; each child is shaped the same way as a shortcut script.
            var windowFunctionScript = new CrossRefModel
            {
                Name = "WindowFunctions",
                ModelInfo = new ModelInfo
                {
                    IsObj = false,
                    TypeInfo = new TypeInfo
                    {
                        DisplayName = SCADA.HMI.Windows.Resources.Resource.WinFunc,
                        DisplayType = "Event",
                        CrossRefType = CrossRefType.Event
                    }
                }
            };
            foreach (var item in windowFunctionCollection)
            {
                var childModelCrossRef = new CrossRefModel
                {
                    Name = item.FunName,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = item.ScriptContent,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = item.FunName,
                            DisplayType = "Event",
                            CrossRefType = CrossRefType.Event
                        }
                    }
                };
                windowFunctionScript.Children.Add(childModelCrossRef);
            }
            return windowFunctionScript;
        }

        /// <summary>
        /// 获取子集合控件动作交叉引用模型
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private CrossRefModel GetChildrenActionCrossRefModel(HMIElement element)
        {
            // The control node has IsObj set and no CrossRefType, so it works only as a container
            // for the action entries and nested controls below it.
            var rootCrossRefModel = new CrossRefModel
            {
                Name = element.Name,
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo
                    {
                        DisplayName = element.Name,
                        DisplayType = "Control"
                    }
                }
            };
            // A child that is itself an HMIWindow contributes its script groups here, the same way
            // the top-level window does.
            var actionCrossRefModels = GetActionCrossRefModel(element);
            if (actionCrossRefModels != null)
            {
                foreach (var item in actionCrossRefModels)
                {
                    rootCrossRefModel.Children.Add(item);
                }
            }
            // Nested panels are walked depth first, and each nested control keeps its own node, so
            // the tree mirrors the control hierarchy.
            if (element is HMIPanel)
            {
                foreach (var item in (element as HMIPanel).Children)
                {
                    var childrenActionCrossRefModel = GetChildrenActionCrossRefModel(item);
                    if (childrenActionCrossRefModel != null)
                    {
                        rootCrossRefModel.Children.Add(childrenActionCrossRefModel);
                    }
                }
            }
            // This pruning means only controls with at least one action somewhere in their subtree
            // appear in the result.
            if (rootCrossRefModel.Children.Count == 0)
            {
                return null;
            }
            return rootCrossRefModel;
        }

        /// <summary>
        /// Turns each action into an entry through SearchAction. A CustomInstanceEvent is unwrapped
        /// to its InstanceAction for the text and type, but the name callbacks still receive the
        /// wrapper, which is where the custom event name lives.
        /// </summary>
        private void SearchActions(IEnumerable<HMIExpressionAction> actions, CrossRefModelCollection actionCrossRefModelCollection,
            Func<HMIExpressionAction, String> getEventName, Func<HMIExpressionAction, String> getActionName,
            Action<HMIExpressionAction, CrossRefModel> fillState = null, string namePrefix = null)
        {
            foreach (var action in actions)
            {
                CustomInstanceEvent customInstanceEvent = action as CustomInstanceEvent;
                if (customInstanceEvent != null)
                {
                    // SearchAction returns null when an entry with the same name already exists,
                    // and in that case fillState is skipped.
                    CrossRefModel slotRef = SearchAction(customInstanceEvent.InstanceAction, actionCrossRefModelCollection,
                        getEventName.Invoke(action), getActionName.Invoke(action), namePrefix);
                    if (slotRef != null && fillState != null)
                    {
                        fillState.Invoke(action, slotRef);
                    }
                }
                else
                {
                    // For plain actions the returned entry is not needed, because no state is
                    // filled in.
                    SearchAction(action, actionCrossRefModelCollection, getEventName.Invoke(action),
                        getActionName.Invoke(action), namePrefix);
                }
            }
        }

        /// <summary>
        /// An HMIEvent gives an Event entry whose text is its Script. Any other action gives an
        /// Expression entry whose text is its Expression. Both use DisplayType "Event".
        /// </summary>
        private CrossRefModel SearchAction(HMIExpressionAction action, CrossRefModelCollection actionCrossRefModelCollection,
            string eventName, string actionName, string namePrefix)
        {
            CrossRefModel actionCrossRefModel;
            if (action is HMIEvent)
            {
                actionCrossRefModel = new CrossRefModel
                {
                    Name = namePrefix == null ? eventName : (namePrefix + "$" + eventName),
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = ((HMIEvent)action).Script,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = eventName,
                            DisplayType = "Event",
                            CrossRefType = CrossRefType.Event
                        }
                    }
                };
            }
            else
            {
                actionCrossRefModel = new CrossRefModel
                {
                    Name = namePrefix == null ? actionName : (namePrefix + "$" + actionName),
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = action.Expression,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = actionName,
                            DisplayType = "Event",
                            CrossRefType = CrossRefType.Expression
                        }
                    }
                };
            }
            // The collection is looked up by name and returns null when the name is absent, so the
            // first entry with a given name wins and later ones are discarded, with null returned
            // to the caller.
            if (actionCrossRefModelCollection[actionCrossRefModel.Name] == null)
            {
                actionCrossRefModelCollection.Add(actionCrossRefModel);
                return actionCrossRefModel;
            }
            return null;
        }


        #endregion

        #region hmi有xml属性搜索

        /// <summary>
        /// Evaluates the XPath relative to the given node and returns an empty string when the node
        /// is missing or its value is empty, so callers never see null. Only ControlCrossRefModel
        /// uses this copy; the script readers call SearchAndReplaceHelper.GetAttributeValue.
        /// </summary>
        private string GetAttributeValue(XmlNode xmlNode, string xpath)
        {
            XmlNode node = xmlNode.SelectSingleNode(xpath);
            if (node != null && !string.IsNullOrEmpty(node.Value))
            {
                return node.Value;
            }
            return string.Empty;
        }
        /// <summary>
        /// Examines only the direct element children of the document element. Suffix matching lets
        /// property-element names such as "HMIWindow.ChildScript" match whatever prefix precedes
        /// them.
        /// </summary>
        public CrossRefModel Search(XmlDocument document)
        {
            CrossRefModel modelCrossRefModel = new CrossRefModel();
            XmlNodeList childNodeList = document.DocumentElement.SelectNodes("*");
            if (childNodeList != null && childNodeList.Count != 0)
            {
                foreach (XmlNode child in childNodeList)
                {
                    // Menu item sections are skipped entirely, so their contents never appear in
                    // the result.
                    if (!child.Name.EndsWith("MenuItems"))
                    {
                        if (child.Name.EndsWith("ChildScript"))
                        {
                            //窗口程序脚本
                            CrossRefModel childScriptCrossRefModel = GetProgramScriptCrossRefModel(child);
                            // Unlike the object path, a script section is added even when it has
                            // no entries, which produces an empty group node.
                            modelCrossRefModel.Children.Add(childScriptCrossRefModel);
                        }
                        else if (child.Name.EndsWith("ChildShortcutScript"))
                        {
                            //窗口快捷脚本
                            CrossRefModel childShortcutScriptCrossRefModel = GetShortctScriptCrossRefModel(child);
                            modelCrossRefModel.Children.Add(childShortcutScriptCrossRefModel);
                        }
                        else if (child.Name.EndsWith("WindowFunctions"))
                        {
                            //窗口函数脚本
                            CrossRefModel childWindowFunctionScriptCrossRefModel = GetWindowFunctionCrossRefModel(child);
                            modelCrossRefModel.Children.Add(childWindowFunctionScriptCrossRefModel);
                        }
                        else
                        {
                            //搜索控件动作表达式
                            CrossRefModel crossModel = ControlCrossRefModel(child);
                            if (crossModel != null)
                            {
                                modelCrossRefModel.Children.Add(crossModel);
                            }
                        }
                    }
                    
                }
            }
            return modelCrossRefModel;
        }

        /// <summary>
        /// 获取窗口程序脚本交叉引用模型
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CrossRefModel GetProgramScriptCrossRefModel(XmlNode node)
        {
            // Each child node becomes a script object with a trimmed FunName and ScriptContent,
            // then goes to the collection overload, so the XML and object paths produce the same
            // tree shape, including the "ProgramN" fallback names.
            var windowScriptCollection = new HMIWindowScriptCollection();

            foreach (XmlNode childNode in node)
            {
                string funName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@FunName").Trim();
                string scriptContent = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ScriptContent").Trim();
                var HMIWindowScript = new HMIWindowScript
                {
                    FunName = funName,
                    ScriptContent = scriptContent
                };
                windowScriptCollection.Add(HMIWindowScript);
            }
            return GetProgramScriptCrossRefModel(windowScriptCollection);
        }

        /// <summary>
        /// 获取窗口快捷脚本交叉引用模型
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CrossRefModel GetShortctScriptCrossRefModel(XmlNode node)
        {
            // Rebuilds the shortcut scripts from their FunName and ScriptContent attributes and
            // reuses the collection overload; empty names stay empty, as on the object path.
            var windowShortcutScriptCollection = new HMIWindowShortcutScriptCollection();

            foreach (XmlNode childNode in node)
            {
                string funName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@FunName").Trim();
                string scriptContent = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ScriptContent").Trim();
                var hmiWinScript = new HMIWindowShortcutScript
                {
                    FunName = funName,
                    ScriptContent = scriptContent
                };
                windowShortcutScriptCollection.Add(hmiWinScript);
            }
            return GetShortctScriptCrossRefModel(windowShortcutScriptCollection);
        }

        /// <summary>
        /// 获取窗口函数交叉引用模型
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CrossRefModel GetWindowFunctionCrossRefModel(XmlNode node)
        {
            // Rebuilds the window functions from their attributes in the same way and reuses the
            // collection overload.
            var windowFunctionCollection = new HMIWindowFunctionCollection();

            foreach (XmlNode childNode in node)
            {
                string funName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@FunName").Trim();
                string scriptContent = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ScriptContent").Trim();
                var hmiWinFunction = new HMIWindowFunction
                {
                    FunName = funName,
                    ScriptContent = scriptContent
                };
                windowFunctionCollection.Add(hmiWinFunction);
            }
            return GetWindowFunctionCrossRefModel(windowFunctionCollection);
        }
        /// <summary>
        /// 转化脚本交叉引用模型
        /// </summary>
        /// <returns></returns>
        private CrossRefModelCollection ScriptCrossRefModel(XmlNode node)
        {
            // Builds a flat collection of script entries straight from the XML and returns null
            // when nothing was added.
            var crossModelCollection = new CrossRefModelCollection();
            // The counter starts at 0 and counts every child node, so an unnamed first entry is
            // "Program0", whereas the collection-based builder would name it "Program1".
            int num = 0;
            foreach (XmlNode childNode in node)
            {
                CrossRefModel childModelCrossRef = new CrossRefModel
                {
                    Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@FunName").Trim(),

                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = childNode.SelectSingleNode("@ScriptContent").Value.ToString(),
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@FunName").Trim(),
                            DisplayType = "Event",
                            CrossRefType = CrossRefType.Event
                        }
                    }
                };
                // The generated name is written to both Name and DisplayName, so the entry shows
                // the same label in both places.
                if (string.IsNullOrEmpty(childModelCrossRef.Name))
                {
                    childModelCrossRef.Name = "Program" + num;
                    childModelCrossRef.ModelInfo.TypeInfo.DisplayName = "Program" + num;
                }
                if (childModelCrossRef != null && !string.IsNullOrEmpty(childModelCrossRef.Name))
                {
                    crossModelCollection.Add(childModelCrossRef);
                }
                num++;

            }
            if (crossModelCollection.Count == 0)
            {
                return null;
            }
            return crossModelCollection;

        }

        /// <summary>
        /// 转化控件交叉引用模型
        /// </summary>
        /// <returns></returns>
        private CrossRefModel ControlCrossRefModel(XmlNode node)
        {
            // Nodes without a NamePath attribute return null straight away, and none of their
            // descendants are examined.
            string memberPath = GetAttributeValue(node, "@NamePath");
            if (!string.IsNullOrEmpty(memberPath))
            {
                // Keeps only the text after the last dot, so "Window1.Panel1.Button1" becomes
                // "Button1". With no dot, LastIndexOf gives -1, the count becomes 0 and nothing is
                // removed.
                memberPath = memberPath.Remove(0, memberPath.LastIndexOf('.') + 1).Trim();

                CrossRefModel controlCrossRefModel = new CrossRefModel
                {
                    Name = memberPath,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = memberPath,
                            DisplayType = "Control"
                        }
                    }
                };

                if (node.HasChildNodes)
                {
                    foreach (XmlNode child1 in node.ChildNodes)
                    {
                        // Property elements whose names end in ".Actions" hold the control's
                        // action entries, one child element per action.
                        if (child1.Name.EndsWith(".Actions"))
                        {
                            if (child1.HasChildNodes)
                            {
                                foreach (XmlNode child2 in child1.ChildNodes)
                                {
                                    // An HMIEvent element is named from its EventName attribute
                                    // through HMIActionManager and carries its Script attribute as
                                    // text.
                                    if (child2.Name.Equals("HMIEvent"))
                                    {
                                        string actionName = HMIActionManager.GetDisplayName(child2.SelectSingleNode("@EventName").Value);

                                        CrossRefModel actionControl = new CrossRefModel
                                        {
                                            Name = actionName,
                                            ModelInfo = new ModelInfo
                                            {
                                                IsObj =false,
                                                Text = child2.SelectSingleNode("@Script").Value,
                                                TypeInfo = new TypeInfo
                                                {
                                                    DisplayName = actionName,
                                                    DisplayType = "Event",
                                                    CrossRefType = CrossRefType.Event
                                                }
                                            }
                                        };
                                        controlCrossRefModel.Children.Add(actionControl);
                                    }
                                    else
                                    {
                                        // Any other action element is named from its element name,
                                        // which is the action type, through HMIActionManager. A
                                        // missing Expression attribute gives empty text. No
                                        // duplicate-name check is made here, so two actions of the
                                        // same type both appear.
                                        XmlNode expressionNode = child2.SelectSingleNode("@Expression");
                                        CrossRefModel actionControl = new CrossRefModel
                                        {
                                            Name = HMIActionManager.GetDisplayName(child2.Name),
                                            ModelInfo = new ModelInfo
                                            {
                                                IsObj = false,
                                                Text = expressionNode != null ? expressionNode.Value : string.Empty,
                                                TypeInfo = new TypeInfo
                                                {
                                                    DisplayName = HMIActionManager.GetDisplayName(child2.Name),
                                                    DisplayType = "Event",
                                                    CrossRefType = CrossRefType.Expression
                                                }
                                            }
                                        };
                                        controlCrossRefModel.Children.Add(actionControl);
                                    }
                                }
                            }
                        }
                        else if (child1.Name.Equals("HMIFaceplateControl.ExtendEvents") && child1.HasChildNodes)
                        {
                            SearchFaceplateActionsByXml(child1, controlCrossRefModel, (a, actionRef) =>
                            {
                                actionRef.State["Id"] = a.GetAttribute("Id");
                            }
                            );
                        }
                        else if (!child1.Name.EndsWith(".Animations"))
                        {
                            //递归搜索子节点中的控件动作
                            CrossRefModel actionCrossModel = ControlCrossRefModel(child1);
                            if (actionCrossModel != null)
                            {
                                controlCrossRefModel.Children.Add(actionCrossModel);
                            }
                        }
                    }
                }
                // The same pruning as on the object path applies: a control without any action
                // entries or nested controls is not reported.
                if (controlCrossRefModel.Children.Count == 0)
                {
                    return null;
                }
                return controlCrossRefModel;
            }
            return null;
        }

        /// <summary>
        /// Finds every CustomInstanceEvent.InstanceAction element at any depth under the
        /// ExtendEvents node, resolves its parent CustomInstanceEvent to an event name through
        /// FaceplateSearch, and adds one entry per name under the control node.
        /// </summary>
        private void SearchFaceplateActionsByXml(XmlNode child1, CrossRefModel controlCrossRefModel, Action<XmlElement, CrossRefModel> fillState)
        {
            // The "wpf" prefix in the XPath below only resolves through this namespace manager,
            // which is built on the document's own name table.
            var nsmgr = FaceplateSearch.GetNamespaceManager(child1.OwnerDocument.NameTable);
            foreach (XmlNode node in child1.SelectNodes(".//wpf:CustomInstanceEvent.InstanceAction", nsmgr))
            {
                if (node.HasChildNodes)
                {
                    // A null result means no event name could be resolved for this instance, and
                    // the action is skipped.
                    string instanceAction = FaceplateSearch.GetOrAddCustomEventFromSearchContext((XmlElement)node.ParentNode);
                    if (instanceAction != null)
                    {
                        // Only the first child node of InstanceAction is read, so each instance
                        // contributes at most one entry.
                        XmlNode child2 = node.ChildNodes[0];
                        if (child2.Name.Equals("HMIEvent"))
                        {
                            CrossRefModel actionControl = new CrossRefModel
                            {
                                Name = "ExtendEvents" + "$" + instanceAction,
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    Text = child2.SelectSingleNode("@Script").Value,
                                    TypeInfo = new TypeInfo
                                    {
                                        DisplayName = instanceAction,
                                        DisplayType = "Event",
                                        CrossRefType = CrossRefType.Event
                                    }
                                }
                            };

                            // State is filled before the duplicate check, so an entry that is then
                            // discarded also gets its Id; only the first entry with a given name
                            // is added.
                            fillState.Invoke((XmlElement)node.ParentNode, actionControl);
                            if (controlCrossRefModel.Children[actionControl.Name] == null)
                            {
                                controlCrossRefModel.Children.Add(actionControl);
                            }
                        }
                        else
                        {
                            // Non-event actions become Expression entries; a missing Expression
                            // attribute gives empty text.
                            XmlNode expressionNode = child2.SelectSingleNode("@Expression");
                            CrossRefModel actionControl = new CrossRefModel
                            {
                                Name = "ExtendEvents" + "$" + instanceAction,
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    Text = expressionNode != null ? expressionNode.Value : string.Empty,
                                    TypeInfo = new TypeInfo
                                    {
                                        DisplayName = instanceAction,
                                        DisplayType = "Event",
                                        CrossRefType = CrossRefType.Expression
                                    }
                                }
                            };
                            fillState.Invoke((XmlElement)node.ParentNode, actionControl);
                            // Children is looked up by name as on the object path, so a second
                            // instance that resolves to the same event name is dropped.
                            if (controlCrossRefModel.Children[actionControl.Name] == null)
                            {
                                controlCrossRefModel.Children.Add(actionControl);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Variable search uses the same tree as a plain search, because the scripts and
        /// expressions are where variables are referenced.
        /// </summary>
        public CrossRefModel SearchVariable(XmlDocument document)
        {
            return Search(document);
        }

        /// <summary>
        /// Forwards to the object-model search, so both SearchVariable overloads return the same
        /// trees as Search.
        /// </summary>
        public CrossRefModel SearchVariable(HMIPanel hmiPanel)
        {
            return Search(hmiPanel);
        }
    }
}
