/*
 * Renames controls in an HMI window, working either on the window's XML markup or on its loaded
 * HMIPanel object tree, driven by a cross-reference entry whose ParentAbsolutePath is a
 * dot-separated name path and a ReplaceInfoModel that holds the search text, the replacement text
 * and case sensitivity. The XML route finds the element whose NamePath attribute equals that path,
 * applies the replacement to one path segment, checks the new segment with InValidMessage and the
 * new path against sibling paths, then rewrites the element, its descendants' NamePath prefixes
 * and the matching leaf cross-reference entries. The panel route tests the window itself, then its
 * direct children, then recurses into nested elements. On success the passed crossRefModel's
 * ParentAbsolutePath is updated so the cross-reference tree follows the new path. SearchContent
 * acts as a regex pattern when text is replaced but as a literal substring in the IndexOf checks
 * that pick what to replace.
 */
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.HMI.Core;
using DiaView.MainFrame.Interface.Resources;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIWindows;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// Holds no fields, so every call works only on the arguments it receives and on the objects
    /// they reference.
    /// </summary>
    public class WindowControlNameReplaceImplement : IWindowVariableReplaceBase
    {
        #region 替换标签数据

        // 获取元素节点
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            var nodes = rootElement.GetChildrenXmlNodes("//*");
            // Exact, case-sensitive equality of the NamePath attribute with ParentAbsolutePath;
            // List.Find yields the first such node, or null when none matches.
            var node = nodes.Find(str => crossRefModel.ModelInfo.ParentAbsolutePath.Equals(str.GetAttributeValue("@NamePath")));

            return node;
        }

        /// <summary>
        /// 根据交叉引用替换变量
        /// </summary>
        /// <param name="crossRefModel">交叉引用Mode</param>
        /// <param name="rootElement">要替换的XML节点信息</param>
        /// <returns></returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            GetElementNode(crossRefModel, rootElement);
            return false;
        }

        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            return false;
        }

        /// <summary>
        /// Returns true only when a rename was written and the descendant pass finished without
        /// hitting an unchanged child, or in the already-renamed case below; false when no element
        /// matches, the new segment is invalid or the new path duplicates a sibling's.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo)
        {
            XmlNode nodeElement = GetElementNode(crossRefModel, rootElement);
            // When no element has exactly this path, a retry applies the replacement to the parent
            // segments, scanning from the second-to-last back to the first and stopping at the
            // first one the replacement changes. Example: "Win.Panel1.Btn" with search "Panel1"
            // and replace "Panel2" gives i = 1, "Panel2", and the retry path "Win.Panel2.Btn".
            if (nodeElement == null)
            {
                // Kept so that the model's path can be restored if the retry finds nothing.
                string sourceParentPath = crossRefModel.ModelInfo.ParentAbsolutePath;
                string[] sourceStrs = crossRefModel.ModelInfo.ParentAbsolutePath.Split('.');
                string tempReplaceText = string.Empty;
                string targetReplaceText = string.Empty;
                // The last segment, the control's own name, is never tried here. A single-segment
                // path skips the loop, which leaves targetReplaceText empty.
                for (int i = sourceStrs.Length - 2; i >= 0; i--)
                {
                    tempReplaceText = replace_ReplaceInfoModel(replaceInfo, sourceStrs[i]);
                    if (tempReplaceText.Equals(sourceStrs[i])) { continue; }

                    for (int j = 0; j < sourceStrs.Length; j++)
                    {
                        if (j != sourceStrs.Length - 1) { targetReplaceText += (j == i ? tempReplaceText : sourceStrs[j]) + "."; }
                        else { targetReplaceText += sourceStrs[j]; }
                    }
                    break;
                }

                // Written into the model before the lookup because GetElementNode reads the path
                // from crossRefModel, not from a parameter.
                crossRefModel.ModelInfo.ParentAbsolutePath = targetReplaceText;
                nodeElement = GetElementNode(crossRefModel, rootElement);
                // An empty target means no parent segment changed. In either failure the original
                // path goes back into the model before false is returned.
                if (nodeElement == null || targetReplaceText.Length == 0)
                {
                    crossRefModel.ModelInfo.ParentAbsolutePath = sourceParentPath;
                    return false;
                }

            }
            // On the fallback route this is the rewritten parent path, because that is what
            // matched.
            var nameTemp = nodeElement.GetAttributeValue("@NamePath");

            // The node was selected by exact equality of this attribute with ParentAbsolutePath,
            // so the containment test passes for any found node and only a null Text stops here.
            if (crossRefModel.ModelInfo.Text != null)
                if (nameTemp.IndexOf(crossRefModel.ModelInfo.ParentAbsolutePath, StringComparison.OrdinalIgnoreCase) >= 0)
                    if (crossRefModel.ModelInfo.Text != null)
                    {
                        // Receives the index of the segment the helper changed, or stays 0 if none
                        // changed.
                        int postion = 0;
                        if (replaceInfo != null)
                        {
                            // Replaces only within the right-most segment that contains
                            // SearchContent and reports that segment's index through postion.
                            var replaceResultStr = replace_XmlNode_ReplaceInfoModel(replaceInfo, nameTemp, out postion);
                            // With no change, true is returned only when the path already contains
                            // ReplaceContent, the cross-reference path has the same number of
                            // segments and the last segment contains ReplaceContent. Example:
                            // "Win.Btn2" with search "Btn1" and replace "Btn2" is left unchanged
                            // and returns true.
                            if (nameTemp.Equals(replaceResultStr))
                            {                              
                                if (nameTemp.Contains(replaceInfo.ReplaceContent))
                                {
                                    var crossParentPath = crossRefModel.ModelInfo.ParentAbsolutePath.Split('.');
                                    var nodeNamePath = nameTemp.Split('.');
                                    if (crossParentPath.Length==nodeNamePath.Length)
                                    {
                                        if (nodeNamePath[nodeNamePath.Length-1].Contains(replaceInfo.ReplaceContent))
                                        {
                                            return true;
                                        }
                                    }
                                }
                                return false;
                            }                          
                            //不是合法变量名
                            if (!string.IsNullOrEmpty(InValidMessage(replaceResultStr.Split('.')[postion]))) { return false; }

                            //重名
                            if (CheckUniName(replaceResultStr, (nodeElement.ParentNode as XmlElement) ?? rootElement)) { return false; }

                            // This runs only after the new segment has passed the name rules and
                            // the full path has passed the uniqueness check against the element's
                            // siblings.
                            nodeElement.SetAttributeValueControlName("@NamePath", replaceResultStr, replaceInfo);

                            // Must follow the element's own update because crossChildRepalce
                            // copies each parent's new NamePath into its children. Its false
                            // result makes this method return false, but only after the
                            // cross-reference update on the next line has already run.
                            bool subTag = crossChildRepalce(nodeElement, replaceInfo);
                            // Rewrites the segment at index postion in the leaf cross-reference
                            // entries below this model, the same index the helper changed in the
                            // XML path.
                            cross_XmlNode_Repalce(crossRefModel, replaceInfo, postion);
                            if (!subTag)
                            {
                                return subTag;
                            }
                        }
                        else
                        {
                            // With no ReplaceInfoModel the XML route renames nothing.
                            return false;
                        }
                        return true;
                    }

            return false;
        }
        #endregion 替换标签数据

        #region 替换窗口数据

        /// <summary>
        /// 根据交叉引用替换变量
        /// </summary>
        /// <param name="crossRefModel">交叉引用Mode</param>
        /// <param name="window">要替换的窗口信息</param>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            // The search order is the window itself, then its direct children, then a recursive
            // pass, and it stops at the first rename.
            bool returnValue = false;
            // Case-insensitive containment, not equality, so a short path such as "Win" matches
            // any window whose NamePath includes it.
            if (crossRefModel.ModelInfo.Text != null)
                if (window.NamePath.IndexOf(crossRefModel.ModelInfo.ParentAbsolutePath, StringComparison.OrdinalIgnoreCase) >= 0)
                    if (crossRefModel.ModelInfo.Text != null)
                    {
                        if (replaceInfo != null)
                        {
                            // Replaces the first regex match in the window's Name. The result is
                            // not compared with the old name, so a name the search leaves alone is
                            // written back and still yields true.
                            var replaceName = replace_ReplaceInfoModel(replaceInfo, window.Name);
                            //不是合法变量名
                            if (!string.IsNullOrEmpty(InValidMessage(replaceName))) { return false; }

                            window.Name = replaceName;
                        }
                        else
                        {
                            // Without a ReplaceInfoModel the name is taken directly from the
                            // cross-reference Text.
                            window.Name = crossRefModel.ModelInfo.Text;
                        }
                        return true;
                    }

            // Only direct children are tested here, and the first whose NamePath contains the
            // target path is renamed.
            for (int i = 0; i < window.Children.Count; i++)
            {
                if (window.Children[i].NamePath.IndexOf(crossRefModel.ModelInfo.ParentAbsolutePath, StringComparison.OrdinalIgnoreCase) >= 0)
                    if (crossRefModel.ModelInfo.Text != null)
                    {
                        var tempNode = window.Children[i];

                        if (replaceInfo != null)
                        {
                            // CheckUniName compares against all children, including this one and
                            // ignoring case. If the replacement leaves the name as it was, it
                            // finds the child's own name and the rename is refused.
                            var replaceName = replace_ReplaceInfoModel(replaceInfo, tempNode.Name);
                            //不是合法变量名
                            if (!string.IsNullOrEmpty(InValidMessage(replaceName))) { return false; }
                            //重名
                            if (CheckUniName(replaceName, window)) { return false; }

                            tempNode.Name = replaceName;
                        }
                        else
                        {
                            tempNode.Name = crossRefModel.ModelInfo.Text;
                        }


                        returnValue = true;

                        // Removing the child and inserting the same object at index i keeps its
                        // position in the collection.
                        window.Children.RemoveAt(i);
                        window.Children.Insert(i, tempNode);

                        return returnValue;
                    }
            }

            // The recursive pass is reached only when neither the window nor a direct child
            // matched, and it returns at the first child subtree that reports a rename.
            for (int i = 0; i < window.Children.Count; i++)
            {
                // 替换子节点
                returnValue = Replace(crossRefModel, window.Children[i], replaceInfo);
                if (returnValue == true)
                    return returnValue;
            }
            return returnValue;
        }



        /// <summary>
        /// Panels are matched segment by segment and renamed in their last segment, while other
        /// elements are matched by containment and have their whole NamePath rewritten.
        /// </summary>
        private bool Replace(CrossRefModel crossRefModel, HMIElement element, ReplaceInfoModel replaceInfo)
        {
            bool returnValue = false;


            if (element is HMIPanel)
            {
                // Both paths are split on '.' so they can be compared position by position.
                string[] sourceNamepath = crossRefModel.ModelInfo.ParentAbsolutePath.Split('.');
                string[] namepath = element.NamePath.Split('.');
                int Querylength = 0;
                bool flagS = false;
                // The panel itself is considered only when both paths have the same depth.
                // Otherwise, or when replaceInfo is null, control falls through to the loop over
                // its children.
                if (replaceInfo != null && namepath.Length == sourceNamepath.Length)
                {
                    if (!replaceInfo.IsCaseSensitive)//是否区分大小写
                    {                      
                        // Tests the target's last segment, not the panel's, for SearchContent as a
                        // literal substring.
                        flagS = sourceNamepath[sourceNamepath.Length - 1].IndexOf(replaceInfo.SearchContent, StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                    else
                    {
                        flagS = sourceNamepath[sourceNamepath.Length - 1].IndexOf(replaceInfo.SearchContent) >= 0;
                    }
                    if (flagS)
                    {
                        // Every segment before the last must be identical, with case-sensitive
                        // comparison.
                        for (int i = 0; i < namepath.Length - 1; i++)
                        {
                            if (namepath[i] != sourceNamepath[i])
                            {
                                flagS = false;
                                break;
                            }
                        }             
                        // Computed before the last-segment comparison so that it can be checked
                        // and stored if that comparison succeeds.
                        var textreplace = replace_HMIWindow_ReplaceInfoModel(replaceInfo, sourceNamepath[sourceNamepath.Length - 1]);

                        // The last segments must also be equal, so the panel's path must match the
                        // target path in every segment. Validation of the replacement runs even
                        // when the prefix loop has already cleared flagS, so an invalid name
                        // returns false either way.
                        if (namepath[namepath.Length - 1] != sourceNamepath[sourceNamepath.Length - 1])
                        {
                            flagS = false; 
                        }
                        else
                        {
                            //不是合法变量名
                            if (!string.IsNullOrEmpty(InValidMessage(textreplace))) { return false; }
                            sourceNamepath[sourceNamepath.Length - 1] = textreplace;
                        }
                        if (flagS)
                        {
                            // Joins the segments with '.' again. Example: "Win.Grp1" with search
                            // "Grp" and replace "Box" becomes "Win.Box1".
                            var parent = string.Empty;
                            for (int i = 0; i < sourceNamepath.Length; i++)
                            {
                                if (i != sourceNamepath.Length - 1)
                                {
                                    parent += sourceNamepath[i] + '.';
                                }
                                else
                                {
                                    parent += sourceNamepath[i];
                                }
                            }
                            element.NamePath = parent;
                            // Keeps the cross-reference path in step with the renamed panel, both
                            // for the caller and for the descendant walk that follows.
                            crossRefModel.ModelInfo.ParentAbsolutePath = element.NamePath;

                        }

                    }

                    // A same-depth panel that does not match returns false here without its
                    // children being visited.
                    if (!flagS) { return false; }


                    // The index of the last segment is what gets passed to the cross-reference
                    // walk as its segment index.
                    Querylength = sourceNamepath.Length - 1;
                    // Once the panel is renamed, the leaf cross-reference entries below the model
                    // get the same segment index replaced in their paths.
                    cross_HMIWindowRepalce(crossRefModel, replaceInfo, Querylength);
                    if (flagS)
                    {
                        return flagS;
                    }

                }

                // Depth-first over the panel's children, returning at the first subtree that
                // reports a rename.
                foreach (HMIElement child in (element as HMIPanel).Children)
                {
                    returnValue = Replace(crossRefModel, child, replaceInfo);
                    if (returnValue == true)
                        return returnValue;
                }
            }
            else if (crossRefModel.ModelInfo.Text != null)
                if (element.NamePath.IndexOf(crossRefModel.ModelInfo.ParentAbsolutePath, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // A non-panel element matches when its NamePath contains the target path,
                    // ignoring case.
                    var tempName = element.NamePath;

                    if (replaceInfo != null)
                    {
                            // Replaces the first regex match anywhere in the full path, which can
                            // fall in a parent segment. Example: "Win.Btn1" with search "Btn" and
                            // replace "Key" becomes "Win.Key1".
                            var replaceName = replace_ReplaceInfoModel(replaceInfo, tempName);
                            if (tempName.Equals(replaceName))
                            {
                                return false;
                            }
                            // Only the last segment of the new path is checked as a name, and this
                            // branch does no uniqueness check.
                            var nameArray = replaceName.Split('.');
                            //不是合法变量名
                            if (!string.IsNullOrEmpty(InValidMessage(nameArray[nameArray.Length - 1]))) { return false; }

                            // Applies the same replacement to the same NamePath again, so the
                            // stored value equals replaceName.
                            element.NamePath = replace_ReplaceInfoModel(replaceInfo, element.NamePath);
                            crossRefModel.ModelInfo.ParentAbsolutePath = element.NamePath;
                    }
                    else
                    {
                        // Without a ReplaceInfoModel this branch sets Name, not NamePath, and
                        // leaves the cross-reference path as it was.
                        element.Name = crossRefModel.ModelInfo.Text;
                    }

                    return true;
                }
            return returnValue;
        }

        /// <summary>
        /// Walks the cross-reference tree depth first and rewrites segment postion of
        /// ParentAbsolutePath in leaf entries that are Control display entries of type Display with
        /// IsObj set and whose path contains SearchContent. It descends into every child, matched
        /// or not, and always returns true.
        /// </summary>
        private bool cross_HMIWindowRepalce(CrossRefModel crossRefModel, ReplaceInfoModel replaceInfo, int postion)
        {
            foreach (CrossRefModel child in crossRefModel.Children)
            {
                // Accepts a DisplayType that is exactly "Control" or contains "Control:".
                if (child.ModelInfo.TypeInfo.DisplayType == "Control" || child.ModelInfo.TypeInfo.DisplayType.Contains("Control:"))
                {
                    if (child.Children.Count == 0)
                    {
                        // This pre-filter is a case-sensitive literal search even in
                        // case-insensitive mode, so an entry whose path differs from SearchContent
                        // only in case is skipped before the per-segment test.
                        if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Display &&
                                child.ModelInfo.IsObj == true &&
                                child.ModelInfo.ParentAbsolutePath.IndexOf(replaceInfo.SearchContent) >= 0)
                        {
                            // postion must be a valid index into this entry's segments; a path
                            // with fewer segments makes the indexing throw
                            // IndexOutOfRangeException.
                            var tempParentPath = child.ModelInfo.ParentAbsolutePath.Split('.');
                            bool flagS = true;
                            if (!replaceInfo.IsCaseSensitive)//是否区分大小写
                            {
                                // A segment is rewritten only when it contains SearchContent and
                                // the search alters it.
                                flagS = tempParentPath[postion].IndexOf(replaceInfo.SearchContent, StringComparison.OrdinalIgnoreCase) >= 0;
                            }
                            else
                            {
                                flagS = tempParentPath[postion].IndexOf(replaceInfo.SearchContent) >= 0;
                            }
                            if (flagS)
                            {
                                var textreplace = replace_HMIWindow_ReplaceInfoModel(replaceInfo, tempParentPath[postion]);
                                // A segment that the regex leaves unchanged is not written back.
                                if (textreplace == tempParentPath[postion])
                                {
                                    flagS = false;
                                }
                                if (flagS)
                                {
                                    tempParentPath[postion] = textreplace;
                                    var parent = string.Empty;
                                    for (int i = 0; i < tempParentPath.Length; i++)
                                    {
                                        if (i != tempParentPath.Length - 1)
                                        {
                                            parent += tempParentPath[i] + '.';
                                        }
                                        else
                                        {
                                            parent += tempParentPath[i];
                                        }
                                    }
                                    child.ModelInfo.ParentAbsolutePath = parent;
                                }
                            }

                        }
                    }
                }
                // Recursion covers children of entries that did not match as well, so deeper
                // leaves are reached under any entry.
                cross_HMIWindowRepalce(child, replaceInfo, postion);
            }
            return true;
        }

        /// <summary>
        /// Applies the same filtering and segment rewrite to leaf entries, using the segment index
        /// reported by replace_XmlNode_ReplaceInfoModel.
        /// </summary>
        private bool cross_XmlNode_Repalce(CrossRefModel crossRefModel, ReplaceInfoModel replaceInfo, int postion)
        {
            foreach (CrossRefModel child in crossRefModel.Children)
            {
                if (child.ModelInfo.TypeInfo.DisplayType == "Control" || child.ModelInfo.TypeInfo.DisplayType.Contains("Control:"))
                {
                    if (child.Children.Count == 0)
                    {
                        if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Display &&
                                child.ModelInfo.IsObj == true &&
                                child.ModelInfo.ParentAbsolutePath.IndexOf(replaceInfo.SearchContent) >= 0)
                        {
                            var tempParentPath = child.ModelInfo.ParentAbsolutePath.Split('.');
                            bool flagS = true;
                            if (!replaceInfo.IsCaseSensitive)//是否区分大小写
                            {
                                flagS = tempParentPath[postion].IndexOf(replaceInfo.SearchContent, StringComparison.OrdinalIgnoreCase) >= 0;
                            }
                            else
                            {
                                flagS = tempParentPath[postion].IndexOf(replaceInfo.SearchContent) >= 0;
                            }
                            if (flagS)
                            {
                                var textreplace = replace_HMIWindow_ReplaceInfoModel(replaceInfo, tempParentPath[postion]);
                                if (textreplace == tempParentPath[postion])
                                {
                                    flagS = false;
                                }
                                if (flagS)
                                {
                                    tempParentPath[postion] = textreplace;
                                    var parent = string.Empty;
                                    for (int i = 0; i < tempParentPath.Length; i++)
                                    {
                                        if (i != tempParentPath.Length - 1)
                                        {
                                            parent += tempParentPath[i] + '.';
                                        }
                                        else
                                        {
                                            parent += tempParentPath[i];
                                        }
                                    }
                                    child.ModelInfo.ParentAbsolutePath = parent;
                                }
                            }

                        }
                    }
                }
                // Deeper levels are handled by cross_HMIWindowRepalce, which applies the same
                // rules as the loop above.
                cross_HMIWindowRepalce(child, replaceInfo, postion);
            }
            return true;
        }

        /// <summary>
        /// Replaces at most the first regex match. SearchContent is compiled as a pattern, so
        /// metacharacters take effect and an invalid pattern throws ArgumentException;
        /// ReplaceContent can use substitutions such as $1. Returns an empty string when
        /// replaceInfo is null.
        /// </summary>
        private string replace_ReplaceInfoModel(ReplaceInfoModel replaceInfo, string formatedtext)
        {
            string result = string.Empty;
            if (replaceInfo != null && replaceInfo.IsCaseSensitive == false)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(replaceInfo.SearchContent, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = reg1.Replace(formatedtext, replaceInfo.ReplaceContent, 1);
            }
            else if (replaceInfo != null && replaceInfo.IsCaseSensitive == true)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(replaceInfo.SearchContent);
                result = reg1.Replace(formatedtext, replaceInfo.ReplaceContent, 1);
            }

            return result;
        }

        /// <summary>
        /// Trims the text, splits it on '.', finds the right-most segment containing SearchContent,
        /// replaces the first regex match within that segment and rejoins the segments. Example:
        /// "A.Btn.Btn1" with search "Btn" and replace "Key" gives postion 2 and "A.Btn.Key1". With
        /// no segment containing the search, postion stays 0 and the trimmed text comes back
        /// unchanged.
        /// </summary>
        private string replace_XmlNode_ReplaceInfoModel(ReplaceInfoModel replaceInfo, string formatedtext, out int postion)
        {
            string result = string.Empty;
            postion = 0;
            if (replaceInfo != null && replaceInfo.IsCaseSensitive == false)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(replaceInfo.SearchContent, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                var xmlnodeArray = formatedtext.Trim().Split('.');
                for (int i = xmlnodeArray.Length - 1; i >= 0; i--)
                {
                    // The segment is chosen by a literal substring test but rewritten by the
                    // regex, so a pattern with metacharacters can select a segment that it then
                    // leaves unchanged.
                    if (xmlnodeArray[i].IndexOf(replaceInfo.SearchContent, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        xmlnodeArray[i] = reg1.Replace(xmlnodeArray[i], replaceInfo.ReplaceContent, 1);
                        postion = i;
                        break;
                    }
                }
                // Rejoins with '.' between segments and none after the last.
                var resultTemp = string.Empty;
                for (int i = 0; i < xmlnodeArray.Length; i++)
                {
                    if (i != xmlnodeArray.Length - 1)
                    {
                        resultTemp += xmlnodeArray[i] + '.';
                    }
                    else
                    {
                        resultTemp += xmlnodeArray[i];
                    }
                }
                result = resultTemp;
            }
            else if (replaceInfo != null && replaceInfo.IsCaseSensitive == true)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(replaceInfo.SearchContent);
                var xmlnodeArray = formatedtext.Trim().Split('.');
                for (int i = xmlnodeArray.Length - 1; i >= 0; i--)
                {
                    if (xmlnodeArray[i].IndexOf(replaceInfo.SearchContent) >= 0)
                    {
                        xmlnodeArray[i] = reg1.Replace(xmlnodeArray[i], replaceInfo.ReplaceContent, 1);
                        postion = i;
                        break;
                    }
                }
                var resultTemp = string.Empty;
                for (int i = 0; i < xmlnodeArray.Length; i++)
                {
                    if (i != xmlnodeArray.Length - 1)
                    {
                        resultTemp += xmlnodeArray[i] + '.';
                    }
                    else
                    {
                        resultTemp += xmlnodeArray[i];
                    }
                }
                result = resultTemp;
            }
            return result;
        }

        /// <summary>
        /// Same logic as replace_ReplaceInfoModel: first regex match only, with an empty result for
        /// a null replaceInfo.
        /// </summary>
        private string replace_HMIWindow_ReplaceInfoModel(ReplaceInfoModel replaceInfo, string formatedtext)
        {
            string result = string.Empty;
            if (replaceInfo != null && replaceInfo.IsCaseSensitive == false)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(replaceInfo.SearchContent, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                result = reg1.Replace(formatedtext, replaceInfo.ReplaceContent, 1);

            }
            else if (replaceInfo != null && replaceInfo.IsCaseSensitive == true)
            {
                System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(replaceInfo.SearchContent);
                result = reg1.Replace(formatedtext, replaceInfo.ReplaceContent, 1);
            }

            return result;
        }


        /// <summary>
        /// For each direct child whose NamePath has at least two segments and whose second-to-last
        /// segment contains SearchContent (case-sensitive), the leading segments are overwritten
        /// with the parent's path segments when the child's path does not already contain the
        /// parent's path. Example: parent now "Win.Box1", child "Win.Grp1.Btn" becomes
        /// "Win.Box1.Btn".
        /// </summary>
        private bool crossChildRepalce(XmlNode nodeElement, ReplaceInfoModel replaceInfo)
        {

            if (nodeElement.HasChildNodes)
            {
                foreach (XmlNode node in nodeElement.ChildNodes)
                {
                    var nameTemp = node.GetAttributeValue("@NamePath");
                    if (!string.IsNullOrEmpty(nameTemp))
                    {
                        string[] nameArrtt = nameTemp.Split('.');
                        if (nameArrtt.Length >= 2)
                        {
                            if (nameArrtt[nameArrtt.Length - 2].IndexOf(replaceInfo.SearchContent) >= 0)
                            {
                                var tempStr = nameTemp;
                                if (node.ParentNode != null)
                                {
                                    var parentCompare = node.ParentNode.GetAttributeValue("@NamePath");
                                    if (!string.IsNullOrEmpty(parentCompare))
                                    {
                                        // The copy loop assumes the parent's path has no more
                                        // segments than the child's; a longer parent path makes
                                        // the indexing throw.
                                        if (nameTemp.IndexOf(parentCompare) < 0)
                                        {
                                            var tempReplaceArray = parentCompare.Split('.');
                                            for (int i = 0; i < tempReplaceArray.Length; i++)
                                            {
                                                nameArrtt[i] = tempReplaceArray[i];
                                            }
                                            tempStr = string.Empty;
                                            for (int p = 0; p < nameArrtt.Length; p++)
                                            {
                                                if (p != nameArrtt.Length - 1)
                                                {
                                                    tempStr += nameArrtt[p] + '.';

                                                }
                                                else
                                                {
                                                    tempStr += nameArrtt[p];
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                                // The first child whose computed path equals its current one ends
                                // the whole pass with false, and later siblings are not visited.
                                if (nameTemp.Equals(tempStr))
                                {
                                    return false;
                                }
                                #region 更改窗口XML节点
                                node.SetAttributeValueControlName("@NamePath", tempStr, replaceInfo);
                                #endregion 更改窗口XML节点

                            }
                            // Recursion happens only for children that passed the two-segment
                            // check, and its result is ignored.
                            if (node.HasChildNodes)
                            {
                                crossChildRepalce(node, replaceInfo);
                            }
                        }

                    }
                }
            }
            // True when no child at this level hit the unchanged case.
            return true;
        }

        /// <summary>
        /// Returns an empty string for a valid name, otherwise one of three resource messages. The
        /// text is lowercased first, so categories are judged on the lowercase characters.
        /// </summary>
        public static string InValidMessage(string name)
        {
            if (string.IsNullOrEmpty(name)) { return Resource.ReName_ErrorMsg1; }
            name = name.ToLower();

            // Weighted length: each OtherLetter character, which covers ideographs, counts 8 and
            // every other character counts 1. Example: 25 ideographs reach 200 and pass, while a
            // 26th reaches 208 and fails.
            short length = 0;

            //第一个字符必须是字母或下划线
            //第二个起只能是字母，数字，下划线
            for (int i = 0; i < name.Length; i++)
            {
                UnicodeCategory ch = char.GetUnicodeCategory(name[i]);
                if (ch == UnicodeCategory.OtherLetter) { length += 8; }
                else { length++; }

                // Underscore appears only in isCharNumber, so a leading underscore fails the
                // first-character test.
                bool isCharAlphabet = (ch == UnicodeCategory.UppercaseLetter ||
                                       ch == UnicodeCategory.LowercaseLetter ||
                                       ch == UnicodeCategory.TitlecaseLetter ||
                                       ch == UnicodeCategory.OtherLetter ||
                                       ch == UnicodeCategory.LetterNumber);
                // From the second character on, combining marks, modifier letters, decimal digits
                // and underscore are accepted in addition to letters.
                bool isCharNumber = (ch == UnicodeCategory.NonSpacingMark ||
                                     ch == UnicodeCategory.SpacingCombiningMark ||
                                     ch == UnicodeCategory.ModifierLetter ||
                                     ch == UnicodeCategory.DecimalDigitNumber ||
                                     name[i] == '_');

                //长度不能超过200（其他文字每个计8）
                if (length > 200) { return Resource.ReName_ErrorMsg1; }

                //第一个字符必须是字母或下划线
                if (i == 0)
                {
                    if (!isCharAlphabet) { return Resource.ReName_ErrorMsg2; }
                }
                //第二个起只能是字母，数字，下划线
                else
                {
                    // The non-short-circuit | on two bools gives the same result as ||.
                    if (!(isCharAlphabet | isCharNumber)) { return Resource.ReName_ErrorMsg3; }
                }

            }

            return string.Empty;
        }

        /// <summary>
        /// True when any child's Name equals the candidate, ignoring case through ToUpper. The
        /// candidate's own element is included in the comparison.
        /// </summary>
        private bool CheckUniName(string name, HMIPanel window)
        {
            List<string> uniNames = new List<string>();
            foreach (HMIElement hmiElement in window.Children)
            {
                uniNames.Add(hmiElement.Name.ToUpper());
            }

            return uniNames.Contains(name.ToUpper());
        }

        /// <summary>
        /// Compares the candidate with the NamePath attribute of every child node, so on the XML
        /// route uniqueness is tested on full paths.
        /// </summary>
        private bool CheckUniName(string name, XmlNode window)
        {
            List<string> uniNames = new List<string>();
            foreach (XmlNode hmiElement in window.ChildNodes)
            {
                var nameTemp = hmiElement.GetAttributeValue("@NamePath");
                // Each sibling path is uppercased so that the later Contains works as a
                // case-insensitive match.
                uniNames.Add(nameTemp.ToUpper());
            }

            return uniNames.Contains(name.ToUpper());
        }

        #endregion 替换窗口数据
    }
}
