/*
 * Builds a cross-reference tree of control names for window search, from either a live HMIPanel or
 * the window's XmlDocument. The panel path recurses through nested panels, adds a leaf for each
 * non-panel element that has a NamePath, and prunes panels with no such leaves. The XML path
 * recurses through child nodes, skips a few top-level node kinds, and adds a node for every
 * element with a non-empty NamePath attribute. Each leaf is named after the last dot-separated
 * segment of its NamePath, and the full path is kept in ParentAbsolutePath. The SearchVariable
 * overloads forward to Search, and no state is shared between calls.
 */
using LantaDex.HMI.Core.HMI.Core;
using DVStudio.WindowSearchAndReplace.Helper;
using SCADA.HMI.Windows.HMIWindows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using DVStudio.Resources;
using DIAView.Common.CrossReferenceModel.Model;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Search
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of searches; each call builds a fresh
    /// tree.
    /// </summary>
    public class ControlNameSearchImplement : IWindowSearchBase
    {
        /// <summary>
        /// The returned root carries no name or type of its own and only collects top-level
        /// subtrees. An empty window, or one whose elements all lack a NamePath, gives a root with
        /// no children rather than null.
        /// </summary>
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            //创造该节点对应关系的mode
            var rootModel = new CrossRefModel();

            //遍历全部的子节点Children
            foreach (LantaDex.HMI.Core.HMI.Core.HMIElement element in hmiWindow.Children)
            {
                // Null means the element, and everything beneath it, produced no control leaf, so
                // it is left out of the tree.
                var childrenNode = GetChildrenControlCrossRefModel(element);
                if (childrenNode != null)
                {
                    rootModel.Children.Add(childrenNode);
                }
            }
            return rootModel;
        }

        /// <summary>
        /// Appends ":" plus the suffix to DisplayType only while it has no colon, so the suffix is
        /// added at most once. Example: "Control" with "Button" becomes "Control:Button", and a
        /// later call with "Label" leaves it unchanged.
        /// </summary>
        private void SetelEmentCrossRefModel(ref CrossRefModel elementCrossRefModel,string str)
        {
            // DisplayType must be non-null here, or Contains throws.
            if (!elementCrossRefModel.ModelInfo.TypeInfo.DisplayType.Contains(":"))
            {
                elementCrossRefModel.ModelInfo.TypeInfo.DisplayType = elementCrossRefModel.ModelInfo.TypeInfo.DisplayType + ":" + str;
            }
        }

        /// <summary>
        /// Returns either a panel node holding the leaves found beneath it, or a single leaf for a
        /// non-panel element. It returns null when a panel has no contributing descendants or an
        /// element has no NamePath. Panel nodes use element.Name and the untrimmed NamePath, while
        /// leaves use only the last path segment.
        /// </summary>
        private CrossRefModel GetChildrenControlCrossRefModel(HMIElement element)
        {
            // This node is built up front but is returned only for panels. The non-panel branch
            // returns its own leaf instead.
            var nodeCrossRefModel = new CrossRefModel
            {
                Name = element.Name,
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = element.NamePath,
                    Text = element.Name,
                    TypeInfo = new TypeInfo
                    {
                        CrossRefType = CrossRefType.TerminalNode,
                        DisplayName = element.Name,
                        DisplayType = "Control"
                    }
                }
            };

            // Panels are containers: only their descendants become leaves, and the panel node
            // itself just groups them.
            if (element is HMIPanel)
            {
                foreach (LantaDex.HMI.Core.HMI.Core.HMIElement element1 in (element as HMIPanel).Children)
                {
                    // Recursion has no depth limit, so deeply nested panels produce an equally
                    // deep tree.
                    var childrenNode = GetChildrenControlCrossRefModel(element1);
                    if (childrenNode != null)
                    {
                        nodeCrossRefModel.Children.Add(childrenNode);
                    }
                }
            }
            else
            {
                // Non-panel elements are identified by their full dotted NamePath, not by
                // element.Name.
                string controlName = element.NamePath;
                if (!string.IsNullOrEmpty(controlName))
                {
                    // Keeps the full path before trimming, so the leaf still records where the
                    // control sits in the window.
                    string currentIdName = controlName;
                    // Keeps only the text after the last dot. Example: "Window1.Group1.Button1"
                    // has its last dot at index 14, so Remove(0, 15) leaves "Button1". With no
                    // dot, LastIndexOf gives -1, Remove(0, 0) removes nothing, and the whole path
                    // is kept.
                    controlName = controlName.Remove(0, controlName.LastIndexOf('.') + 1).Trim();
                    var terminalCrossRefModel = new CrossRefModel
                    {
                        Name = controlName,
                        ModelInfo = new ModelInfo
                        {
                            IsObj = true,
                            ParentAbsolutePath = currentIdName,
                            Text = controlName,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = controlName,
                                DisplayType = "Control"
                            }
                        }
                    };
                    // Leaves never have children here, because only panels are recursed into.
                    return terminalCrossRefModel;
                }
                // An element without a NamePath contributes nothing, even though it may have a
                // Name.
                return null;
            }

            // Prunes panels whose subtree held no leaf, so empty or name-less groups do not show
            // up as dead branches in the results.
            if (0 == nodeCrossRefModel.Children.Count)
            {
                return null;
            }
            return nodeCrossRefModel;
        }

        /// <summary>
        /// Walks the immediate children of the document's root element. DocumentElement is null for
        /// a document with no root, so a loaded window document is required.
        /// </summary>
        public CrossRefModel Search(XmlDocument document)
        {
            //创造该节点对应关系的mode
            var rootModel = new CrossRefModel();

            //遍历全部的子节点Children
            XmlNodeList xnl = document.DocumentElement.ChildNodes;
            // With no child nodes the loop is skipped and an empty root is returned, matching the
            // empty-window case of the panel overload.
            if (xnl != null && 0 != xnl.Count)
            {
                foreach (XmlNode node in xnl)
                {
                    // Top-level nodes whose names end with these suffixes are not searched, and
                    // nothing nested inside them appears. The checks are case-sensitive, and only
                    // ".Actions" and ".Animations" require the preceding dot. This filter applies
                    // only at this level and is not repeated during recursion.
                    if (node.Name.EndsWith("ChildScript") || 
                        node.Name.EndsWith("MenuItems")  || 
                        node.Name.EndsWith(".Actions")|| 
                        node.Name.EndsWith(".Animations"))
                    {
                        continue;
                    }
                    // Null means the node had no usable NamePath attribute.
                    var childrenNode = ControlCrossRefModel(node);
                    if (childrenNode != null)
                    {
                        rootModel.Children.Add(childrenNode);
                    }
                }
            }
            return rootModel;
        }

        /// <summary>
        /// Turns an XML node into a control node if it has a NamePath attribute, then recurses into
        /// its children. Unlike the panel version, a named node is kept even with no named
        /// children. A node without NamePath is dropped together with its whole subtree, so named
        /// controls beneath it are not reached.
        /// </summary>
        private CrossRefModel ControlCrossRefModel(XmlNode node)
        {
            // The attribute is trimmed before the emptiness check, so a whitespace-only NamePath
            // counts as absent.
            string controlName = SearchAndReplaceHelper.GetAttributeValue(node, "@NamePath").Trim();
            if (!string.IsNullOrEmpty(controlName))
            {
                string currentIdName = controlName;
                // Same last-segment rule as the panel path. Example: "Main.Panel2.Text1" yields
                // "Text1", while the full string is kept as ParentAbsolutePath.
                controlName = controlName.Remove(0, controlName.LastIndexOf('.') + 1).Trim();
                var nodeCrossRefModel = new CrossRefModel
                {
                    Name = controlName,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        ParentAbsolutePath = currentIdName,
                        Text = controlName,
                        TypeInfo = new TypeInfo
                        {
                            CrossRefType = CrossRefType.TerminalNode,
                            DisplayName = controlName,
                            DisplayType = "Control"
                        }
                    }
                };
                // All child nodes are visited, whatever their node type. Any that give no NamePath
                // are discarded by the null check below.
                if (node.HasChildNodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        var currentModel = ControlCrossRefModel(childNode);
                        if (currentModel != null)
                        {
                            nodeCrossRefModel.Children.Add(currentModel);
                        }
                    }
                }
                // Every node returned here, including those with children, is marked TerminalNode.
                return nodeCrossRefModel;
            }
            return null;
        }

        /// <summary>
        /// Builds expression nodes for chart-related attributes, chosen by the key passed in. Each
        /// simple case reads the attribute of the same name from the node and returns one leaf with
        /// its trimmed value as Text. This method never returns null: an unknown key, a blank
        /// attribute or a missing series collection all give the empty model created first. Callers
        /// must therefore inspect Name or Children rather than test for null.
        /// </summary>
        private CrossRefModel GetSeriesCrossRefModel(string xPath, XmlNode node)
        {
            //创造该节点对应关系的mode
            var rootModel = new CrossRefModel();
            switch (xPath)
            {
                // A blank value breaks out early, leaving the empty model as the result.
                case "MaxLineVarExp":
                    string maxLineVarExp = SearchAndReplaceHelper.GetAttributeValue(node, "@MaxLineVarExp").Trim();
                    if (String.IsNullOrEmpty(maxLineVarExp))
                    {
                        break;
                    }
                    rootModel = new CrossRefModel
                    {
                        Name = DVStudio.Resources.Resource.AdvancedMaxLineVar,
                        ModelInfo = new ModelInfo
                        {//叶子节点
                            IsObj = false,
                            Text = maxLineVarExp,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = DVStudio.Resources.Resource.AdvancedMaxLineVar,
                                DisplayType = "MaxLineVarExp"
                            }
                        }
                    };
                    break;

                case "MinLineVarExp":
                    string minLineVarExp = SearchAndReplaceHelper.GetAttributeValue(node, "@MinLineVarExp").Trim();
                    if (String.IsNullOrEmpty(minLineVarExp))
                    {
                        break;
                    }
                    rootModel = new CrossRefModel
                    {
                        Name = DVStudio.Resources.Resource.AdvancedMinLineVar,
                        ModelInfo = new ModelInfo
                        {//叶子节点
                            IsObj = false,
                            Text = minLineVarExp,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = DVStudio.Resources.Resource.AdvancedMinLineVar,
                                DisplayType = "MinLineVarExp"
                            }
                        }
                    };
                    break;

                // Uses the first child whose name ends with "SeriesCollection" and builds one node
                // per series inside it. With no children, or no such child, the empty model is
                // returned.
                case "SeriesCollection":
                    if (node.HasChildNodes)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.EndsWith("SeriesCollection"))
                            {
                                // The collection node has no Text; its meaning comes from its
                                // children.
                                rootModel = new CrossRefModel
                                {
                                    Name = DVStudio.Resources.Resource.AdvancedSeriesCollection,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.TerminalNode,
                                            DisplayName = DVStudio.Resources.Resource.AdvancedSeriesCollection,
                                            DisplayType = "SeriesCollection"
                                        }
                                    }
                                };

                                // Gives each series a position-based suffix so that names stay
                                // distinct. Two series both named "Temp" become "Temp@0" and
                                // "Temp@1", while Text and DisplayName keep the plain "Temp".
                                // Every child node advances the index, so the suffix is the
                                // series' position in the collection.
                                int index = 0;
                                //添加新的关系
                                foreach(XmlNode series in childNode.ChildNodes)//循环Series
                                {
                                    // Each series node is added even when it has no VarExp and no
                                    // ExtendedKeyValues, and then it has no children.
                                    var seriesModel = new CrossRefModel
                                    {
                                        Name = SearchAndReplaceHelper.GetAttributeValue(series, "@Name").Trim() + "@" + index,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            Text = SearchAndReplaceHelper.GetAttributeValue(series, "@Name").Trim(),
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.TerminalNode,
                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(series, "@Name").Trim(),
                                                DisplayType = "Series"
                                            }
                                        }
                                    };
                                    //添加该Series的对应关系
                                    string attributeName = "@" + "VarExp";
                                    // A series expression leaf is added only when VarExp is
                                    // non-blank after trimming.
                                    if (!String.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(series, attributeName).Trim()))
                                    {
                                        var CrossRefModelVarExp = new CrossRefModel
                                        {
                                            Name = DVStudio.Resources.Resource.AdvancedVarExpression,
                                            ModelInfo = new ModelInfo
                                            {//叶子节点
                                                IsObj = false,
                                                Text = SearchAndReplaceHelper.GetAttributeValue(series, attributeName).Trim(),
                                                TypeInfo = new TypeInfo
                                                {
                                                    CrossRefType = CrossRefType.TerminalNode,
                                                    DisplayName = DVStudio.Resources.Resource.AdvancedVarExpression,
                                                    DisplayType = "VarExp"
                                                }
                                            }
                                        };
                                        seriesModel.Children.Add(CrossRefModelVarExp);
                                    }
                                    attributeName = "@" + "ExtendedKeyValues";
                                    // ExtendedKeyValues is handled as a string containing tagged
                                    // values. If it is non-blank, a vertical-axis node is added
                                    // even when no minimum or maximum tags are found.
                                    if (!String.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(series, attributeName).Trim()))
                                    {
                                        var extendedKeyValueString = SearchAndReplaceHelper.GetAttributeValue(series, attributeName).Trim();
                                        var verticalAXisCrossRefModel = new CrossRefModel
                                        {
                                            Name = DVStudio.Resources.Resource.AdvancedVerticalAxis,
                                            ModelInfo = new ModelInfo
                                            {
                                                IsObj = false,
                                                Text = DVStudio.Resources.Resource.AdvancedVerticalAxis,
                                                TypeInfo = new TypeInfo
                                                {
                                                    CrossRefType = CrossRefType.TerminalNode,
                                                    DisplayName = DVStudio.Resources.Resource.AdvancedVerticalAxis,
                                                    DisplayType = "VerticalAxis"
                                                }
                                            }
                                        };
                                        //atrtibute 考虑变量表达式
                                        if (extendedKeyValueString.Contains("MininumVariablePath"))
                                        {
                                            // The lookbehind and lookahead return only the text
                                            // between the tags, and the lazy .*? stops at the
                                            // nearest closing tag. For example,
                                            // "<MininumVariablePath>A</MininumVariablePath><MininumVariablePath>B</MininumVariablePath>"
                                            // yields "A" and "B". The dot does not match a
                                            // newline, since Multiline only changes ^ and $, so a
                                            // value spanning lines gives no match. The
                                            // case-sensitive Contains check above must still pass
                                            // before the case-insensitive regex runs.
                                            Regex freelockElementRegex = new Regex(@"(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)",
                                                                                        RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                            // ... Find All Matches
                                            MatchCollection matches = freelockElementRegex.Matches(extendedKeyValueString);
                                            // One minimum leaf per match, in document order. A
                                            // present but empty tag pair yields a leaf with empty
                                            // Text.
                                            for (int matchIndex = 0; matchIndex < matches.Count; ++matchIndex)
                                            {
                                                var minExpCrossRefModel = new CrossRefModel
                                                {
                                                    Name = DVStudio.Resources.Resource.AdvancedVarExpMin,
                                                    ModelInfo = new ModelInfo
                                                    {//叶子节点
                                                        IsObj = false,
                                                        Text = matches[matchIndex].Value,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.TerminalNode,
                                                            DisplayName = DVStudio.Resources.Resource.AdvancedVarExpMin,
                                                            DisplayType = "MininumVariablePath"
                                                        }
                                                    }
                                                };
                                                // All minimum leaves are added before any maximum
                                                // leaf, whatever their order in the string.
                                                verticalAXisCrossRefModel.Children.Add(minExpCrossRefModel);
                                            }
                                        }

                                        // Mirrors the minimum case for the maximum-path tag, and a
                                        // string can contribute both kinds of leaf.
                                        if (extendedKeyValueString.Contains("MaxinumVariablePath"))
                                        {
                                            Regex freelockElementRegex = new Regex(@"(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)",
                                                                                        RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                            // ... Find All Matches
                                            MatchCollection matches = freelockElementRegex.Matches(extendedKeyValueString);
                                            // One maximum leaf per match, each shown with the
                                            // maximum-expression label.
                                            for (int matchIndex = 0; matchIndex < matches.Count; ++matchIndex)
                                            {
                                                var maxExpCrossRefModel = new CrossRefModel
                                                {
                                                    Name = DVStudio.Resources.Resource.AdvancedVarExpMax,
                                                    ModelInfo = new ModelInfo
                                                    {//叶子节点
                                                        IsObj = false,
                                                        Text = matches[matchIndex].Value,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.TerminalNode,
                                                            DisplayName = DVStudio.Resources.Resource.AdvancedVarExpMax,
                                                            DisplayType = "MaxinumVariablePath"
                                                        }
                                                    }
                                                };
                                                verticalAXisCrossRefModel.Children.Add(maxExpCrossRefModel);
                                            }
                                        }
                                        // The axis node is attached after both tag scans, so it
                                        // holds the minimum leaves first and then the maximum
                                        // leaves.
                                        seriesModel.Children.Add(verticalAXisCrossRefModel);
                                    }

                                    // The series joins the collection after its expression and
                                    // axis children are complete.
                                    rootModel.Children.Add(seriesModel);
                                    // Incremented for every series, so the next suffix always
                                    // differs from the previous one.
                                    ++index;
                                }
                                // This break leaves only the inner foreach, so any later
                                // SeriesCollection children are ignored. The break below then ends
                                // the switch.
                                break;
                            }
                        }
                    }
                    break;
                // Uses the general expression label; only DisplayType distinguishes this leaf from
                // a VarValueExpression leaf.
                case "CircleVarExpValue":
                    string circleVarExpValue = SearchAndReplaceHelper.GetAttributeValue(node, "@CircleVarExpValue").Trim();
                    if (String.IsNullOrEmpty(circleVarExpValue))
                    {
                        break;
                    }
                    rootModel = new CrossRefModel
                    {
                        Name = DVStudio.Resources.Resource.AdvancedVarExpression,
                        ModelInfo = new ModelInfo
                        {//叶子节点
                            IsObj = false,
                            Text = circleVarExpValue,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = DVStudio.Resources.Resource.AdvancedVarExpression,
                                DisplayType = "CircleVarExpValue"
                            }
                        }
                    };
                    break;

                // Same label as the circle case; DisplayType records which attribute the value
                // came from.
                case "VarValueExpression":
                    string varValueExpression = SearchAndReplaceHelper.GetAttributeValue(node, "@VarValueExpression").Trim();
                    if (String.IsNullOrEmpty(varValueExpression))
                    {
                        break;
                    }
                    rootModel = new CrossRefModel
                    {
                        Name = DVStudio.Resources.Resource.AdvancedVarExpression,
                        ModelInfo = new ModelInfo
                        {//叶子节点
                            IsObj = false,
                            Text = varValueExpression,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = DVStudio.Resources.Resource.AdvancedVarExpression,
                                DisplayType = "VarValueExpression"
                            }
                        }
                    };
                    break;

                // Shares its label with "MaxLineVarExp". The singular and plural attributes are
                // told apart only by DisplayType.
                case "MaxLineVarExps":
                    string maxLineVarExps = SearchAndReplaceHelper.GetAttributeValue(node, "@MaxLineVarExps").Trim();
                    if (String.IsNullOrEmpty(maxLineVarExps))
                    {
                        break;
                    }
                    rootModel = new CrossRefModel
                    {
                        Name = DVStudio.Resources.Resource.AdvancedMaxLineVar,
                        ModelInfo = new ModelInfo
                        {//叶子节点
                            IsObj = false,
                            Text = maxLineVarExps,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = DVStudio.Resources.Resource.AdvancedMaxLineVar,
                                DisplayType = "MaxLineVarExps"
                            }
                        }
                    };
                    break;

                // Shares its label with "MinLineVarExp", distinguished the same way by
                // DisplayType.
                case "MinLineVarExps":
                    string minLineVarExps = SearchAndReplaceHelper.GetAttributeValue(node, "@MinLineVarExps").Trim();
                    if (String.IsNullOrEmpty(minLineVarExps))
                    {
                        break;
                    }
                    rootModel = new CrossRefModel
                    {
                        Name = DVStudio.Resources.Resource.AdvancedMinLineVar,
                        ModelInfo = new ModelInfo
                        {//叶子节点
                            IsObj = false,
                            Text = minLineVarExps,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.TerminalNode,
                                DisplayName = DVStudio.Resources.Resource.AdvancedMinLineVar,
                                DisplayType = "MinLineVarExps"
                            }
                        }
                    };
                    break;
            }
            // Either the single leaf or collection built above, or the empty model when nothing
            // matched.
            return rootModel;
        }

        /// <summary>
        /// Variable search over a document returns exactly the control-name tree from Search.
        /// </summary>
        public CrossRefModel SearchVariable(XmlDocument document)
        {
            //根据Document查找关系树
            return Search(document);
        }

        /// <summary>
        /// Same for a live panel: the result is the control-name tree with no extra filtering.
        /// </summary>
        public CrossRefModel SearchVariable(HMIPanel hmiPanel)
        {
            //根据hmiPanle查找关系树
            return Search(hmiPanel);
        }
    }
}
