/*
 * Search dialog whose view model drives the search and whose result tree is a CrossRefContentTree.
 * The constructor creates SearchViewModel and makes it the DataContext before InitializeComponent,
 * so bindings find it when the XAML loads. It then gives the tree the same SearchModel, so
 * highlighting follows the case and IO options the user sets. A browse button opens a picker
 * matching the search type and writes the choice into SearchContent.
 */
#region Using Directives

using LantaDex.RTDB.Config.VariableBrowser.View;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
using DVStudio.WindowSearchAndReplace.WindowControl.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.StorageHistoryData;
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Threading;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Controls;
using Pic = System.Windows.Controls.Image;

#endregion


namespace DVStudio.WindowSearchAndReplace.WindowControl.View
{
    /// <summary>
    ///     Interaction logic for SearchWindow.xaml
    /// </summary>
    public partial class SearchWindow
    {
        #region Fields
   
        /// <summary>
        ///     ViewModel
        /// </summary>
        private readonly SearchViewModel _SearchViewModel;

        #endregion

        #region Constructor

      
        /// <summary>
        ///     Constructor
        /// </summary>
        public SearchWindow () : this ( null ) { }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="node"></param>
        public SearchWindow (string node)
        {
            // The view model receives this window as well as the starting node.
            this._SearchViewModel = new SearchViewModel( node, this );
            DataContext = _SearchViewModel;
            InitializeComponent ();

            // Must run after InitializeComponent, which creates the named CrossRefContentTree
            // element.
            CrossRefContentTree.SearchModel = _SearchViewModel.SearchModel;
        }

        #endregion

        /// <summary>
        /// Opens the variable browser in "Var" or "IO" mode, or the security-area picker, according
        /// to SearchModel.Type. Content changes only when the dialog returns true with a non-empty
        /// result; cancelling, an empty choice or any other search type leaves it unchanged.
        /// </summary>
        private void variableBrowserWindowBtn_Click (object sender, RoutedEventArgs e)
        {
            var project = ProjectManager.CreateInstance ().CurrentProject;
            if (project == null) return;
            if (_SearchViewModel.SearchModel.Type == SearchType.Variable)
            {
                var frame = new VariableBrowser( project.ProgramInterface, "Var" )
                {
                    Owner = Window.GetWindow (this)
                };
                if (frame.ShowDialog () == true)
                {
                    if (string.IsNullOrEmpty(frame.ResultExpression)) return;
                    _SearchViewModel.SearchModel.SearchContent = frame.ResultExpression;
                }
            }

            if (_SearchViewModel.SearchModel.Type == SearchType.IO)
            {
                var frame = new VariableBrowser ( project.ProgramInterface, "IO")
                {
                    Owner = Window.GetWindow (this)
                };
                if (frame.ShowDialog () == true)
                {
                    if (string.IsNullOrEmpty(frame.ResultExpression) ) return;
                    _SearchViewModel.SearchModel.SearchContent = frame.ResultExpression;
                }
            }

            if (_SearchViewModel.SearchModel.Type == SearchType.SecurityArea)
            {
                var frame = new SecuritySelectWindow
                {
                    Owner = Window.GetWindow (this)
                };
                if (frame.ShowDialog () == true)
                {
                    if ( string.IsNullOrEmpty ( frame.vm.SelectedSecurity ) ) return;
                    _SearchViewModel.SearchModel.SearchContent = frame.vm.SelectedSecurity;
                }
            }
        }
    }
}
