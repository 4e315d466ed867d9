/*
 * Writes a security area text, taken from CrossRefModel.ModelInfo.Text, onto the one element whose
 * name path equals ModelInfo.ParentAbsolutePath, either in a page's XML or in an opened window's
 * element tree. The XML path finds the element by its NamePath attribute and sets
 * SecurityAreasString. The in-memory path walks the tree depth first and assigns a new
 * HMISecurityArea to SecurityAreasView. Both stop at the first match and report whether an element
 * was found, not whether its value differed.
 */
using System;
using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    #region 安全区域替换实现类

    /// <summary>
    /// 安全区域替换实现类
    /// </summary>
    public class SecurityAreaReplaceImplement : IWindowVariableReplaceBase
    {
        #region 私有方法

        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <param name="rootElement"></param>
        /// <returns></returns>
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            // Scans every element in the file and returns the first one whose NamePath attribute
            // equals the model's ParentAbsolutePath. The comparison is case-sensitive. Returns
            // null when no element matches.
            return SearchAndReplaceHelper.GetChildrenXmlNodes(rootElement, "//*", null).Find(
                (XmlNode str) => crossRefModel.ModelInfo.ParentAbsolutePath.Equals(SearchAndReplaceHelper.GetAttributeValue(str, "@NamePath")));
        }

        #endregion

        #region IWindowVariableReplaceBase接口实现

        /// <summary>
        /// 替换XmlNode中的属性
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <param name="rootElement"></param>
        /// <returns></returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            XmlNode elementNode = GetElementNode(crossRefModel, rootElement);
            // A null node means no element in the file has that name path, and nothing is written.
            if (elementNode == null)
            {
                return false;
            }

            // 替换对象
            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@SecurityAreasString", crossRefModel.ModelInfo.Text, null);
            // True once the attribute is set, even when it already held the same text.
            return true;
        }

        /// <summary>
        /// 替换已加载的画面
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <param name="window"></param>
        /// <returns></returns>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            bool result = false;
            // The window itself is not compared; its children and their subtrees are searched in
            // order, and the search stops at the first match.
            foreach (HMIElement child in window.Children)
            {
                result = Replace(crossRefModel, child);
                if (result)
                {
                    break;
                }
            }

            return result;
        }

        private bool Replace(CrossRefModel crossRefModel, HMIElement element)
        {
            bool result = false;
            // Unlike the XML lookup, this comparison ignores case.
            if (element.NamePath.Equals(crossRefModel.ModelInfo.ParentAbsolutePath, StringComparison.OrdinalIgnoreCase))
            {
                element.SecurityAreasView = new HMISecurityArea(crossRefModel.ModelInfo.Text);
                result = !result;
            }
            else
            {
                // Only panels are descended into; for any other element the search on this branch
                // ends with false.
                if (element is HMIPanel)
                {
                    foreach (HMIElement child in (element as HMIPanel).Children)
                    {
                        result = Replace(crossRefModel, child);
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 替换XmlNode中的属性
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <param name="rootElement"></param>
        /// <param name="replaceInfo"></param>
        /// <returns></returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo)
        {
            // 非空验证
            if (replaceInfo == null)
            {
                return false;
            }

            // replaceInfo is only checked for null and plays no further part in the replacement.
            return Replace(crossRefModel, rootElement);
        }

        /// <summary>
        /// 替换已加载的画面
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <param name="window"></param>
        /// <param name="replaceInfo"></param>
        /// <returns></returns>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            // 非空验证
            if (replaceInfo == null)
            {
                return false;
            }

            // As above, replaceInfo only gates the call.
            return Replace(crossRefModel, window);
        }

        #endregion
    }

    #endregion
}
