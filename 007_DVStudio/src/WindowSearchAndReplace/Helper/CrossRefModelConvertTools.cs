/*
 * Searches a cross-reference model tree for text, variables, IO tags, controls or security areas,
 * and turns the hits into display trees. Search resets the shared static CrossRefInfos list and
 * dispatches on the search type to one recursive walker. Each walker appends a CrossRefInfo per
 * hit, and NodeConvertHelper then builds the result node from that list. SearchPattern,
 * SplitContent and GetLineNum locate matches as one-based line and column pairs.
 * CreateSearchResultTreeNode and CloneCrossRefModel rebuild each hit's ancestor chain as display
 * nodes, and MergeTreeHelper folds those chains by name under one Project node;
 * IterateParentCrossRefModel does the same with shallow model clones. Static fields carry state
 * between these calls, so each operation overwrites the lists left by the previous one.
 */
using LantaDex.HMI.Core.Common;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.CrossReferenceModel.ScriptHelper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DVStudio.WindowSearchAndReplace.WindowControl;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using CrossRefHelper = DIAView.Common.CrossReferenceModel.Common.Helper;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;

namespace DVStudio.WindowSearchAndReplace.Helper
{
    public static class CrossRefModelConvertTools
    {
        /// <summary>
        /// Result list of the last Search. Each call replaces it with a new empty list, the
        /// recursive walkers append to it, and it is then handed to
        /// NodeConvertHelper.ConvertToNode.
        /// </summary>
        public static List<CrossRefInfo> CrossRefInfos;
        /// <summary>
        /// Absolute paths of the result models, built by CreateSearchResultTreeNode.
        /// CloneCrossRefModel and ConvertCrossRefModelToSearchResultTreeNode read it to set
        /// IsHightLight, so it must be filled before they run.
        /// </summary>
        private static List<string> resultPathList;
        /// <summary>
        /// Scratch chain for one result, ordered root first. CreateSearchResultTreeNode refills it
        /// per model and sets it to null when it finishes.
        /// </summary>
        private static List<SearchResultTreeNode> cloneCrossRefModelList;
        private static List<CrossRefModel> resultCrossRefModel;

