/*
 * Writes edited script text back into a window's script functions, event actions and faceplate
 * extend events, either in the window's serialized XML or in its loaded object tree. The XML
 * overloads find the element whose NamePath equals the cross-reference parent's path, then choose
 * a script collection or an action node by the model's Name or display name. The object overloads
 * walk the HMIPanel tree to the element whose NamePath equals the model's path, then set the
 * matching script, event or action. The ReplaceInfoModel overloads return false at once on a null
 * replaceInfo and otherwise take the same paths. Each Replace returns true once something has been
 * located and written.
 */
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Core;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIActions;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIWindows;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    public class WindowVariableActionReplaceImplement : IWindowVariableReplaceBase
    {
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            var elements = SearchAndReplaceHelper.GetChildrenXmlNodes(rootElement, "//*");
            return elements.Find(str =>
            {
                return crossRefModel.Parent.ModelInfo.ParentAbsolutePath.Equals(SearchAndReplaceHelper.GetAttributeValue(str, "@NamePath"));
            });
        }

        /// <summary>
        /// Writes the model's text into the XML: window script collections are matched per child
        /// function, and any other element is matched by its first action or extend event. Returns
        /// false when the element or target node is missing.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            var element = GetElementNode(crossRefModel, rootElement);
            if (element == null)
            {
                return false;
            }
            // These three names mark window-level script collections, whose entries are matched
            // one by one against crossRefModel.Children rather than by action display name.
            if (crossRefModel.Name.Equals("WindowProgrmaScript") || crossRefModel.Name.Equals("WindowShortcutScript") || crossRefModel.Name.Equals("WindowFunctions"))
            {
                //查找内部函数，单独处理
                XmlNodeList windowFunctions = null;
                // Each branch keeps scanning all child nodes, so if several carry the wanted name,
                // the last one's children are used.
                if (crossRefModel.Name.Equals("WindowProgrmaScript"))
                {
                    foreach (XmlNode	el in element.ChildNodes)
                    {
                        if (el.Name.Equals("HMIWindow.ChildScript"))
                        {
                            windowFunctions = el.ChildNodes;
                        }
                    }
                }
                else if(crossRefModel.Name.Equals("WindowFunctions"))
                {
                    foreach (XmlNode el in element.ChildNodes)
                    {
                        if (el.Name.Equals("HMIWindow.WindowFunctions"))
                        {
                            windowFunctions = el.ChildNodes;
                        }
                    }
                }
                else if(crossRefModel.Name.Equals("WindowShortcutScript"))
                {
                    foreach (XmlNode	el in element.ChildNodes)
                    {
                        if (el.Name.Equals("HMIWindow.ChildShortcutScript"))
                        {
                            windowFunctions = el.ChildNodes;
                        }
                    }
                }

                // A missing or empty collection means there is nothing to match, so nothing is
                // written.
                if (windowFunctions == null || windowFunctions.Count == 0)
                {
                    return false;
                }

                // For each child function the index restarts at 1. Only the first script node
                // whose name matches, ignoring case, is written, because of the break.
                foreach (var function in crossRefModel.Children)
                {
                    string name = function.Name;
                    int index = 1;
                    foreach (XmlNode	scriptChild in windowFunctions)
                    {
                        string funcName = SearchAndReplaceHelper.GetAttributeValue(scriptChild, "@FunName");
                        if (string.IsNullOrEmpty(funcName))
                        {
                            // Unnamed script nodes take a positional name from the loop index,
                            // which counts every node, named or not. For example, an unnamed third
                            // node is matched as "Program3".
                            funcName = "Program" + index;
                        }
                        if (string.Compare(name, funcName, true) == 0)
                        {
                            SearchAndReplaceHelper.SetAttributeValue(scriptChild, "@ScriptContent", function.ModelInfo.Text, null);
                            break;
                        }
                        index++;
                    }
                }
                // True is returned once the collection exists, even if no child function matched a
                // script node.
                return true;
            }
            
            // Each child node maps to its first matching action or extend event, or to null.
            // SkipWhile drops the leading nulls, so element [0] is the first child that produced a
            // match.
            var EventsAndAction = SearchAndReplaceHelper.GetChildrenXmlNodes(element).Select<XmlNode, XmlNode>(str =>
                {
                    // Action containers are recognised by an element name ending in "Actions".
                    if (str.Name.EndsWith("Actions"))
                    {
                        foreach (XmlNode	sNode in str.ChildNodes)
                        {
                            string name = "";
                            if (sNode.Name.Equals("HMIEvent"))
                            {
                                // An HMIEvent is compared by the display name of its EventName
                                // attribute; any other action is compared by the display name of
                                // its element name, which is its type name.
                                name = HMIActionManager.GetDisplayName(SearchAndReplaceHelper.GetAttributeValue(sNode, "@EventName"));
                            }
                            else
                            {
                                name = HMIActionManager.GetDisplayName(sNode.Name);
                            }
                            if (name.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayName))
                            {
                                return sNode;
                            }
                        }
                    }
                    else if (str.Name == "HMIFaceplateControl.ExtendEvents")
                    {
                        // A faceplate extend event is identified by its Id attribute equalling the
                        // model's State["Id"] as a string.
                        var eventNode = str.SelectNodes("//wpf:CustomInstanceEvent", FaceplateSearch.GetNamespaceManager(str.OwnerDocument.NameTable)).OfType<XmlElement>()
                            .FirstOrDefault(it => it.GetAttribute("Id") == crossRefModel.State["Id"].ToString());
                        if (eventNode != null)
                        {
                            return eventNode;
                        }
                    }

                    return null;
                })
                .SkipWhile(str => str == null)
                .ToList();
            // An empty list means no child yielded a match, so nothing is written.
            if (EventsAndAction.Count == 0)
            {
                return false;
            }
            // A matched CustomInstanceEvent holds its script on the first child of its first
            // InstanceAction element, so the text goes there and also onto the event's own
            // Expression.
            if (EventsAndAction[0].Name == "CustomInstanceEvent")
            {
                var ev = ((XmlElement)EventsAndAction[0]).GetElementsByTagName("CustomInstanceEvent.InstanceAction")[0].ChildNodes[0];
                SearchAndReplaceHelper.SetAttributeValue(ev, "@ScriptContent", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(ev, "@Script", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(ev, "@Expression", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@Expression", crossRefModel.ModelInfo.Text, null);
            }
            else
            {
                // The same text is written to ScriptContent, Script and Expression, so whichever
                // attribute this action type uses receives it.
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@ScriptContent", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@Script", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@Expression", crossRefModel.ModelInfo.Text, null);
            }
            return true;
        }

        /// <summary>
        /// Tries the window itself first, then each direct child, and stops at the first success.
        /// ReplaceElement also recurses into nested panels on its own.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            bool bFind = false;
            bFind = ReplaceElement(crossRefModel, window);
            if (bFind)
            {
                return bFind;
            }
            foreach (var item in window.Children)
            {
                bFind = ReplaceElement(crossRefModel, item);
                if (bFind)
                {
                    return bFind;
                }
            }
            return bFind;
        }

        /// <summary>
        /// Finds the element whose NamePath equals the model's ParentAbsolutePath, ignoring case,
        /// and writes the model's text into its scripts or actions, searching deeper through panel
        /// children. When replaceInfo is given, window program scripts get a single regex
        /// replacement instead of the full text. Recursive calls pass no replaceInfo.
        /// </summary>
        private bool ReplaceElement(CrossRefModel crossRefModel,HMIElement element,ReplaceInfoModel replaceInfo = null)
        {
            bool bFind = false;
            if (element.NamePath.Equals(crossRefModel.ModelInfo.ParentAbsolutePath,System.StringComparison.OrdinalIgnoreCase))
            {
                // A matched window is handled entirely here and returns without searching its
                // children. bFind is true if any script in any of the three collections matched.
                if (element is HMIWindow)
                {
                    HMIWindow winElement = element as HMIWindow;
                    if (winElement.ChildScript?.Count > 0 && crossRefModel.Name.Equals("WindowProgrmaScript"))
                    {
                        // Every script whose FunName matches some child function, ignoring case,
                        // is updated, not only the first.
                        foreach (var script in winElement.ChildScript)
                        {
                            string funName = script.FunName;
                            var func = crossRefModel.Children.Find(x => string.Compare(x.Name,funName,true) == 0);
                            if (func != null)
                            {
                                # region 实现替换
                                // replaceInfo.SearchContent is used as a regex pattern, and the
                                // count of 1 replaces only its first match in the script.
                                // IgnoreCase is added when the search is not case-sensitive.
                                if(replaceInfo != null && !replaceInfo.IsCaseSensitive)
                                {
                                    Regex rgx = new Regex(replaceInfo.SearchContent, RegexOptions.IgnoreCase);
                                    script.ScriptContent = rgx.Replace(script.ScriptContent, replaceInfo.ReplaceContent, 1);
                                }
                                else if (replaceInfo != null)
                                {
                                    Regex rgx = new Regex(replaceInfo.SearchContent);
                                    script.ScriptContent = rgx.Replace(script.ScriptContent, replaceInfo.ReplaceContent, 1);
                                }
                                else
                                {
                                    // Without replaceInfo the whole script is overwritten with the
                                    // model's text.
                                    script.ScriptContent = func.ModelInfo.Text;
                                }
                                #endregion
                                bFind = true;
                            }
                        }
                    }
                    //快捷键脚本
                    if (winElement.ChildShortcutScript?.Count > 0 && crossRefModel.Name.Equals("WindowShortcutScript"))
                    {
                        foreach (var script in winElement.ChildShortcutScript)
                        {
                            string funName = script.FunName;
                            var func = crossRefModel.Children.Find(x => string.Compare(x.Name, funName, true) == 0);
                            if (func != null)
                            {
                                script.ScriptContent = func.ModelInfo.Text;
                                bFind = true;
                            }
                        }
                    }
                    //内部函数脚本
                    if (winElement.WindowFunctions?.Count>0 && crossRefModel.Name.Equals("WindowFunctions"))
                    {
                        foreach (var script in winElement.WindowFunctions)
                        {
                            string funName = script.FunName;
                            var func = crossRefModel.Children.Find(x => string.Compare(x.Name, funName, true) == 0);
                            if (func != null)
                            {
                                script.ScriptContent = func.ModelInfo.Text;
                                bFind = true;
                            }
                        }
                    }
                    return bFind;
                }

                // Names with the "ExtendEvents$" prefix target a faceplate's extend events, which
                // are resolved by Id rather than through the action list.
                if (crossRefModel.Name.StartsWith("ExtendEvents$") && element is HMIFaceplateControl faceplateControl)
                    return ReplaceExtendEvent(crossRefModel, faceplateControl);

                // Only the first action whose display name matches is updated. If none matches,
                // control falls through to the panel search below.
                foreach (var action in element.Actions)
                {
                    if (action is HMIEvent)
                    {
                        // HMIEvents are compared by their own DisplayName, and other actions by
                        // the display name of their runtime type name.
                        if (!(action as HMIEvent).DisplayName.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayName))
                        {
                            continue;
                        }
                        (action as HMIEvent).Script = crossRefModel.ModelInfo.Text;
                        (action as HMIEvent).Expression = crossRefModel.ModelInfo.Text;
                        // bFind is still false at this point, so negating it gives true.
                        bFind = !bFind;
                        return bFind;
                    }
                    else
                    {
                        if (HMIActionManager.GetDisplayName(action.GetType().Name).Equals(crossRefModel.ModelInfo.TypeInfo.DisplayName))
                        {
                            // Non-event actions keep their script in Expression only.
                            action.Expression = crossRefModel.ModelInfo.Text;
                            bFind = !bFind;
                            return bFind;
                        }
                    }
                }
            }
            // When this element's path did not match, or nothing on it was updated, each child of
            // a panel is searched depth-first until one reports success.
            if (element is HMIPanel)
            {
                foreach (var child in (element as HMIPanel).Children)
                {
                    bFind = ReplaceElement(crossRefModel, child);
                    if (bFind)
                    {
                        return bFind;
                    }
                }
            }
            return bFind;
        }

        /// <summary>
        /// Finds the extend event whose Id equals State["Id"] as a string, and returns false if
        /// there is none. For an HMIEvent action the full text goes to Script, while both
        /// Expressions get only its first line.
        /// </summary>
        private bool ReplaceExtendEvent(CrossRefModel crossRefModel, HMIFaceplateControl fpt)
        {
            var fpEvent = fpt.ExtendEvents.OfType<CustomInstanceEvent>()
                .FirstOrDefault(it => it.Id == crossRefModel.State["Id"].ToString());
            if (fpEvent == null) return false;
            if (fpEvent.InstanceAction is HMIEvent ev)
            {
                ev.Script = crossRefModel.ModelInfo.Text;
                var lines = ev.Script.Split('\n');
                // Split always yields at least one element. For example, "a=1\nb=2" sets both
                // Expressions to "a=1".
                fpEvent.Expression = fpEvent.InstanceAction.Expression = lines.Length > 0 ? lines[0] : ev.Script;
            }
            else
            {
                // Any other action type gets the full text on both Expressions.
                fpEvent.Expression = fpEvent.InstanceAction.Expression = crossRefModel.ModelInfo.Text;
            }
            return true;
        }

        #region 实现替换功能
        /// <summary>
        /// Follows the XML Replace steps. Window script collections receive
        /// replaceInfo.ReplaceContent together with replaceInfo through SetAttributeValue, while
        /// actions and extend events still receive the model's full text.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement,ReplaceInfoModel replaceInfo)
        {
            // Without replacement details there is nothing to apply, so this returns false before
            // searching.
            if(replaceInfo == null) { return false; }
            var element = GetElementNode(crossRefModel, rootElement);
            if (element == null)
            {
                return false;
            }
            if (crossRefModel.Name.Equals("WindowProgrmaScript") || crossRefModel.Name.Equals("WindowShortcutScript") || crossRefModel.Name.Equals("WindowFunctions"))
            {
                //查找内部函数，单独处理
                XmlNodeList windowFunctions = null;
                if (crossRefModel.Name.Equals("WindowProgrmaScript"))
                {
                    foreach (XmlNode el in element.ChildNodes)
                    {
                        if (el.Name.Equals("HMIWindow.ChildScript"))
                        {
                            windowFunctions = el.ChildNodes;
                        }
                    }
                }
                else if (crossRefModel.Name.Equals("WindowFunctions"))
                {
                    foreach (XmlNode el in element.ChildNodes)
                    {
                        if (el.Name.Equals("HMIWindow.WindowFunctions"))
                        {
                            windowFunctions = el.ChildNodes;
                        }
                    }
                }
                else if (crossRefModel.Name.Equals("WindowShortcutScript"))
                {
                    foreach (XmlNode el in element.ChildNodes)
                    {
                        if (el.Name.Equals("HMIWindow.ChildShortcutScript"))
                        {
                            windowFunctions = el.ChildNodes;
                        }
                    }
                }

                if (windowFunctions == null || windowFunctions.Count == 0)
                {
                    return false;
                }

                foreach (var function in crossRefModel.Children)
                {
                    string name = function.Name;
                    int index = 1;
                    foreach (XmlNode scriptChild in windowFunctions)
                    {
                        string funcName = SearchAndReplaceHelper.GetAttributeValue(scriptChild, "@FunName");
                        if (string.IsNullOrEmpty(funcName))
                        {
                            // As in the other XML overload, unnamed nodes are matched under the
                            // positional names Program1, Program2 and so on, counted over all
                            // nodes in the collection.
                            funcName = "Program" + index;
                        }
                        if (string.Compare(name, funcName, true) == 0)
                        {
                            // Unlike the overload without replaceInfo, this passes the replacement
                            // content and the ReplaceInfoModel to the helper instead of the model
                            // text and null.
                            SearchAndReplaceHelper.SetAttributeValue(scriptChild, "@ScriptContent", replaceInfo.ReplaceContent,replaceInfo);
                            break;
                        }
                        index++;
                    }
                }
                return true;
            }
            // Same lookup as the other XML overload: the first child container that yields a
            // matching action or extend event with the model's Id decides which node is written.
            var EventsAndAction = SearchAndReplaceHelper.GetChildrenXmlNodes(element).Select<XmlNode, XmlNode>(str =>
                {
                    if (str.Name.EndsWith("Actions"))
                    {
                        foreach (XmlNode sNode in str.ChildNodes)
                        {
                            string name = "";
                            if (sNode.Name.Equals("HMIEvent"))
                            {
                                name = HMIActionManager.GetDisplayName(SearchAndReplaceHelper.GetAttributeValue(sNode, "@EventName"));
                            }
                            else
                            {
                                name = HMIActionManager.GetDisplayName(sNode.Name);
                            }
                            if (name.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayName))
                            {
                                return sNode;
                            }
                        }
                    }
                    else if (str.Name == "HMIFaceplateControl.ExtendEvents")
                    {
                        var eventNode = str.SelectNodes("//wpf:CustomInstanceEvent", FaceplateSearch.GetNamespaceManager(str.OwnerDocument.NameTable)).OfType<XmlElement>()
                            .FirstOrDefault(it => it.GetAttribute("Id") == crossRefModel.State["Id"].ToString());
                        if (eventNode != null)
                        {
                            return eventNode;
                        }
                    }

                    return null;
                })
                .SkipWhile(str => str == null)
                .ToList();
            if (EventsAndAction.Count == 0)
            {
                return false;
            }
            // Extend events and ordinary actions are written as in the overload without
            // replaceInfo, using crossRefModel.ModelInfo.Text.
            if (EventsAndAction[0].Name == "CustomInstanceEvent")
            {
                var ev = ((XmlElement)EventsAndAction[0]).GetElementsByTagName("CustomInstanceEvent.InstanceAction")[0].ChildNodes[0];
                SearchAndReplaceHelper.SetAttributeValue(ev, "@ScriptContent", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(ev, "@Script", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(ev, "@Expression", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@Expression", crossRefModel.ModelInfo.Text, null);
            }
            else
            {
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@ScriptContent", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@Script", crossRefModel.ModelInfo.Text, null);
                SearchAndReplaceHelper.SetAttributeValue(EventsAndAction[0], "@Expression", crossRefModel.ModelInfo.Text, null);
            }
            return true;
        }

        /// <summary>
        /// Same search order as the Replace overload without replaceInfo, but passes replaceInfo
        /// into ReplaceElement. This enables the single regex replacement on the window's own
        /// program scripts only, since ReplaceElement's recursive calls omit it.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            if (replaceInfo == null) { return false; }
            bool bFind = false;
            bFind = ReplaceElement(crossRefModel, window, replaceInfo);
            if (bFind)
            {
                return bFind;
            }
            foreach (var item in window.Children)
            {
                bFind = ReplaceElement(crossRefModel, item, replaceInfo);
                if (bFind)
                {
                    return bFind;
                }
            }
            return bFind;
        }
        #endregion
    }
}
