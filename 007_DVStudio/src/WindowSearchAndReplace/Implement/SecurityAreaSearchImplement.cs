/*
 * Collects, as a cross-reference tree, which window controls carry security-area settings, working
 * either from a live HMIPanel or from a window's saved XML. Both paths walk the control hierarchy
 * recursively and give each control a "Control" node named after it. When a control's
 * security-area text is set, they add a "SecurityArea" child holding that raw text. A control is
 * kept only if it, or some descendant, has such a child. The XML path also skips some node kinds
 * by name and logs a warning on duplicate control names; the variable searches return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;
using DVStudio.Resources;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    public class SecurityAreaSearchImplement : IWindowSearchBase
    {
        #region SearchWithObject
        /// <summary>
        /// The returned root is unnamed and holds only the top-level controls that survived
        /// filtering. It is never null, even for a window with no security areas.
        /// </summary>
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            CrossRefModel crossRefModel = new CrossRefModel();
            foreach (HMIElement hmiElement in hmiWindow.Children)
            {
                CrossRefModel childRefModel = GetSecurityAreaCrossRefModel(hmiElement);
                if (childRefModel != null)
                {
                    crossRefModel.Children.Add(childRefModel);
                }
            }
            return crossRefModel;
        }

        /// <summary>
        /// Returns null when neither the element nor any descendant panel has a non-empty
        /// SecurityAreasString, so empty branches are pruned. For example, take a panel holding a
        /// button whose SecurityAreasString is "Area1" and a second button without the setting. The
        /// result is panel → first button → security-area node, and the second button is dropped.
        /// </summary>
        private CrossRefModel GetSecurityAreaCrossRefModel(HMIElement element)
        {
            CrossRefModel crossRefModel = new CrossRefModel {Name = element.Name,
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
            if(!string.IsNullOrEmpty(element.SecurityAreasString))
            {
                CrossRefModel childModel = new CrossRefModel
                {
                    Name = Resource.SecurityAreaGroupNodeCaption,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        Text = element.SecurityAreasString,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = Resource.SecurityAreaGroupNodeCaption,
                            DisplayType = "SecurityArea",
                            CrossRefType = CrossRefType.SecurityArea
                        }
                    }
                };
                crossRefModel.Children.Add(childModel);
            }
            // Recursion happens only into elements that are HMIPanel; any other element is handled
            // as a leaf.
            if (element is HMIPanel)
            {
                foreach (HMIElement childElement in (element as HMIPanel).Children)
                {
                    CrossRefModel childModel = GetSecurityAreaCrossRefModel(childElement);
                    if(childModel != null && childModel.Children.Count != 0)
                        crossRefModel.Children.Add(childModel);
                }
            }
            if (crossRefModel.Children.Count == 0)
                return null;
            return crossRefModel;
        }
        #endregion

        #region SearchWithXmlDocument
        public CrossRefModel Search(XmlDocument document)
        {
            CrossRefModel crossRefModel = new CrossRefModel();
            // SelectNodes("*") takes only the element children directly under the document root.
            // Deeper controls are reached through the recursion in ControlCrossRefModel.
            var controlNodes = document.DocumentElement.SelectNodes("*");
            if(controlNodes != null && controlNodes.Count != 0)
            {
                foreach (XmlNode controlNode in controlNodes)
                {
                    // Nodes whose names end in ChildScript, MenuItems, .Actions or .Animations are
                    // skipped here, together with everything under them.
                    if (controlNode.Name.EndsWith("ChildScript") || controlNode.Name.EndsWith("MenuItems")
                        || controlNode.Name.EndsWith(".Actions") ||
                        controlNode.Name.EndsWith(".Animations")) continue;
                    var controlRefModel = ControlCrossRefModel(controlNode);
                    if (controlRefModel != null)
                    {
                        try
                        {
                            crossRefModel.Children.Add(controlRefModel);
                        }
                        catch (Exception e)
                        {
                            // If Add throws, the children are scanned for one with the same Name.
                            // A match is logged as a repeated control name, the new control is
                            // left out, and the loop continues. Any other failure logs the
                            // exception and abandons the whole search by returning null.
                            var haveReppet = false;
                            foreach (CrossRefModel crossRef in crossRefModel.Children)
                            {
                                if (string.Equals(crossRef.Name,controlRefModel.Name))
                                {
                                    haveReppet = true;
                                    var projectsName = document.BaseURI.Replace('/','\\').Split('\\').Last();
                                    CoreLogger.Warn(projectsName.Split('.').First() + " " + Resource.RepeatedControlName + " " + crossRef.Name);
                                }
                            }
                            if (!haveReppet)
                            {
                                CoreLogger.Error(e);
                                return null;
                            }
                        }
                    }
                }
            }
            return crossRefModel;
        }

        /// <summary>
        /// Returns null for a node without a NamePath and does not visit its children, so controls
        /// beneath such a node are never reported. It also returns null when the control has no
        /// security area of its own and no reported descendants.
        /// </summary>
        private CrossRefModel ControlCrossRefModel(XmlNode node)
        {
            var controlNamePath = SearchAndReplaceHelper.GetAttributeValue(node, "@NamePath").Trim();
            if (!string.IsNullOrEmpty(controlNamePath))
            {
                // Keeps only the last dotted segment, so "Window1.Group1.Button1" becomes
                // "Button1". With no dot, LastIndexOf returns -1 and Remove(0, 0) leaves the name
                // unchanged.
                controlNamePath = controlNamePath.Remove(0, controlNamePath.LastIndexOf('.') + 1).Trim();
                CrossRefModel crossRefModel = new CrossRefModel
                {
                    Name = controlNamePath,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo
                        {
                            DisplayName = controlNamePath,
                            DisplayType = "Control"
                        }
                    }
                };
                var securityAreaString = SearchAndReplaceHelper.GetAttributeValue(node, "@SecurityAreasString").Trim();
                if(!string.IsNullOrEmpty(securityAreaString))
                {
                    var childCrossRefModel = new CrossRefModel
                    {
                        Name = Resource.SecurityAreaGroupNodeCaption,
                        ModelInfo = new ModelInfo
                        {
                            IsObj = false,
                            Text = securityAreaString,
                            TypeInfo = new TypeInfo
                            {
                                DisplayName = Resource.SecurityAreaGroupNodeCaption,
                                DisplayType = "SecurityArea",
                                CrossRefType = CrossRefType.SecurityArea
                            }
                        }
                    };
                    crossRefModel.Children.Add(childCrossRefModel);
                }
                
                if (node.HasChildNodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Nested levels skip only .Actions and .Animations nodes; the ChildScript
                        // and MenuItems filters apply at the top level only.
                        if (childNode.Name.EndsWith(".Actions") || childNode.Name.EndsWith(".Animations")) continue;
                        CrossRefModel childCrossModel = ControlCrossRefModel(childNode);
                        if (childCrossModel != null)
                            crossRefModel.Children.Add(childCrossModel);
                    }
                }
                if (crossRefModel.Children.Count == 0)
                    return null;
                return crossRefModel;
            }
            return null;
        }
        #endregion

        #region SearchVariable
        /// <summary>
        /// Both variable-search overloads return null.
        /// </summary>
        public CrossRefModel SearchVariable(XmlDocument document)
        {
            return null;
        }

        public CrossRefModel SearchVariable(HMIPanel hmiPanel)
        {
            return null;
        }
        #endregion
    }
}
