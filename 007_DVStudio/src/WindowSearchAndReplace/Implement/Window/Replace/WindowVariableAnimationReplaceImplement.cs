/*
 * Rewrites the expression of a variable animation that a cross-reference entry points to, either
 * in a window's saved XML or in its live HMI element tree. The XML route finds the control element
 * by its NamePath attribute. It then sets Expression on the matching child under ".Animations",
 * ".ExtendPropertyAnimations", faceplate custom animations or custom variable animations, or sets
 * Value on a DisplayItem of an expression table. The object route walks panels recursively,
 * matches the element whose NamePath equals the path of the nearest "Control" ancestor entry, and
 * changes its animation objects in place. Both routes take the new text from
 * crossRefModel.ModelInfo.Text, and for struct-bound custom variable animations they also update
 * or clear StructVariableId through ReplaceViewModel.GetStructVar.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.ReportComponent.Linq;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIAnimations;
using SCADA.HMI.Windows.HMIFaceplate;
using DVStudio.WindowSearchAndReplace.WindowControl.ViewModel;
using SCADA.HMI.Windows.HMIFaceplate.Animation;
using System.Collections.Generic;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Model.StructVariable;
using SCADA.HMI.Windows.HMIGroups;
using LantaDex.HMI.Core.HMI.Animation;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// 窗口中变量动画替换实现类。
    /// </summary>
    public class WindowVariableAnimationReplaceImplement : IWindowVariableReplaceBase
    {
        /// <summary>
        /// 获取匹配的元素节点。
        /// </summary>
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            // 获取所有子节点。
            var list = SearchAndReplaceHelper.GetChildrenXmlNodes(rootElement, "//*");
            // The control is searched two levels above the attribute entry: the first element
            // whose NamePath attribute equals the grandparent's ParentAbsolutePath wins.
            var element = list.Find(str =>
                    crossRefModel.Parent.Parent.ModelInfo.ParentAbsolutePath.Equals(
                        SearchAndReplaceHelper.GetAttributeValue(str, "@NamePath")));
            // A table display item sits one level deeper (item, then ExpressionTable, then
            // animation, then control), so when the normal lookup fails the control is looked up
            // three ancestors up instead.
            if (element == null && crossRefModel.Parent != null && crossRefModel.Parent.Name == "ExpressionTable")
            {
                // Same NamePath match as above, but against the great-grandparent's path.
                var controll = list.Find(str => crossRefModel.Parent.Parent.Parent.ModelInfo.ParentAbsolutePath.Equals(SearchAndReplaceHelper.GetAttributeValue(str, "@NamePath")));
                XmlElement animationsElement = null;
                // An "Id" in the state marks the table as belonging to a faceplate custom
                // animation, so the matching HMICustomInstanceAnimation is used. Otherwise the
                // control's own ".Animations" child (<HMIButton.Animations>) is used.
                if (crossRefModel.Parent.Parent.State.ContainsKey("Id"))
                {
                    // Faceplate case: picks the first HMICustomInstanceAnimation anywhere below
                    // the control whose Id attribute equals the animation entry's state "Id".
                    animationsElement = ((XmlElement)controll).GetElementsByTagName("HMICustomInstanceAnimation").OfType<XmlElement>().FirstOrDefault(it => it.GetAttribute("Id") == crossRefModel.Parent.Parent.State["Id"].ToString());
                }
                else
                {
                    // Only direct children are checked, and the first one whose name ends with
                    // ".Animations" is taken.
                    animationsElement = SearchAndReplaceHelper.GetChildrenXmlNodes(controll).FirstOrDefault(str => str.Name.EndsWith(".Animations")) as XmlElement;
                }
                // Without an animations container there is nothing to edit, so null is returned
                // and the public Replace reports false.
                if (animationsElement == null)
                {
                    return null;
                }
                // All DisplayItem descendants of the container are collected in document order, so
                // the index counts across every table inside it, not just one.
                var orEqualElement = animationsElement.GetElementsByTagName("DisplayItem");
                int index = -1;
                // The index is the text after the first "@", so a name like "Item@2" selects the
                // third DisplayItem; with no "@" IndexOf gives -1 and the whole name is parsed. An
                // index past the end gives null from the XmlNodeList indexer, and an unparsable or
                // negative one falls through to return null.
                if (int.TryParse(crossRefModel.Name.Substring(crossRefModel.Name.IndexOf("@") + 1), out index) && index >= 0)
                {
                    return orEqualElement[index];
                }
            }
            // Still null here when neither lookup matched.
            return element;
        }

        /// <summary>
        /// Returns false only when no target node is found; once a control node is found it returns
        /// true even if none of the child lookups below matched.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            var element = GetElementNode(crossRefModel, rootElement);
            if (element == null)
            {
                return false;
            }
            // DisplayItem nodes come only from the table branch of GetElementNode, and there the
            // replacement text goes into the Value attribute, not Expression.
            if (element.Name == "DisplayItem")
            {
                (element as XmlElement).SetAttribute("Value",crossRefModel.ModelInfo.Text);
                return true;
            }
            // 获取所有子节点。
            var childrenXmlNodes = SearchAndReplaceHelper.GetChildrenXmlNodes(element);
            // 查询ExtractAnimations节点。
            var animationNode = childrenXmlNodes.FirstOrDefault(str => str.Name.EndsWith(".Animations"));
            if (animationNode != null)
            {
                // Plain animations are matched by element name equal to the parent entry's name,
                // i.e. the animation's type name.
                var node = SearchAndReplaceHelper.GetChildrenXmlNodes(animationNode).FirstOrDefault(xnode => xnode.Name.Equals(crossRefModel.Parent.Name));
                SearchAndReplaceHelper.SetAttributeValue(node, "@Expression", crossRefModel.ModelInfo.Text);
            }
            // 查询ExtractExtendPropertyAnimations节点。
            var extendPropertyAnimationNode = childrenXmlNodes.FirstOrDefault(str => str.Name.EndsWith(".ExtendPropertyAnimations"));
            if (extendPropertyAnimationNode != null)
            {
                // Extended property animations are matched by their PropertyName attribute instead
                // of the element name.
                var node = SearchAndReplaceHelper.GetChildrenXmlNodes(extendPropertyAnimationNode).FirstOrDefault(xnode => xnode.Attributes.GetNamedItem("PropertyName").Value.Equals(crossRefModel.Parent.Name));
                SearchAndReplaceHelper.SetAttributeValue(node, "@Expression", crossRefModel.ModelInfo.Text);
            }
            //尝试替换FPT自定义动画
            TryReplaceFptCustomAnimations(childrenXmlNodes.OfType<XmlElement>(), crossRefModel);
            //尝试替换FTP自定义变量动画
            TryReplaceFptCustomVarAnimations(childrenXmlNodes.OfType<XmlElement>(), crossRefModel);
            return true;
        }

        private void TryReplaceFptCustomAnimations(IEnumerable<XmlElement> controlChildElements, CrossRefModel crossRefModel)
        {
            // Only entries whose parent name starts with "CustomAnimations$" belong to faceplate
            // custom instance animations.
            if (!crossRefModel.Parent.Name.StartsWith("CustomAnimations$"))
            {
                return;
            }
            var customAnimationsNode = controlChildElements.FirstOrDefault(str =>
                str.Name.EndsWith(".CustomAnimations"));
            if (customAnimationsNode != null)
            {
                // Selects InstanceAnimation wrappers whose parent HMICustomInstanceAnimation has
                // the entry's Id, then takes the first child element, which is the inner animation
                // itself.
                var node = SearchAndReplaceHelper.GetChildrenXmlNodes(customAnimationsNode, "//wpf:HMICustomInstanceAnimation.InstanceAnimation" ,FaceplateSearch.GetNamespaceManager(customAnimationsNode.OwnerDocument.NameTable))
                    .Where(it => ((XmlElement)it.ParentNode).GetAttribute("Id") == crossRefModel.Parent.State["Id"].ToString())
                    .SelectMany(it => it.ChildNodes.OfType<XmlElement>())
                    .FirstOrDefault();
                // node.ParentNode.ParentNode is the HMICustomInstanceAnimation, so the outer and
                // inner Expression attributes receive the same text, as the object route does with
                // its chained assignment.
                if (node != null)
                {
                    //修改InstanceAnimation.Expression属性
                    SearchAndReplaceHelper.SetAttributeValue(node, "@Expression", crossRefModel.ModelInfo.Text);
                    //修改InstanceAnimation属性
                    SearchAndReplaceHelper.SetAttributeValue(node.ParentNode.ParentNode, "@Expression", crossRefModel.ModelInfo.Text);
                }
            }
        }

        private void TryReplaceFptCustomVarAnimations(IEnumerable<XmlElement> controlChildElements, CrossRefModel crossRefModel)
        {
            // Only entries whose parent name starts with "CustomVariableAnimations$" are handled
            // here.
            if (!crossRefModel.Parent.Name.StartsWith("CustomVariableAnimations$"))
            {
                return;
            }
            var customVariableAnimationsNode = controlChildElements.FirstOrDefault(str =>
                 str.Name.EndsWith(".CustomVariableAnimations"));
            if (customVariableAnimationsNode != null)
            {
                // The custom variable animation is identified by its CustomVariableId attribute
                // matching the entry's state value.
                var node = SearchAndReplaceHelper
                    .GetChildrenXmlNodes(customVariableAnimationsNode, "//wpf:HMICustomVariableAnimation", FaceplateSearch.GetNamespaceManager(customVariableAnimationsNode.OwnerDocument.NameTable))
                    .Where(it => ((XmlElement)it).GetAttribute("CustomVariableId") == crossRefModel.Parent.State["CustomVariableId"].ToString())
                    .FirstOrDefault() as XmlElement;
                if (node != null)
                {
                    // A non-empty StructVariableId means the binding targets a struct variable, so
                    // the new text must resolve to one; its UniqueIdentifier replaces the stored
                    // id.
                    if (!string.IsNullOrEmpty(node.GetAttribute("StructVariableId")))
                    {
                        var structVar = ReplaceViewModel.GetStructVar(crossRefModel.ModelInfo.Text);
                        if (structVar != null)
                        {
                            SearchAndReplaceHelper.SetAttributeValue(node, "@StructVariableId",
                                structVar.UniqueIdentifier.ToString());
                            SearchAndReplaceHelper.SetAttributeValue(node, "@Expression", crossRefModel.ModelInfo.Text);
                        }
                        else
                        {
                            // When the text resolves to no struct variable, both id and expression
                            // are blanked rather than left pointing at the old struct.
                            SearchAndReplaceHelper.SetAttributeValue(node, "@StructVariableId", string.Empty);
                            SearchAndReplaceHelper.SetAttributeValue(node, "@Expression", string.Empty);
                        }
                    }
                    else
                    {
                        // A plain variable binding needs only its expression text changed.
                        SearchAndReplaceHelper.SetAttributeValue(node, "@Expression", crossRefModel.ModelInfo.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Tries each top-level child in order and stops at the first element tree that reports a
        /// replacement.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            var result = false;
            foreach (HMIElement element in window.Children)
            {
                result = Replace(crossRefModel, element);
                if (result)
                {
                    return result;
                }
            }
            return result;
        }

        public string GetClosestControlPath(CrossRefModel crm)
        {
            // The entry's own path is not used; the path of its nearest ancestor marked as a
            // control is, so elements are matched by that control's NamePath.
            var controlCrm = FindClosestControlNode(crm);
            return controlCrm == null? null : controlCrm.ModelInfo.ParentAbsolutePath;
        }

        public CrossRefModel FindClosestControlNode(CrossRefModel crm)
        {
            // Walks up the parent chain; returns null when the root is reached without a "Control"
            // display type.
            if (crm.ModelInfo.TypeInfo.DisplayType == "Control")
            {
                return crm;
            }
            if (crm.Parent == null)
            {
                return null;
            }
            return FindClosestControlNode(crm.Parent);
        }
        private bool Replace(CrossRefModel crossRefModel, HMIElement element)
        {
            var result = false;
            // Only attribute-type entries can be replaced; anything else fails on every element.
            if (crossRefModel.ModelInfo.TypeInfo.CrossRefType != CrossRefType.ATTRIB)
            {
                return false;
            }
            var parentPath = GetClosestControlPath(crossRefModel);
            // A null path from GetClosestControlPath never matches here, so the search just
            // continues into child panels.
            if (element.NamePath.Equals(parentPath, StringComparison.OrdinalIgnoreCase))
            {
                if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "Animation")
                {
                    // Animations are matched by runtime class name against the parent entry's
                    // name; result was false, so flipping it returns true.
                    foreach (HMIExpressionAnimation animation in element.Animations)
                    {
                        if (animation.GetType().Name.Equals(crossRefModel.Parent.Name))
                        {
                            animation.Expression = crossRefModel.ModelInfo.Text;
                            result = !result;
                            return result;
                        }
                    }
                    // Elements exposing extended properties are checked next, matching
                    // PropertyName against the parent name.
                    if (element is ISupportExtendProperty hMIGroupBase)
                    {
                        foreach (HMIExtendPropertyAnimation hmiextendPropertyAnimation in hMIGroupBase.ExtendPropertyAnimations)
                        {
                            if (hmiextendPropertyAnimation.PropertyName == crossRefModel.Parent.Name)
                            {
                                hmiextendPropertyAnimation.Expression = crossRefModel.ModelInfo.Text;
                                return true;
                            }
                        }
                    }
                    if (crossRefModel.Parent.Name.StartsWith("CustomAnimations$"))
                    {
                        if (element is HMIFaceplateControl hMIFaceplateControl)
                        {
                            foreach (HMICustomInstanceAnimation customAnimation in hMIFaceplateControl.CustomAnimations)
                            {
                                if (customAnimation.Id == crossRefModel.Parent.State["Id"].ToString())
                                {
                                    // The chained assignment keeps the outer custom animation and
                                    // its InstanceAnimation carrying identical expression text.
                                    customAnimation.Expression = customAnimation.InstanceAnimation.Expression = crossRefModel.ModelInfo.Text;
                                    return true;
                                }
                            }
                        }
                    }
                    if (crossRefModel.Parent.Name.StartsWith("CustomVariableAnimations$"))
                    {
                        if (element is HMIFaceplateControl hMIFaceplateControl)
                        {
                            foreach (HMICustomVariableAnimation customAnimation in hMIFaceplateControl.CustomVariableAnimations)
                            {
                                if (customAnimation.CustomVariableId == crossRefModel.Parent.State["CustomVariableId"].ToString())
                                {
                                    if (!string.IsNullOrEmpty(customAnimation.StructVariableId))
                                    {
                                        // Same rule as the XML route: a struct-bound animation
                                        // takes the resolved struct's id or is cleared; here the
                                        // id is cleared to null rather than an empty string.
                                        var structVar = ReplaceViewModel.GetStructVar(crossRefModel.ModelInfo.Text);
                                        if (structVar != null)
                                        {
                                            customAnimation.StructVariableId = structVar.UniqueIdentifier.ToString();
                                            customAnimation.Expression = crossRefModel.ModelInfo.Text;

                                        }
                                        else
                                        {
                                            customAnimation.StructVariableId = null;
                                            customAnimation.Expression = string.Empty;
                                        }
                                        return true;
                                    }
                                    customAnimation.Expression = crossRefModel.ModelInfo.Text;
                                    return true;
                                }
                            }
                        }
                    }
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "DisplayItem")
                {
                    // For a table item under a faceplate custom animation the grandparent entry is
                    // that custom animation, whose state "Id" picks the animation.
                    if (crossRefModel.Parent?.Parent?.Name.StartsWith("CustomAnimations$") == true)
                    {
                        if (element is HMIFaceplateControl hMIFaceplateControl)
                        {
                            var animation = hMIFaceplateControl.CustomAnimations.OfType<HMICustomInstanceAnimation>()
                                .FirstOrDefault(it => it.Id == crossRefModel.Parent.Parent.State["Id"].ToString())?.InstanceAnimation as HMIAnalogValueStringAnimation;
                            if (ReplaceAnalogStringAnimationDisplayItem(crossRefModel, animation))
                            {
                                return true;
                            }
                            // A matching faceplate control ends the search here even when the item
                            // could not be replaced; its children are not visited.
                            return false;
                        }
                    }
                    // Otherwise the first HMIAnalogValueStringAnimation on the element holds the
                    // expression table.
                    HMIAnalogValueStringAnimation displayItemAnimation = element.Animations.ToList<HMIExpressionAnimation>().FirstOrDefault(ani => ani is HMIAnalogValueStringAnimation) as HMIAnalogValueStringAnimation;
                    if (ReplaceAnalogStringAnimationDisplayItem(crossRefModel, displayItemAnimation))
                    {
                        return true;
                    }
                    return false;
                }
            }

            // Reached when this element is not the target or nothing matched on it; panels pass
            // the search down to their children depth first.
            if (element is HMIPanel panel)
            {
                foreach (HMIElement ele in panel.Children)
                {
                    result = Replace(crossRefModel, ele);
                    if (result)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        private readonly HMIExpressionAnimation _hmiExpressionAnimation = new HMIAnalogValueDisplayAnimation();

        /// <summary>
        /// The replace info only acts as a guard: null gives false, otherwise it is ignored and the
        /// two-argument overload does the work.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo)
        {
            if (replaceInfo == null)
            {
                return false;
            }
            return Replace(crossRefModel, rootElement);
        }

        /// <summary>
        /// Same null guard for the object-tree route.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            if (replaceInfo == null)
            {
                return false;
            }
            return Replace(crossRefModel, window);
        }

        private bool ReplaceAnalogStringAnimationDisplayItem(CrossRefModel crossRefModel, HMIAnalogValueStringAnimation animation)
        {
            if (animation != null)
            {
                int index = -1;
                // Here the index is the text after the last "@", e.g. "Item@3" gives 3, while the
                // XML route reads after the first "@"; a name without a number fails the parse and
                // returns false.
                if (!int.TryParse(crossRefModel.Name.Split('@').Last(), out index))
                {
                    return false;
                }
                // The entry is used only when its value is a DisplayItem; anything else makes the
                // cast null and the method returns false.
                var displayItem = animation.ExpressionTable[index].Value as DisplayItem;
                if (displayItem == null)
                {
                    return false;
                }
                displayItem.Value = crossRefModel.ModelInfo.Text;
                return true;
            }
            return false;
        }
    }
}
