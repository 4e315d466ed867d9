/*
 * Writes a cross-reference model's Text into the Script of one named extend property, either in an
 * in-memory HMI element tree or in its XML form. The object-tree path walks a window's children
 * depth-first. It matches a group's NamePath against ParentAbsolutePath, ignoring case, then
 * matches a property name against TypeInfo.DisplayName, and stops at the first hit. The XML path
 * finds the element node by its NamePath attribute, using the parent model's path, then looks
 * through its ExtendProperties collection for an ExtendProperty whose Name matches. The overloads
 * taking a ReplaceInfoModel act only when it is null and otherwise return false without changes.
 */
using LantaDex.HMI.Core.HMI.Core;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;
using System.Linq;
using System.Xml;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// 扩展属性替换实现类
    /// </summary>
    class ExtensionReplaceImplement : IWindowVariableReplaceBase
    {
        #region 替换
        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="window">窗口数据</param>
        /// <returns>true：成功替换  false：未成功替换</returns>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            bool bSuccess = false;
            // Only the first matching property in the whole window is changed, because the loop
            // returns as soon as one child subtree reports success; an empty window returns false.
            foreach (HMIElement item in window.Children)
            {
                bSuccess = Replace(crossRefModel, item);
                if (bSuccess)
                {
                    return bSuccess;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="element">图元</param>
        /// <returns>true：成功替换  false：未成功替换</returns>
        private bool Replace(CrossRefModel crossRefModel, HMIElement element)
        {
            bool bSuccess = false;
            // Non-group elements are neither matched nor searched, so they always yield false.
            if (element is HMIGroup)
            {
                // The path comparison ignores case, but the property-name comparison below is
                // case-sensitive.
                if (element.NamePath.Equals(crossRefModel.ModelInfo.ParentAbsolutePath, System.StringComparison.OrdinalIgnoreCase))
                {
                    foreach (ExtendProperty item in (element as HMIGroup).ExtendProperties)
                    {
                        if (item.Name.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayName))
                        {
                            item.Script = crossRefModel.ModelInfo.Text;
                            // bSuccess is still false here, so negating it always yields true.
                            bSuccess = !bSuccess;
                            return bSuccess;
                        }
                    }
                }
                // The search descends only into elements that are both HMIGroup and HMIPanel. A
                // group whose path matched but held no matching property still has its children
                // searched.
                if (element is HMIPanel)
                {
                    foreach (HMIElement item in (element as HMIPanel).Children)
                    {
                        bSuccess = Replace(crossRefModel, item);
                        if (bSuccess)
                        {
                            return bSuccess;
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="window">窗口数据</param>
        /// <param name="replaceInfo">替换模型</param>
        /// <returns>true：成功替换  false：未成功替换</returns>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            // A non-null replaceInfo is not handled: the call returns false and the window is left
            // untouched.
            if (replaceInfo == null)
            {
                return Replace(crossRefModel, window);
            }
            return false;
        }

        /// <summary>
        /// 获取指定控件xml数据
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="rootElement">根节点</param>
        /// <returns>数据节点</returns>
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            var ns = SearchAndReplaceHelper.GetChildrenXmlNodes(rootElement, "//*");
            // Matches the path held by crossRefModel.Parent, not crossRefModel itself, using
            // case-sensitive string equality; if no node matches, the result is null and the
            // caller returns false.
            return ns.Find(str => crossRefModel.Parent.ModelInfo.ParentAbsolutePath.Equals(SearchAndReplaceHelper.GetAttributeValue(str, "@NamePath")));
        }

        /// <summary>
        /// 替换变量
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="rootElement">根节点</param>
        /// <returns>true：替换成功  false：替换失败</returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            XmlNode elementNode = GetElementNode(crossRefModel, rootElement);
            if (elementNode == null)
            {
                return false;
            }
            XmlNode propertyNode = SearchAndReplaceHelper.GetChildrenXmlNodes(elementNode).
                    Select(str =>
                    {
                        // Only child nodes whose names end with ".ExtendProperties" are inspected,
                        // such as a property-element form like "X.ExtendProperties".
                        if (str.Name.EndsWith(".ExtendProperties"))
                        {
                            foreach (XmlNode item in str.ChildNodes)
                            {
                                if (item.Name.EndsWith("HMIExtendPropertyCollection") && item.HasChildNodes)
                                {
                                    foreach (XmlNode child in item.ChildNodes)
                                    {
                                        // The Name attribute is compared with the display name
                                        // case-sensitively, and the first ExtendProperty that
                                        // matches is returned.
                                        if (child.Name.Equals("ExtendProperty") && SearchAndReplaceHelper.GetAttributeValue(child, "@Name").Equals(crossRefModel.ModelInfo.TypeInfo.DisplayName))
                                        {
                                            return child;
                                        }
                                    }
                                }

                            }
                        }
                        return null;
                    }).SkipWhile(str => str == null).FirstOrDefault();
            if (propertyNode == null)
            {
                return false;
            }
            // Overwrites the Script attribute with the replacement text. The owning document is
            // changed in place, and saving it is left to the caller.
            SearchAndReplaceHelper.SetAttributeValue(propertyNode
            , "@Script", crossRefModel.ModelInfo.Text);
            // True is returned whenever the matching property node was found.
            return true;
        }

        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="rootElement">根节点</param>
        /// <param name="replaceInfo">替换模型</param>
        /// <returns>true：替换成功  false：替换失败</returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo)
        {
            // As with the window overload, only a null replaceInfo leads to a replacement.
            if (replaceInfo == null)
            {
                return Replace(crossRefModel, rootElement);
            }
            return false;
        }
        #endregion
    }
}
