/*
 * Builds a tree of CrossRefModel nodes that lists the extend properties of the controls in a
 * window, either from a live HMIPanel or from the window's saved XML. Each path starts from an
 * unnamed root and adds one node for each control that has at least one extend property somewhere
 * below it; controls that end up with no children are pruned by returning null. In the object
 * path, ISupportExtendProperty supplies each property's Name and Script, and HMIPanel children are
 * walked recursively. In the XML path, the @Name and @Script attributes are read from entries
 * inside "ExtendProperties" and "HMIExtendPropertyCollection" elements, and every other child
 * element is recursed into. The two explicit SearchVariable members forward to the matching Search
 * overload.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Search
{
    /// <summary>
    /// Keeps no fields, so every call builds fresh models and one instance can serve repeated
    /// searches.
    /// </summary>
    class ExtensionSearchImplement : IWindowSearchBase
    {
        /// <summary>
        /// 查找控件
        /// </summary>
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            // Only the root's Children are filled here, with one entry for each top-level control
            // that has extend properties; its Name and ModelInfo keep their default values.
            CrossRefModel crossRef = new CrossRefModel();
            //遍历所有子节点
            foreach (HMIElement e in hmiWindow.Children)
            {
                // Null means neither the control nor any of its descendants had extend properties,
                // so nothing is added for it.
                CrossRefModel crossRefModel =
                    GetChildrenExtensionCrossRefModel(e);
                if (crossRefModel != null)
                {
                    crossRef.Children.Add(crossRefModel);
                }
            }
            return crossRef;
        }

        /// <summary>
        /// 根据当前节点
        /// 获取扩展属性
        /// </summary>
        private CrossRefModelCollection GetExtensionCrossRefModel(HMIElement element)
        {
            // Returns null rather than an empty collection whenever nothing is found: for a null
            // element, an element that does not implement ISupportExtendProperty, a null
            // ExtendProperties list, or an empty one.
            if (element == null)
            {
                return null;
            }
            //使用ISupportX函数实现，现在好多技术到控件都是基于此中实现的
            if (element is ISupportExtendProperty)
            {
                if ((element as ISupportExtendProperty).ExtendProperties != null)
                {
                    CrossRefModelCollection childCollection = new CrossRefModelCollection();
                    // Each property becomes a leaf with IsObj false, its Script as Text, and the
                    // tag CrossRefType.ExtendProperties. The XML path tags the equivalent leaves
                    // CrossRefType.Script instead.
                    foreach (ExtendProperty currentExtend in (element as ISupportExtendProperty).ExtendProperties)
                    {
                        CrossRefModel crossRefModel = new CrossRefModel()
                        {
                            Name = currentExtend.Name,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                Text = currentExtend.Script,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = currentExtend.Name,
                                    DisplayType = "ExtendProperties",
                                    CrossRefType = CrossRefType.ExtendProperties,
                                }
                            }
                        };
                        childCollection.Add(crossRefModel);
                    }
                    // An empty but non-null list also yields null, so the caller needs only one
                    // check for "nothing found".
                    if (childCollection.Count == 0) return null;
                    return childCollection;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Recursive: the element's own extend properties are added first, and then, for an
        /// HMIPanel, one subtree for each child that has any. A panel whose properties lie only
        /// deep inside it still appears, as a chain of control nodes leading down to the leaves.
        /// The element must not be null, because its Name is read before any check.
        /// </summary>
        private CrossRefModel GetChildrenExtensionCrossRefModel(HMIElement element)
        {
            //首先当前节点的扩展属性(包含自己)
            //再者遍历子节点
            CrossRefModel elementCrossRefModel = new CrossRefModel()
            {
                Name = element.Name,
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayName = element.Name,
                        DisplayType = "Control",
                    }
                },
            };

            //扩展属性
            CrossRefModelCollection extendPropertiesChildren =
                GetExtensionCrossRefModel(element);
            if (extendPropertiesChildren != null)
            {
                foreach (CrossRefModel crossRef in extendPropertiesChildren)
                {
                    elementCrossRefModel.Children.Add(crossRef);
                }
            }
            //如果实例是HMIPanel,以应用适应该页面中所有控件
            if (element is HMIPanel)
            {
                // The recursion goes as deep as the panels are nested.
                foreach (HMIElement child in ((element as HMIPanel)).Children)
                {
                    CrossRefModel childResult =
                        GetChildrenExtensionCrossRefModel(child);
                    if (childResult != null)
                    {
                        elementCrossRefModel.Children.Add(childResult);
                    }
                }
            }
            //除去子节点为0的父节点
            if (elementCrossRefModel.Children.Count == 0)
            {
                // This pruning keeps controls without extend properties out of the result, and the
                // caller relies on this null to skip them.
                return null;
            }
            return elementCrossRefModel;
        }

        /// <summary>
        /// Work
        /// </summary>
        public CrossRefModel Search(XmlDocument document)
        {
            // The document must have a root element, because DocumentElement is used without a
            // null check.
            CrossRefModel windowResultNode = new CrossRefModel();
            //根节点为HMINamePath
            XmlNodeList controls = document.DocumentElement.SelectNodes("*");
            // "*" selects only the direct element children of the root; controls nested deeper are
            // reached by the recursion in ControlCrossRefModel.
            if (controls != null && controls.Count != 0)
            {
                foreach (XmlNode control in controls)
                {
                    //筛除的子节点
                    if (!(control.Name.EndsWith("ChildScript") ||
                        control.Name.EndsWith("MenuItems") ||
                        control.Name.EndsWith(".Actions") ||
                        control.Name.EndsWith(".Animations")))
                    {
                        // Reached only for root children whose names do not end in ChildScript,
                        // MenuItems, .Actions or .Animations. Deeper levels do not apply this
                        // filter; there, a node without a NamePath attribute ends its branch
                        // instead.
                        CrossRefModel controlResult = ControlCrossRefModel(control);
                        if (controlResult != null)
                        {
                            windowResultNode.Children.Add(controlResult);
                        }
                    }
                }
            }
            return windowResultNode;
        }

        /// <summary>
        /// 获取控件对应的命名信息
        /// </summary>
        private CrossRefModel ControlCrossRefModel(XmlNode xmlNode)
        {
            //<HMINamePath Name="HMINamePath" Text="Control1" Locked="False" Creator="">
            string name = GetAttributeValue(xmlNode, "@NamePath");
            // A node without a non-empty NamePath attribute returns null, so neither it nor
            // anything beneath it is searched.
            if (!string.IsNullOrEmpty(name))
            {
                // Keeps the text after the last dot and trims it: "Window1.Group1.Button1" becomes
                // "Button1". With no dot, LastIndexOf returns -1, so Remove(0, 0) keeps the whole
                // name.
                name = name.Remove(0, name.LastIndexOf('.') + 1).Trim();
                CrossRefModel currentExpNodeP = new CrossRefModel()
                {
                    Name = name,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            DisplayName = name,
                            DisplayType = "Control",
                        }
                    },
                };
                if (xmlNode.HasChildNodes)
                {
                    foreach (XmlNode childNode in xmlNode.ChildNodes)
                    {
                        // A child whose name ends in ".ExtendProperties" holds the property list;
                        // every other child is treated as a possible nested control and recursed
                        // into.
                        if (childNode.Name.EndsWith(".ExtendProperties"))
                        {
                            //代入扩展值
                            if (childNode.HasChildNodes)
                            {
                                foreach (XmlNode continueNode in childNode.ChildNodes)
                                {
                                    // Only HMIExtendPropertyCollection elements that have children
                                    // are read; each of their children is one property.
                                    if (continueNode.Name.EndsWith("HMIExtendPropertyCollection")
                                        && continueNode.HasChildNodes)
                                    {
                                        foreach (XmlNode epResultNode in continueNode.ChildNodes)
                                        {
                                            string epName =
                                                SearchAndReplaceHelper.GetAttributeValue(epResultNode, "@Name");
                                            // Entries without a non-empty Name are skipped.
                                            if (!string.IsNullOrEmpty(epName))
                                            {
                                                CrossRefModel currentExpNodeE = new CrossRefModel()
                                                {
                                                    Name = epName,
                                                    ModelInfo = new ModelInfo()
                                                    {
                                                        IsObj = false,
                                                        Text =
                                                     SearchAndReplaceHelper.GetAttributeValue(epResultNode, "@Script"),
                                                        TypeInfo = new TypeInfo()
                                                        {
                                                            DisplayName =
                                                                epResultNode.SelectSingleNode("@Name").Value,
                                                            DisplayType = "ExtendProperties",
                                                            CrossRefType = CrossRefType.Script,
                                                        }
                                                    }
                                                };
                                                // The leaf is attached directly to the control node,
                                                // with no node in between for the collection
                                                // element.
                                                currentExpNodeP.Children.Add(currentExpNodeE);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This recursion places controls nested inside groups under their
                            // parent's node.
                            CrossRefModel childNodeResult = ControlCrossRefModel(childNode);
                            if (childNodeResult != null)
                            {
                                currentExpNodeP.Children.Add(childNodeResult);
                            }
                        }
                    }
                }
                //除去子节点为0的父节点
                if (currentExpNodeP.Children.Count == 0)
                {
                    // A control with neither properties nor qualifying descendants is pruned, the
                    // same as in the object path.
                    return null;
                }
                return currentExpNodeP;
            }
            return null;
        }

        /// <summary>
        /// Returns the attribute's value, or string.Empty when the attribute is missing or empty,
        /// so callers need only an IsNullOrEmpty check.
        /// </summary>
        private string GetAttributeValue(XmlNode xmlNode, string nodePath)
        {
            XmlNode selectNode = xmlNode.SelectSingleNode(nodePath);
            if (selectNode != null && !string.IsNullOrEmpty(selectNode.Value))
            {

                return selectNode.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Explicit interface members can be called only through an IWindowSearchBase reference,
        /// and they return the same trees as Search.
        /// </summary>
        CrossRefModel IWindowSearchBase.SearchVariable(XmlDocument document)
        {
            return Search(document);
        }

        CrossRefModel IWindowSearchBase.SearchVariable(HMIPanel hmiPanel)
        {
            return Search(hmiPanel);
        }
    }
}
