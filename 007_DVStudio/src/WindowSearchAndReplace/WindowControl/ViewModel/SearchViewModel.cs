/*
 * Backs the search-only window. The Search command is enabled once SearchModel has text; it
 * records the text in the search history, looks up results through SearchHelper and puts them
 * straight into the window's result tree. Unlike the replace view model, the lookup runs
 * synchronously inside the command. Info shows a hint when nothing is found and is cleared
 * otherwise. IsVisible, which starts Hidden, is the bindable switch for showing the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DIAView.Common;
using DIAView.Common.Project;
using SCADA.HMI.Windows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Variable;
using System.Windows.Input;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using DVStudio.WindowSearchAndReplace.WindowControl.View;
using DVStudio.WindowSearchAndReplace.Generic;
using DIAView.Common.CrossReferenceModel;

using DVStudio.WindowSearchAndReplace.WindowControl.Command;




namespace DVStudio.WindowSearchAndReplace.WindowControl.ViewModel
{
    public class SearchViewModel : PropertyChangedBase
    {

        #region 成员变量
        /// <summary>
        /// 搜索完毕前为null，搜索完毕后会将可视树赋值
        /// </summary>
        private SearchResultTreeNode _pathsearchResultTreeNode;

        /// <summary>
        /// 搜索内容
        /// </summary>
        private SearchModel _searchModel;

        private string _info;

        /// <summary>
        /// The owning window, whose CrossRefContentTree receives each search result.
        /// </summary>
        private SearchWindow _searchWindow;

        #endregion

        #region UI绑定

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

        private Visibility _isVisible = Visibility.Hidden;
        protected string _windowPath = string.Empty;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="node"></param>
        /// <param name="searchWindow"></param>
        public SearchViewModel(string node,SearchWindow searchWindow)
        {
            this.WindowPath = node;
            _searchWindow = searchWindow;
            this.SearchModel = new SearchModel();
            Search = new RelayCommand(SearchExecute, CanSearch);
        }

        /// <summary>
        /// 搜索,可以搜索HMI窗口，RTDB信号点，还有URS信号点
        /// </summary>
        /// <param name="obj"></param>  
        private void SearchExecute(object obj)
        {
            // Without an open project, the search does nothing but clear Info.
            if (ProjectManager.CreateInstance().CurrentProject == null)
            {
                this.Info = String.Empty;
                return;
            }

            // Each distinct non-empty search text is appended once; ListOfHistory is an
            // IEnumerable, so a new list is built and assigned.
            if (!string.IsNullOrEmpty(this.SearchModel.SearchContent) &&
                !this.SearchModel.SearchContentCollection.ListOfHistory.Contains(this.SearchModel.SearchContent))
            {
                List<string> temp = this.SearchModel.SearchContentCollection.ListOfHistory.ToList();
                temp.Add(this.SearchModel.SearchContent);
                this.SearchModel.SearchContentCollection.ListOfHistory = temp;
            }

            //根据path获取crossRefInfo的query
            var searchResultTempt = SearchHelper.GetResult(this.SearchModel);

            // A null result shows the hint and also clears the tree, because the null is assigned
            // to VisualNode on the next line.
            this.Info = searchResultTempt == null ? Resources.Resource.Search_ViewModelTip: string.Empty;
            this._searchWindow.CrossRefContentTree.VisualNode = searchResultTempt;
        }



        #endregion


        #region UI绑定
        /// <summary>
        /// 窗口路径
        /// </summary>
        public string WindowPath
        {
            get { return _windowPath; }
            set { _windowPath = value; }
        }

        /// <summary>
        /// 控制是否显示查找窗口
        /// </summary>
        public Visibility IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// 搜索命令
        /// </summary>
        public ICommand Search { get; set; }

        public SearchModel SearchModel
        {
            get { return _searchModel; }
            set
            {
                // The setter raises a change even for the same instance, so bindings re-read the
                // whole model.
                _searchModel = value;
                OnPropertyChanged("SearchModel");
            }
        }

        #endregion
        private bool CanSearch(object arg)
        {
            // Search stays disabled until some text is entered; whitespace alone still counts as
            // text.
            return !string.IsNullOrEmpty(this.SearchModel.SearchContent);
        }
    }
}
