/*
 * Drives the search-and-replace window. Search looks up cross-references for the text and type in
 * ReplaceModel, shows them in the window's result tree and enables replacing for the five
 * replaceable types. Replace asks for confirmation and checks that the replacement names something
 * that exists. It then hands every reference in the current tree to the replace and reruns the
 * search. Both need an open project and do their tree work in an action queued on the main
 * window's dispatcher. ReplaceModel.CanReplace is set here only by a search, so a search must run
 * before Replace is enabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using DIAView.Common;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DiaView.MainFrame.Interface.Resources;
using SCADA.HMI.Windows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.User;
using SCADA.RTDB.Model.Variable;
using SCADA.RTDB.Model.StructVariable;
using System.Windows.Input;
using DVStudio.WindowSearchAndReplace.WindowControl.View;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using DVStudio.WindowSearchAndReplace.Interface;
using DVStudio.WindowSearchAndReplace.Implement;
using DVStudio.WindowSearchAndReplace.Generic;
using DiaView.MainFrame.Interface;
using System.Windows.Threading;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.CrossReferenceModel.ScriptHelper;

using System.Xaml;
using DVStudio.WindowSearchAndReplace.WindowControl.Command;

namespace DVStudio.WindowSearchAndReplace.WindowControl.ViewModel
{
    public class ReplaceViewModel : PropertyChangedBase
    {
        #region 成员变量

        private string _info;
        private readonly IReplace _replace;
        private ReplaceModel _replaceModel;
        public int _searchResultCount = 0;

        /// <summary>
        /// The owning window; its CrossRefContentTree holds the search results that Replace works
        /// on, and its editable flag is set by each search.
        /// </summary>
        public ReplaceWindow _replaceWindow;


        #endregion

        #region UI绑定
        /// <summary>
        /// 搜索结果
        /// </summary>
        public SearchResultTreeNode SearchResultModel { get; protected set; }

        /// <summary>
        /// 信息提示
        /// </summary>
        public string Info
        {
            get { return _info; }
            set
            {
                if (_info != value)
                {
                    _info = value;
                    OnPropertyChanged("Info");
                }
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="windowPath"></param>
        /// <param name="replaceWindow"></param>
        public ReplaceViewModel(string windowPath, ReplaceWindow replaceWindow)
        {
            _replaceWindow = replaceWindow;
            // The second argument of each command is its enable check.
            Replace = new RelayCommand(ReplaceExecute, CanReplace);
            Search = new RelayCommand(SearchExecute, CanSearch);
            this.ReplaceModel = new Model.ReplaceModel();
            _replace = new WindowVariableReplace();
            string iconPath;
            // If the dictionary has no Project entry, iconPath stays null and the root node's icon
            // is hidden through IconVisibility.
            IconResource.ImagePathDictionary.TryGetValue("Project", out iconPath);
            // The root node starts expanded; the searches in this class put their results into the
            // window's tree, not under this node.
            this.SearchResultModel = new WindowSearchAndReplace.WindowControl.Model.SearchResultTreeNode(){Name = "Project",ObjectType = "Project",IsExpand= true,Icon = iconPath};
        }

        public ReplaceModel ReplaceModel
        {
            get { return _replaceModel; }
            set
            {
                _replaceModel = value;
                OnPropertyChanged("ReplaceModel");
            }
        }

        public RelayCommand Replace { get; set; }

        public RelayCommand Search { get; set; }

        #endregion

        #region  代替命令

        public bool CanReplace(object o)
        {
            // All four conditions must hold: both texts non-empty, different under ordinal
            // case-sensitive comparison, and a replaceable search already run. For example,
            // replacing "Tag1" with "tag1" is allowed, but "Tag1" with "Tag1" is not.
            return !string.IsNullOrEmpty(this.ReplaceModel.ReplaceContent)
                   && !string.IsNullOrEmpty(this.ReplaceModel.SearchContent)
                   && !string.Equals(this.ReplaceModel.ReplaceContent, this.ReplaceModel.SearchContent)
                   && this.ReplaceModel.CanReplace;
        }

        public void UpdateReplaceHistory()
        {
            // A non-empty replacement is added only once; Contains matches exactly and
            // case-sensitively, so "Tag1" and "tag1" are both kept.
            if (!string.IsNullOrEmpty(this.ReplaceModel.ReplaceContent) &&
                !this.ReplaceModel.ReplaceContentCollection.ListOfHistory.Contains(this.ReplaceModel.ReplaceContent))
            {

                // ListOfHistory is an IEnumerable, so a new list with the extra entry is built and
                // assigned in place of the old one.
                List<string> temp = this.ReplaceModel.ReplaceContentCollection.ListOfHistory.ToList();
                temp.Add(this.ReplaceModel.ReplaceContent);
                this.ReplaceModel.ReplaceContentCollection.ListOfHistory = temp;
            }
        }

        public void ReplaceExecute(object o)
        {
            // Any answer but Yes aborts before anything is checked or changed.
            if (MessageBox.Show(Resources.Resource.WhetherToReplace, Resources.Resource.SearchAndReplace, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            {
                return;
            }
            // Without an open project nothing is replaced and Info is cleared.
            if (ProjectManager.CreateInstance().CurrentProject == null)
            {
                this.Info = String.Empty;
                return;
            }
            // The checks below only confirm that the replacement names something real; any failure
            // reports a replace count of zero and leaves the project untouched. Function and
            // Control have no check here.
            if(this.ReplaceModel.Type == SearchType.Variable)
            {
                // A plain variable may only be replaced by another plain variable; if the
                // replacement is not found as one, nothing is replaced.
                var variable = ProjectConfigManager.GetInstance<IVariableCommand>().GetVariable(ReplaceModel.SearchContent);
                //如果旧变量是普通变量
                if (variable != null)
                {
                    var newVariable = ProjectConfigManager.GetInstance<IVariableCommand>().GetVariable(ReplaceModel.ReplaceContent);
                    if (newVariable == null)
                    {
                        this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                        return;
                    }
                }
                else
                {
                    //如果是结构变量或者结构体成员变量
                    var oldVariable = GetStructVar(ReplaceModel.SearchContent);
                    // Otherwise both names must resolve to struct-variable groups with the same
                    // StrucId, so a struct variable can't be swapped for one of a different struct
                    // type.
                    if (oldVariable == null)
                    {
                        this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                        return;
                    }
                    var newVariable = GetStructVar(ReplaceModel.ReplaceContent);
                    //旧变量是结构变量或者结构体成员变量
                    if (newVariable == null)
                    {
                        this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                        return;
                    }
                    if(oldVariable.StrucId!=newVariable.StrucId)
                    {
                        this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                        return;
                    }
                }
            }
            else if(this.ReplaceModel.Type == SearchType.SecurityArea)
            {
                // The replacement must be an existing security area of the project's User applet;
                // without that applet nothing is replaced.
                UserApplet userApp = ProjectManager.CreateInstance().CurrentProject.ServerApplets["User"] as UserApplet;
                if (userApp != null)
                {
                    var userInfo = userApp.UserGroup.GetSecurityAreaByName(ReplaceModel.ReplaceContent);
                    if (userInfo == null)
                    {
                        this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                        return;
                    }
                }
                else
                {
                    this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                    return;
                }
            }
            //新内容替换旧内容后,需要验证输入替换内容的有效性
            else if (this.ReplaceModel.Type == SearchType.IO)
            {
               
                // For IO, only the presence of the IO applet is checked, not the replacement name
                // itself.
                if (ProjectManager.CreateInstance().CurrentProject.ServerApplets["IO"] == null)
                {
                    this.Info = Resources.Resource.SearchReplace_ReplaceCount + 0.ToString();
                    return;
                }   	
            }

            //记录最近历史记录
            UpdateReplaceHistory();
            // With no search result in the tree there is nothing to replace; the replace history
            // has already been updated at this point, and Info is left as it was.
            if (_replaceWindow.CrossRefContentTree.VisualNode==null)
            {
                return;
            }
            // The replace works on exactly the references currently shown in the result tree, not
            // on a fresh lookup.
            var crossRefInfos = _replaceWindow.CrossRefContentTree.VisualNode?.GetCrossRefInfos();
            //datacontext为空，没有执行查找操作,不执行替换操作
            if (crossRefInfos == null || crossRefInfos.Count == 0)
            {
                this.Info = Resources.Resource.Search_ViewModelTip;
                return;
            }

            // Taken before the replace, so the final ratio uses the count the user saw.
            var totalResult = crossRefInfos.Count;
            ReplaceInfoModel replaceInfo = new ReplaceInfoModel();
            // Runs later on the UI thread through BeginInvoke, so ReplaceExecute returns before
            // any reference changes, and Info updates only when the action runs.
            Action action = () =>
            {
                // Each branch builds the same options and differs only in ReplaceSearchType;
                // ReplacedErrorCount is read from replaceInfo after the call.
                if (this.ReplaceModel.Type == SearchType.Variable)
                {
                    replaceInfo = new ReplaceInfoModel()
                    {
                        CanMatchFullWord = this.ReplaceModel.CanMatchFullWord,
                        IsCaseSensitive = this.ReplaceModel.IsCaseSensitive,
                        SearchContent = this.ReplaceModel.SearchContent,
                        ReplaceContent = this.ReplaceModel.ReplaceContent,
                        SearchType = ReplaceSearchType.Variable
                    };
                    CrossRefMap.Replace(crossRefInfos, ReplaceModel.ReplaceContent, replaceInfo);
                }
                else if (this.ReplaceModel.Type == SearchType.IO)
                {
                    replaceInfo = new ReplaceInfoModel()
                    {
                        CanMatchFullWord = this.ReplaceModel.CanMatchFullWord,
                        IsCaseSensitive = this.ReplaceModel.IsCaseSensitive,
                        SearchContent = this.ReplaceModel.SearchContent,
                        ReplaceContent = this.ReplaceModel.ReplaceContent,
                        SearchType = ReplaceSearchType.IO
                    };
                    CrossRefMap.Replace(crossRefInfos, ReplaceModel.ReplaceContent, replaceInfo);
                }
                else if (this.ReplaceModel.Type == SearchType.Function)
                {
                    //代替函数
                    replaceInfo = new ReplaceInfoModel()
                    {
                        CanMatchFullWord = this.ReplaceModel.CanMatchFullWord,
                        IsCaseSensitive = this.ReplaceModel.IsCaseSensitive,
                        SearchContent = this.ReplaceModel.SearchContent,
                        ReplaceContent = this.ReplaceModel.ReplaceContent,
                        SearchType = ReplaceSearchType.Function
                    };
                    CrossRefMap.Replace(crossRefInfos, ReplaceModel.ReplaceContent, replaceInfo);
                }
                else if (this.ReplaceModel.Type == SearchType.Control)
                {
                    //代替控件
                    replaceInfo = new ReplaceInfoModel()
                    {
                        CanMatchFullWord = this.ReplaceModel.CanMatchFullWord,
                        IsCaseSensitive = this.ReplaceModel.IsCaseSensitive,
                        SearchContent = this.ReplaceModel.SearchContent,
                        ReplaceContent = this.ReplaceModel.ReplaceContent,
                        SearchType = ReplaceSearchType.Control
                    };
                    // Every terminal in the result is re-tagged with CrossRefType.Control before
                    // the shared replace call.
                    foreach (var cFInfo in crossRefInfos)
                    {
                        //控件标记为0x1000，与交叉引用定义一致
                        cFInfo.Terminal.ModelInfo.TypeInfo.CrossRefType = CrossRefType.Control;
                    }
                    CrossRefMap.Replace(crossRefInfos, ReplaceModel.ReplaceContent, replaceInfo);
                }
                else
                {
                    //代替安全区
                    replaceInfo = new ReplaceInfoModel()
                    {
                        CanMatchFullWord = this.ReplaceModel.CanMatchFullWord,
                        IsCaseSensitive = this.ReplaceModel.IsCaseSensitive,
                        SearchContent = this.ReplaceModel.SearchContent,
                        ReplaceContent = this.ReplaceModel.ReplaceContent,
                        SearchType = ReplaceSearchType.SecurityArea
                    };
                    // Security areas go through ReplaceSecurity, which edits the comma-separated
                    // area text of each terminal directly.
                    ReplaceSecurity(crossRefInfos, replaceInfo);
                }

                    // Shows succeeded over total; with 10 references and 2 errors the text ends in
                    // "8 / 10".
                    Info = Resources.Resource.SearchReplace_ReplaceCount +
                       (totalResult - replaceInfo.ReplacedErrorCount).ToString() + 
                       " / " + totalResult.ToString();
                // Reruns the search with the same model so the tree reflects the text after
                // replacing.
                var replaceResult = SearchHelper.GetResult(this.ReplaceModel);
                _replaceWindow.CrossRefContentTree.VisualNode = replaceResult;
            };
            ((MainWindow)Application.Current.MainWindow).Dispatcher.BeginInvoke(action, null);

        }


    
    
        #endregion
        /// <summary>
        /// Looks the path up as a group under the Variable applet's root group and returns it only
        /// when that group is a struct variable; a plain variable name or an unknown path gives
        /// null.
        /// </summary>
        public static StructVariable GetStructVar(string path)
        {
            VariableGroup group = (ProjectObjectManager.Project.GetServerApplet("Variable") as VariableApplet).RootGroup.FindGroup(path);
            if (group != null && group.GroupType == VarGroupType.StructVariable)
            {
                return group as StructVariable;
            }
            return null;
        }

        public void ReplaceSecurity(IList<CrossRefInfo> crossRefInfos, ReplaceInfoModel replaceInfo)
        {

            if (crossRefInfos == null || replaceInfo == null)
            {
                return;
            }
            // Grouping by Terminal handles each referencing object once, even when it holds
            // several matches.
            var groupByRefModelList = crossRefInfos.GroupBy(item => item.Terminal);
            foreach (var groupByRefModel in groupByRefModelList)
            {
                // refInfo is passed by ref below and receives the edited text.
                var refInfo = groupByRefModel.Key.ModelInfo.Text;
                var oldStr = groupByRefModel.Key.ModelInfo.Text;

                ScriptTextEditor.ReplaceContent(groupByRefModel.ToList().Select(item => item.ScriptInfo).ToList(), ReplaceModel.ReplaceContent, ref refInfo);
                // Drops duplicate entries that replacing can create: if the text becomes
                // "AreaB,AreaB", it is stored as "AreaB".
                refInfo = string.Join(",", refInfo.Split(',').Distinct());
                groupByRefModel.Key.ModelInfo.Text = refInfo;
            }

            // The terminal of each group is then passed to the project map's replace together with
            // the options.
            var rootRefList = groupByRefModelList.Select(item => item.Key).ToList();
            CrossRefMap.CurrentProjectMap().Replace(rootRefList, replaceInfo);

        }

        private bool CanSearch(object arg)
        {
            return !string.IsNullOrEmpty(this.ReplaceModel.SearchContent);
        }

        /// <summary>
        /// 搜索,可以搜索HMI窗口，RTDB信号点，还有URS信号点
        /// </summary>
        /// <param name="obj"></param>  
        private void SearchExecute(object obj)
        {
            if (ProjectManager.CreateInstance().CurrentProject == null)
            {
                this.Info = String.Empty;
                return;
            }
            // Clears any earlier status before the new search is queued.
            this.Info = String.Empty;

            // Each distinct non-empty search text is appended once, by building and assigning a
            // new list.
            if (!string.IsNullOrEmpty(this.ReplaceModel.SearchContent) &&
                !this.ReplaceModel.SearchContentCollection.ListOfHistory.Contains(this.ReplaceModel.SearchContent))
            {

                List<string> temp = this.ReplaceModel.SearchContentCollection.ListOfHistory.ToList();
                temp.Add(this.ReplaceModel.SearchContent);
                this.ReplaceModel.SearchContentCollection.ListOfHistory = temp;
            }

            //根据path获取crossRefInfo的query
            Action action = new Action(() =>
            {
                // The lookup runs inside the queued action on the UI thread.
                var searchResultTempt = SearchHelper.GetResult(this.ReplaceModel);
                this.Info = searchResultTempt == null ? Resources.Resource.Search_ViewModelTip : string.Empty;

                // These five types can be replaced; any other type leaves the result tree
                // read-only and disables Replace.
                if (this.ReplaceModel.Type == SearchType.Variable||
                    this.ReplaceModel.Type == SearchType.SecurityArea ||
                    this.ReplaceModel.Type == SearchType.IO ||
                    this.ReplaceModel.Type == SearchType.Function ||
                    this.ReplaceModel.Type == SearchType.Control)
                {
                    ReplaceModel.CanReplace = true;
                    _replaceWindow.CrossRefContentTree.Editable = true;
                }
                else
                {
                    ReplaceModel.CanReplace = false;
                    _replaceWindow.CrossRefContentTree.Editable = false;
                }
                _replaceWindow.CrossRefContentTree.VisualNode = searchResultTempt;

                // With no result, the tree has just been cleared and the count shown is 0.
                if (searchResultTempt == null)
                {
                    //搜索项为空，需更新搜索结果字段
                    this.Info = Resources.Resource.SearchReplace_SearchCount + 0.ToString();
                    return;
                }
                // The count is the number of entries GetCrossRefInfos returns from the new tree,
                // the same number Replace later uses as its total.
                this.Info = Resources.Resource.SearchReplace_SearchCount +
                            _replaceWindow.CrossRefContentTree.VisualNode?.GetCrossRefInfos().Count;
            });
            ((MainWindow)Application.Current.MainWindow).Dispatcher.BeginInvoke(action, null);
        }

        /// <summary>
        /// Collects every cross-reference stored under the exact key oldStr from all terminals
        /// under the given root, using each terminal's variable map; terminals without a map or
        /// without the key add nothing.
        /// </summary>
        private List<CrossRefInfo> GetCrossRefInfo(CrossRefModel rootCrossRefModel, string oldStr)
        {
            var crossRefInfo = new List<CrossRefInfo>();
            var allTerminals = rootCrossRefModel.GetTerminals();
            foreach (var cfModel in allTerminals)
            {
                var allVariable = cfModel.SearchAllVariables();
                if (allVariable != null && allVariable.ContainsKey(oldStr))
                {
                    crossRefInfo.AddRange(allVariable[oldStr]);
                }
            }
            return crossRefInfo;
        }

        #region validate

        /// <summary>
        /// 根据名称指定的规则返回错误消息
        /// </summary>
        public static string InValidMessage(string name)
        {

            // Returns an empty string when the name is valid, otherwise the message for the first
            // broken rule: an empty or too long name gives message 1, a bad first character
            // message 2, and a bad later character message 3.
            if (string.IsNullOrEmpty(name))
            {
                return DiaView.MainFrame.Interface.Resources.Resource.ReName_ErrorMsg1;
            }

            // The name is lower-cased before the character checks.
            name= name.ToLower();
            // Weighted length: each OtherLetter character, such as a CJK ideograph, counts 8 and
            // every other character 1, and more than 200 is rejected. For example, 25 ideographs
            // weigh exactly 200 and pass, while a 26th brings the total to 208 and fails.
            Int16 nameLen = 0;
            for (int i = 0; i < name.Length; i++)
            {
                UnicodeCategory ch = char.GetUnicodeCategory(name[i]);
                if (UnicodeCategory.OtherLetter == ch)
                {
                    nameLen += 8;
                }
                else
                {
                    nameLen += 1;
                }
                bool isWord =
                    UnicodeCategory.UppercaseLetter == ch
                    || UnicodeCategory.LowercaseLetter == ch
                    || UnicodeCategory.TitlecaseLetter == ch
                    || UnicodeCategory.OtherLetter == ch
                    || UnicodeCategory.LetterNumber == ch; // 如一（汉字）的码位属性是"NO"，所以要特别处理

                bool isWordOrNumber =
                    UnicodeCategory.NonSpacingMark == ch      // 例如拼音的如 Mn 类 \u030c
                    || UnicodeCategory.SpacingCombiningMark == ch // Mc 类 如 \u310f
                    || UnicodeCategory.ModifierLetter == ch   // Lm 类 如 俄文重音符的码值 \u02c8
                    || UnicodeCategory.DecimalDigitNumber == ch   // Nd 类 目前的只有'0~9'数字
                    || '_' == name[i] ;                      //  符号_

                // The length check comes before the character checks at the same position, so an
                // over-long name reports message 1 even if that character is also invalid.
                if (nameLen > 200)
                {
                    return DiaView.MainFrame.Interface.Resources.Resource.ReName_ErrorMsg1;
                }
                // The first character must be a letter; "_a" or "1a" fails here with message 2.
                if ((i == 0) && (!isWord))
                {
                    return DiaView.MainFrame.Interface.Resources.Resource.ReName_ErrorMsg2;
                }
                // Later characters may also be marks, modifier letters, decimal digits or an
                // underscore; "a-b" fails at the hyphen with message 3.
                if ((i > 0) && (!(isWord | isWordOrNumber)))
                {
                    return DiaView.MainFrame.Interface.Resources.Resource.ReName_ErrorMsg3;
                }
            }

            return string.Empty;
        }
        #endregion
    }
}