        /// <summary>
        /// Scratch chain of shallow clones for one input model in IterateParentCrossRefModel, with
        /// the topmost kept ancestor first; it is recreated per model and set to null after use.
        /// </summary>
        private static List<CrossRefModel> _crossRefModelList;    // 定义对象集合，存储交叉模型列表
        /// <summary>
        /// 根据搜索模型搜索数据模型，返回结果节点
        /// </summary>
        /// <param name="searchModel"></param>
        /// <param name="crossRefModel"></param>
        /// <returns></returns>
        public static VisualNode Search(SearchModel searchModel, CrossRefModel crossRefModel)
        {
            try
            {
                if (resultCrossRefModel != null)
                {
                    resultCrossRefModel = null;
                }
                // Both lists are recreated on every call, so hits from an earlier search never
                // leak into this one.
                resultCrossRefModel = new List<CrossRefModel>();
                CrossRefInfos = new List<CrossRefInfo>();
                // At most one walker runs per call; a SearchType not listed here leaves
                // CrossRefInfos empty, and the method returns null.
                switch (searchModel.Type)
                {
                    case SearchType.Text:
                        SearchString(searchModel, crossRefModel);
                        break;
                    case SearchType.Variable:
                        // Variable search runs only for terms with a Var. prefix, compared
                        // ignoring case; any other term yields no hits and a null result.
                        if (!string.IsNullOrEmpty(searchModel.SearchContent)
                            && searchModel.SearchContent.StartsWith("Var.", StringComparison.OrdinalIgnoreCase))
                        {
                            SearchVariable(searchModel, crossRefModel);
                        }
                        break;
                    case SearchType.IO:
                        if (!string.IsNullOrEmpty(searchModel.SearchContent))
                        {
                            SearchIOTags(searchModel, crossRefModel);
                        }
                        break;
                    case SearchType.Control:
                        SearchControl(searchModel, crossRefModel);
                        break;
                    case SearchType.SecurityArea:
                        SearchSecurityArea(searchModel, crossRefModel);
                        break;
                }
                // An empty hit list is reported as null rather than as an empty node.
                if (CrossRefInfos.Count == 0)
                {
                    return null;
                }
                return NodeConvertHelper.ConvertToNode(CrossRefInfos);
            }
            catch (Exception ex)
            {
                // Any exception thrown in a walker is logged at info level and returned as null,
                // the same value as an empty search.
                CoreLogger.Info(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Walks the tree depth first. Only leaf nodes of a variable cross-ref type whose text
        /// contains the term are scanned, but the children of every node are visited.
        /// </summary>
        private static void SearchIOTags(SearchModel searchModel, CrossRefModel crossRefModel)
        {
            if (
                CrossRefHelper.IsVariable(crossRefModel.ModelInfo.TypeInfo.CrossRefType) &&
                IsExistString(crossRefModel.ModelInfo.Text, searchModel) &&
                crossRefModel.Children.Count == 0
            )
            {
                // Each IO tag that ScriptTextEditor finds in the text and that contains the term
                // as a substring gives a candidate (culture compare, case set by IsCaseSensitive);
                // several tags in one text can add several entries for the same node.
                foreach (var rInfo in ScriptTextEditor.SearchIOTag(crossRefModel.ModelInfo.Text))
                {
                    if (rInfo.Value.IndexOf(searchModel.SearchContent, searchModel.IsCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        TextInfo tInfo = new TextInfo
                        {
                            ColumnNum = 0,
                            CurrentLine = crossRefModel.Name,
                            Index = 0,
                            LineNum = 1,
                            TotalRows = 1,
                            Value = searchModel.SearchContent,
                        };
                        // Nodes displayed as IOTag are always accepted; any other node's text must
                        // also match the IO pattern checked by IsRegexExceptIOTag.
                        if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "IOTag" || IsRegexExceptIOTag(searchModel, searchModel.SearchContent, crossRefModel.ModelInfo.Text, rInfo))
                        {
                            CrossRefInfos.Add(new CrossRefInfo(tInfo, crossRefModel));
                        }
                    }
                }
            }

            foreach (CrossRefModel child in crossRefModel.Children)
            {
                SearchIOTags(searchModel, child);
            }
        }

        /// <summary>
        /// Returns true when the input contains IO, a dot, at least one character, another dot and,
        /// later, the escaped term. The pattern is unanchored, so IO may occur anywhere in the
        /// input. Example: term Tank1 builds IO\..+\..*Tank1.*, which matches
        /// IO.Server.Tank1.Level.
        /// </summary>
        private static bool IsRegexExceptIOTag(SearchModel searchModel, string searchContent, string input, TextInfo textinfo)
        {
            // An empty term can never match here.
            if (string.IsNullOrEmpty(searchContent))
            {
                return false;
            }
            string pattern = string.Format("IO\\..+\\..*{0}.*", Regex.Escape(searchContent));
            Regex regex = null;
            // Case sensitivity follows the search model, as in the other matchers.
            if (!searchModel.IsCaseSensitive)
            {
                regex = new Regex(pattern, RegexOptions.IgnoreCase);
            }
            else
            {
                regex = new Regex(pattern);
            }
            var result = regex.IsMatch(input);
            if (result)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 搜索变量的引用
        /// </summary>
        /// <param name="search"></param>
        /// <param name="crossRefModel"></param>
        private static void SearchVariable(SearchModel search, CrossRefModel crossRefModel)
        {
            // Only leaf nodes of a variable cross-ref type whose text passes the IsExistString
            // pre-filter are scanned; the children of every node are still visited.
            if (
                CrossRefHelper.IsVariable(crossRefModel.ModelInfo.TypeInfo.CrossRefType) &&
                IsExistString(crossRefModel.ModelInfo.Text, search) &&
                crossRefModel.Children.Count == 0
            )
            {
                foreach (var rInfo in ScriptTextEditor.SearchVariable(crossRefModel.ModelInfo.Text))
                {
                    // A hit needs the whole variable token to equal the term, ignoring case even
                    // when IsCaseSensitive is set; case sensitivity applies only in the
                    // pre-filter.
                    if (rInfo.Value.Equals(search.SearchContent, StringComparison.OrdinalIgnoreCase))
                    {
                        // The TextInfo from ScriptTextEditor is kept as it is, so this hit carries
                        // the token's own position.
                        CrossRefInfos.Add(new CrossRefInfo(rInfo, crossRefModel));
                    }
                }
            }

            foreach (CrossRefModel child in crossRefModel.Children)
            {
                SearchVariable(search, child);
            }
        }

        /// <summary>
        /// 搜索控件的引用
        /// </summary>
        /// <param name="search"></param>
        /// <param name="crossRefModel"></param>
        private static void SearchControl(SearchModel search, CrossRefModel crossRefModel)
        {
            // A node qualifies when its DisplayType starts with Control and its Name, not its
            // text, contains the term.
            if (crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Control") &&
                IsExistString(crossRefModel.Name, search))
            {
                // Fixed position info: the control name stands in as the matched line.
                TextInfo ti = new TextInfo
                {
                    ColumnNum = 0,
                    CurrentLine = crossRefModel.Name,
                    Index = 0,
                    LineNum = 1,
                    TotalRows = 1,
                    Value = search.SearchContent
                };
                // Text and Control types are rewritten to HMIControl on the model itself, so the
                // change stays in the searched tree after the search.
                if (crossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Text ||
                    crossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Control)
                {
                    crossRefModel.ModelInfo.TypeInfo.CrossRefType = CrossRefType.HMIControl;
                }
                CrossRefInfos.Add(new CrossRefInfo(ti, crossRefModel));
            }
            if (crossRefModel.Children.Count != 0)
            {
                foreach (CrossRefModel child in crossRefModel.Children)
                {
                    SearchControl(search, child);
                }
            }
        }

        /// <summary>
        /// 搜索文本
        /// </summary>
        /// <param name="search"></param>
        /// <param name="extensionCrossRefModel"></param>
        private static void SearchString(SearchModel search, CrossRefModel extensionCrossRefModel)
        {
            // Plain-text leaves are searched on their localized value from MultiLanguageHelper,
            // not on the stored resource text.
            if (extensionCrossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Text &&
                !string.IsNullOrEmpty(extensionCrossRefModel.ModelInfo.Text) &&
                extensionCrossRefModel.Children.Count == 0
            )
            {
                var result = SearchPattern(MultiLanguageHelper.DevGetResValue(extensionCrossRefModel.ModelInfo.Text), search);
                // This node is a leaf, so returning early skips no children.
                if (result == null)
                {
                    return;
                }

                if (result.Count > 0)
                {
                    foreach (var info in result)
                    {
                        // The pattern is the escaped term, so each match equals it when case is
                        // ignored.
                        if (info.Value.Equals(search.SearchContent, StringComparison.OrdinalIgnoreCase))
                        {
                            CrossRefInfos.Add(new CrossRefInfo(info, extensionCrossRefModel));
                        }
                    }
                }
            }

            // Script and expression nodes are searched on their raw text at any depth, not only at
            // leaves.
            if (CrossRefHelper.IsScriptOrExpression(extensionCrossRefModel.ModelInfo.TypeInfo.CrossRefType) &&
                !string.IsNullOrEmpty(extensionCrossRefModel.ModelInfo.Text)
            )
            {
                var details = SearchPattern(extensionCrossRefModel.ModelInfo.Text, search);
                if (details != null && details.Count > 0)
                {
                    foreach (var info in details)
                    {
                        if (info.Value.Equals(search.SearchContent, StringComparison.OrdinalIgnoreCase))
                        {
                            CrossRefInfos.Add(new CrossRefInfo(info, extensionCrossRefModel));
                        }
                    }
                }
            }

            if (extensionCrossRefModel.Children.Count != 0)
            {
                foreach (CrossRefModel child in extensionCrossRefModel.Children)
                {
                    SearchString(search, child);
                }
            }
        }

        /// <summary>
        /// Finds the term as an escaped literal, optionally wrapped in \b word boundaries. It
        /// returns at most one TextInfo per line, with a one-based line and column, or null for
        /// blank content. Example: with whole-word on, Tank matches in Tank.Level but not in Tank1.
        /// </summary>
        public static List<TextInfo> SearchPattern(string content, SearchModel search)
        {
            var pattern = Regex.Escape(search.SearchContent);
            if (search.IsMatchFullWord)
            {
                pattern = "\\b" + pattern + "\\b";
            }
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }
            Dictionary<int, int> indexDictionary;
            string[] itemList;
            bool res = SplitContent(content, out indexDictionary, out itemList);
            if (!res)
            {
                return null;
            }

            // SplitContent counts every line break as one character, so CRLF is folded to LF
            // before matching; this keeps match indices aligned with the offsets in
            // indexDictionary.
            if (content.Contains("\r\n"))
            {
                content = content.Replace("\r\n", "\n");
            }

            List<TextInfo> detailsLi = new List<TextInfo>();
            foreach (var item in Regex.Matches(content, pattern,
                (search.IsCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase)))
            {

                // Each Match is a Group, so this test passes for every match.
                if (item is Group)
                {
                    var group = item as Group;
                    int[] lineNumAndColumnNum = GetLineNum(group.Index, indexDictionary, itemList);
                    // GetLineNum returns a one-based line number, so one is subtracted to index
                    // the line array.
                    string curLine = itemList[lineNumAndColumnNum[0] - 1];

                    // Only the first match on a line is kept and later ones on the same line are
                    // dropped, while TotalRows still counts every line.
                    bool flag = false;
                    foreach (var value in detailsLi)
                    {
                        if (value.LineNum.Equals(lineNumAndColumnNum[0]))
                        {
                            flag = true;
                        }
                    }

                    if (!flag)
                    {
                        detailsLi.Add(new TextInfo
                        {
                            ColumnNum = lineNumAndColumnNum[1],
                            CurrentLine = curLine,
                            Index = group.Index,
                            LineNum = lineNumAndColumnNum[0],
                            TotalRows = itemList.Length,
                            Value = item.ToString()
                        });
                    }
                }
            }

            return detailsLi;
        }

        /// <summary>
        /// Splits the content into lines on LF or CRLF and maps each one-based line number to the
        /// one-based offset of its first character, counting every break as one character. Example:
        /// ab, LF, cd, LF, e gives the lines ab, cd and e with offsets 1:1, 2:4 and 3:7.
        /// </summary>
        private static bool SplitContent(string content, out Dictionary<int, int> indexDictionary, out string[] itemList)
        {
            indexDictionary = null;
            itemList = null;
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            // At a CR LF pair the LF separator cannot match at the CR, so CRLF is taken as one
            // break and no CR is left in the lines.
            itemList = content.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.None);
            int totalIndex = 1;
            indexDictionary = new Dictionary<int, int> { { 1, 1 } };
            for (int i = 1; i < itemList.Length; i++)
            {
                totalIndex = totalIndex + itemList[i - 1].Length + 1;
                indexDictionary.Add(i + 1, totalIndex);
            }

            return true;
        }

        private static int[] GetLineNum(int index, Dictionary<int, int> indexDictionary, string[] itemList)
        {
            index += 1;
            for (int i = 1; i < indexDictionary.Count; i++)
            {
                if (index >= indexDictionary[i] && index < indexDictionary[i + 1])
                {
                    return new int[] { i, index - indexDictionary[i] + 1 };
                }
            }
            return new int[] { itemList.Length, index - indexDictionary[itemList.Length] + 1 };
        }

        /// <summary>
        /// Fills SearchContent depth first on this node and all its descendants, keeping any value
        /// that is already set.
        /// </summary>
        private static void SetSearchContent(SearchResultTreeNode searchContent, string searchContentstring)
        {
            if (string.IsNullOrEmpty(searchContent.SearchContent))
            {
                searchContent.SearchContent = searchContentstring;
            }
            for (int i = 0; i < searchContent.ChildrenNode.Count; i++)
            {
                SetSearchContent(searchContent.ChildrenNode[i], searchContentstring);
            }
        }

        /// <summary>
        /// 得到SearchResultTreeNode
        /// </summary>
        /// <param name="resultCrossRefModels"></param>
        /// <returns></returns>
        private static SearchResultTreeNode CreateSearchResultTreeNode(List<CrossRefModel> resultCrossRefModels)
        {
            resultPathList = new List<string>();
            // Non-object models add .DisplayName to the path, matching the NamePath that
            // CloneCrossRefModel gives its text nodes, so those nodes get highlighted.
            resultPathList = resultCrossRefModels.ConvertAll<string>(
                    item =>
                    {
                        return item.ModelInfo.ParentAbsolutePath + (!item.ModelInfo.IsObj ? "." + item.ModelInfo.TypeInfo.DisplayName : "");
                    }
              );
            string projectIconPath = null;
            // A missing Project key leaves the icon null.
            IconResource.ImagePathDictionary.TryGetValue("Project", out projectIconPath);
            var project = new SearchResultTreeNode()
            {
                Name = "Project",
                ObjectType = "Project",
                IsExpand = true,
                Icon = projectIconPath
            };
            cloneCrossRefModelList = new List<SearchResultTreeNode>();
            foreach (CrossRefModel crossRefModel in resultCrossRefModels)
            {
                // Only the list is cleared; nodes from earlier results stay in the tree they were
                // merged into.
                cloneCrossRefModelList.Clear();
                CloneCrossRefModel(crossRefModel);
                if (cloneCrossRefModelList.Count >= 1)
                {
                    // 循环拿到要遍历的路径树
                    for (int i = 0; i < cloneCrossRefModelList.Count - 1; i++)
                    {
                        cloneCrossRefModelList[i].AddNode(cloneCrossRefModelList[i + 1]);
                    }
                    // A chain whose top node is WindowRoot or IO is merged whole; otherwise the
                    // top node is dropped and merging starts at the second node.
                    if (string.Equals(cloneCrossRefModelList[0].ObjectType, "WindowRoot", StringComparison.CurrentCultureIgnoreCase))
                    {
                        MergeTreeHelper(cloneCrossRefModelList[0], project);
                    }
                    else if (string.Equals(cloneCrossRefModelList[0].ObjectType, "IO", StringComparison.CurrentCultureIgnoreCase))
                    {
                        MergeTreeHelper(cloneCrossRefModelList[0], project);
                    }
                    else
                    {
                        MergeTreeHelper(cloneCrossRefModelList[1], project);
                    }

                }

            }
            cloneCrossRefModelList = null;
            return project;
        }

        /// <summary>
        /// 树的拼接。相同路径的节点Children进行合并
        /// </summary>
        /// <param name="src"></param>
        /// <param name="des"></param>
        public static void MergeTreeHelper(SearchResultTreeNode src, SearchResultTreeNode des)
        {
            var oldNode = MergeTree(src, des);
            if (oldNode != null) //如果有相同的，递归合并Children树
            {
                foreach (SearchResultTreeNode item in src.ChildrenNode)
                {
                    MergeTreeHelper(item, oldNode);
                }
            }
            else//没有相同的,直接插入到末尾
            {
                des.ChildrenNode.Add(src);
            }
        }

        /// <summary>
        /// 遍历同一层的节点，是否重复
        /// </summary>
        /// <param name="src"></param>
        /// <param name="des"></param>
        /// <returns></returns>
        private static SearchResultTreeNode MergeTree(SearchResultTreeNode src, SearchResultTreeNode des)
        {
            foreach (SearchResultTreeNode item in des.ChildrenNode)
            {
                if (string.Equals(item.Name, src.Name))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <param name="crossRefModel"></param>
        private static void CloneCrossRefModel(CrossRefModel crossRefModel)
        {
            if (crossRefModel == null)
            {
                return;
            }
            // A leaf value node with text gets an extra node that shows the text itself, unless it
            // displays as Project, HistoryVariableRoot or UserScript.
            if (!crossRefModel.ModelInfo.IsObj &&
                !string.IsNullOrEmpty(crossRefModel.ModelInfo.Text) &&
                crossRefModel.Children.Count == 0 &&
                !string.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayType, "Project", StringComparison.CurrentCultureIgnoreCase) &&
                !string.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayType, "HistoryVariableRoot", StringComparison.CurrentCultureIgnoreCase) &&
                !string.Equals(crossRefModel.ModelInfo.TypeInfo.DisplayType, "UserScript", StringComparison.CurrentCultureIgnoreCase)) //底层是只有一个文本框的
            {
                string namePath = crossRefModel.ModelInfo.ParentAbsolutePath + "." + crossRefModel.ModelInfo.TypeInfo.DisplayName;
                string crossRefModelName = crossRefModel.ModelInfo.Text;
                if (crossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Text)
                {
                    // Text-type nodes show the localized text instead of the resource key.
                    crossRefModelName = MultiLanguageHelper.DevGetResValue(crossRefModel.ModelInfo.Text);  //获取多语言文字
                }
                var extensionPropertygridInfo = new SearchResultTreeNode
                {
                    Name = crossRefModelName,
                    NamePath = namePath,
                    IsExpand = false,
                    IsHightLight = resultPathList.Contains(namePath),
                };
                // The text node is inserted first and the model node then goes in front of it, so
                // the chain runs model, then text.
                cloneCrossRefModelList.Insert(0, extensionPropertygridInfo);
                cloneCrossRefModelList.Insert(0, ConvertCrossRefModelToSearchResultTreeNode(crossRefModel));

            }
            else  //底层多文本框的
            {
                cloneCrossRefModelList.Insert(0, ConvertCrossRefModelToSearchResultTreeNode(crossRefModel));
            }
            CloneCrossRefModel(crossRefModel.Parent);
        }

        /// <summary>
        /// Makes one display node for a model. Highlighting reads resultPathList, so that list must
        /// be built first.
        /// </summary>
        private static SearchResultTreeNode ConvertCrossRefModelToSearchResultTreeNode(CrossRefModel crossRefModel)
        {
            // Control nodes use the Control icon, enable the context menu and are named by
            // DisplayName without the empty-name fallback.
            if (crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Control"))
            {
                string iconLink = null;
                // This names the other namespace's IconResource explicitly, because an unqualified
                // IconResource here resolves to the Helper class in the enclosing namespace, whose
                // map has no Control key.
                LantaDex.RTDB.Config.CrossReferenceView.ViewModel.IconResource.ImagePathDictionary.TryGetValue("Control", out iconLink);
                return new SearchResultTreeNode
                {
                    Name = crossRefModel.ModelInfo.TypeInfo.DisplayName,
                    NamePath = crossRefModel.ModelInfo.ParentAbsolutePath,
                    ObjectType = crossRefModel.ModelInfo.TypeInfo.DisplayType,
                    IsExpand = true,
                    Icon = iconLink,
                    IsOpenContextMenu = true,
                    IsHightLight = resultPathList.Contains(crossRefModel.ModelInfo.ParentAbsolutePath),
                };
            }


            string iconPath = null;
            // The icon key is the CrossRefType name when that value is set, and otherwise the
            // DisplayType; a key missing from the map leaves the icon null.
            IconResource.ImagePathDictionary.TryGetValue(
                                                        crossRefModel.ModelInfo.TypeInfo.CrossRefType.HasValue ?
                                                            crossRefModel.ModelInfo.TypeInfo.CrossRefType.ToString()
                                                            : crossRefModel.ModelInfo.TypeInfo.DisplayType, out iconPath

                                                            );


            // Event nodes always take the icon keyed by their DisplayType, overriding the lookup
            // above.
            if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "Event")
            {
                IconResource.ImagePathDictionary.TryGetValue(crossRefModel.ModelInfo.TypeInfo.DisplayType, out iconPath);
            }
            // An empty DisplayName is logged and replaced by the model's Name.
            if (string.IsNullOrEmpty(crossRefModel.ModelInfo.TypeInfo.DisplayName))
            {
                CoreLogger.Info(crossRefModel.ModelInfo.ParentAbsolutePath + "节点:DisplayName为空！");
                return new SearchResultTreeNode
                {
                    Name = crossRefModel.Name,
                    NamePath = crossRefModel.ModelInfo.ParentAbsolutePath,
                    ObjectType = crossRefModel.ModelInfo.TypeInfo.DisplayType,
                    IsExpand = true,
                    Icon = iconPath,
                    IsHightLight = resultPathList.Contains(crossRefModel.ModelInfo.ParentAbsolutePath),
                };
            }
            return new SearchResultTreeNode
            {
                Name = crossRefModel.ModelInfo.TypeInfo.DisplayName,
                NamePath = crossRefModel.ModelInfo.ParentAbsolutePath,
                ObjectType = crossRefModel.ModelInfo.TypeInfo.DisplayType,
                IsExpand = true,
                Icon = iconPath,
                IsHightLight = resultPathList.Contains(crossRefModel.ModelInfo.ParentAbsolutePath),
            };
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="search"></param>
        /// <param name="refModel"></param>
        private static void SearchSecurityArea(SearchModel search, CrossRefModel refModel)
        {
            if (refModel.ModelInfo.TypeInfo.CrossRefType.Equals(CrossRefType.ComDataGuidance) &&
                IsExistString(refModel.ModelInfo.Text, search)
            )
            {
                foreach (var rInfo in ScriptTextEditor.SearchSecurityArea(refModel.ModelInfo.Text))
                {
                    if (rInfo.Value.Equals(search.SearchContent, StringComparison.OrdinalIgnoreCase))
                    {
                        CrossRefInfos.Add(new CrossRefInfo(rInfo, refModel));
                    }
                }
            }

            foreach (CrossRefModel child in refModel.Children)
            {
                SearchSecurityArea(search, child);
            }
        }

        /// <summary>
        /// Pre-filter shared by the walkers that uses the same escaped, optionally whole-word
        /// pattern as SearchPattern; a null or empty source gives false.
        /// </summary>
        private static bool IsExistString(string srcString, SearchModel search)
        {
            if (string.IsNullOrEmpty(srcString))
            {
                return false;
            }
            var pattern = Regex.Escape(search.SearchContent);
            if (search.IsMatchFullWord)
            {
                pattern = "\\b" + pattern + "\\b";
            }
            var options = search.IsCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
            return Regex.IsMatch(srcString, pattern, options);
        }

        /// <summary>
        /// 得到父节点并双向赋值
        /// </summary>
        /// <param name="crossRefModelList"></param>
        public static CrossRefModel IterateParentCrossRefModel(List<CrossRefModel> crossRefModelList)
        {
            List<CrossRefModel> crossRefModelsTemp = new List<CrossRefModel>();

            foreach (CrossRefModel crossRefModel in crossRefModelList)
            {
                _crossRefModelList = new List<CrossRefModel>();    //对象集合，存储交叉模型列表
                GetCrossRefModelRoot(crossRefModel);     //获取Root对象
                if (_crossRefModelList.Count != 0)
                {
                    if (_crossRefModelList.Count > 1)
                    {
                        // Each clone adopts the next one, so the first element heads the chain.
                        for (int i = 0; i < _crossRefModelList.Count - 1; i++)
                        {
                            _crossRefModelList[i].Children.Add(_crossRefModelList[i + 1]);
                        }
                    }
                    crossRefModelsTemp.Add(_crossRefModelList[0]);
                    _crossRefModelList = null;
                }
            }
            // Synthetic root marked as an object, with both DisplayType and DisplayName set to
            // Project.
            var projectTemp = new CrossRefModel()
            {
                Name = "Project",
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayType = "Project",
                        DisplayName = "Project",
                    }
                }
            };
            foreach (CrossRefModel crossRefModel in crossRefModelsTemp)
            {
                SearchAndReplaceHelper.MergeTreeHelper(crossRefModel, projectTemp);
            }
            return projectTemp;
        }

        /// <summary>
        /// 得到节点的Root节点
        /// </summary>
        /// <param name="crossRefModel"></param>
        private static void GetCrossRefModelRoot(CrossRefModel crossRefModel)
        {
            if (crossRefModel != null)
            {
                CrossRefModel tempCrossRefModel = NodeClone(crossRefModel);
                _crossRefModelList.Insert(0, tempCrossRefModel);
            }
            else
            {
                return;
            }
            if (crossRefModel.Parent != null && !string.Equals(crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType, "Project", StringComparison.CurrentCultureIgnoreCase))
            {
                GetCrossRefModelRoot(crossRefModel.Parent);
            }
        }

        /// <summary>
        /// 赋值克隆节点方法
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <returns></returns>
        private static CrossRefModel NodeClone(CrossRefModel crossRefModel)
        {
            try
            {
                var tempCrossRefModel = new CrossRefModel()
                {
                    Name = crossRefModel.Name,
                    ModelInfo = crossRefModel.ModelInfo
                };
                return tempCrossRefModel;
            }
            catch (Exception ex)
            {
                CoreLogger.Info("CrossRefModel NodeClone error info:" + Environment.NewLine + ex.Message);
                return null;
            }
        }
    }
}
