/*
 * A test window that fills a cross-reference content panel when it loads and lets a button switch
 * the panel's edit mode. The load handler searches the cross-reference map, merges the variables
 * found at every terminal into one dictionary, and builds a node from one entry. That node is kept
 * so the button can re-initialize the panel with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView ;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;

namespace LantaDex.RTDB.Config.CrossReferenceView.TestView
{
    /// <summary>
    /// TestCrossRefContentPanel.xaml 的交互逻辑
    /// </summary>
    public partial class TestCrossRefContentPanel : Window
    {
        /// <summary>
        /// Set only after a successful load and reused by the button click.
        /// </summary>
        private VisualNode _visualNode;
        public TestCrossRefContentPanel()
        {
            InitializeComponent();
        }

        private void CrossRefContentPanel_OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var root = CrossRefMap.Search();

                var terminals = root.GetTerminals();

                // Keys ignore case, so variables merged from different terminals under keys
                // differing only in case share one list.
                Dictionary<string, List<CrossRefInfo>> temp = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);

                foreach (var terminal in terminals)
                {
                    var portVars = terminal.SearchAllVariables();

                    if (portVars != null)
                        Helper.Merge(temp, portVars);
                }

                // A missing "Var.变量" key throws, and the catch below swallows it, leaving the
                // panel uninitialized and _visualNode null.
                var node = CrossRefContentViewModel.ConvertToNode(temp["Var.变量"].ToList());

                CrossRefContentPanel.Init(node, true);

                _visualNode = node;
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Re-initializes with the stored node, passing the inverse of the current Editable
            // value to flip the mode.
            CrossRefContentPanel.Init(_visualNode, !CrossRefContentPanel.Editable);
        }
    }
}
