/*
 * Tree control that shows a single root VisualObject and offers a replace command for referenced
 * leaf variables. Init binds the root as a one-item list. The overload that also takes an
 * ICrossRefReplace stores it, and only then is a context menu built. On each mouse event routed
 * through the item style, the menu is rebuilt for the selected node. A successful replace dialog
 * raises RefreshEvent so the host can reload the data and call Init again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.CrossReferenceView.View
{
    /// <summary>
    /// VisualObjectTreeView.xaml 的交互逻辑
    /// </summary>
    public partial class VisualObjectTreeView : UserControl
    {
        private VisualObject _visualObject;
        private ICrossRefReplace _crossRefReplace;

        public VisualObjectTreeView()
        {
            InitializeComponent();
        }

        public event EventHandler RefreshEvent;

        private void FireRefreshEvent()
        {
            // Copies the delegate to a local first, so an unsubscription between the null check
            // and the call cannot cause a null invocation.
            var refreshEvent = RefreshEvent;
            refreshEvent?.Invoke(this, new EventArgs());
        }

        public VisualObject VisualObject => _visualObject;

        public void Init(VisualObject visualObject)
        {
            _visualObject = visualObject;
            // Only the root is marked expanded; deeper levels keep whatever Expand value they
            // already have.
            ExpandFirstTwoLayers(visualObject);
            VisualObjectTreeViewControl.ItemsSource = new List<VisualObject>() { visualObject };
        }

        public void Init(VisualObject visualObject, ICrossRefReplace crossRefReplace)
        {
            // The one-argument Init does not touch _crossRefReplace, so a later refresh through it
            // keeps the replace menu available.
            Init(visualObject);
            _crossRefReplace = crossRefReplace;
        }

        private void ExpandFirstTwoLayers(VisualObject visualObject)
        {
            visualObject.Expand = true;
        }

        private void EventSetter_OnHandler(object sender, MouseButtonEventArgs e)
        {
            var node = VisualObjectTreeViewControl.SelectedItem as VisualObject;

            // The menu is offered only for a terminal node with at least one cross-reference. Any
            // other selection removes the menu so a stale one from a previous node cannot open.
            if (!(node != null && node.CrossRefInfos != null && node.CrossRefInfos.Count != 0 && node.Terminal))
            {
                VisualObjectTreeViewControl.ContextMenu = null;
                return;
            }

            if (_crossRefReplace != null)
            {
                var items = new ObservableCollection<MenuItem>()
                {
                    new MenuItem()
                    {
                        Header  = Resource.ReplaceVariable,
                        Command = new DelegateCommand(o => OpenReplaceObjectWindow(node.ParentObjPath + "." + node.Content))
                    }
                };

                VisualObjectTreeViewControl.ContextMenu = new ContextMenu()
                {
                    ItemsSource = items
                };
            }
        }

        private void OpenReplaceObjectWindow(string path)
        {
            var replaceObject = new ReplaceObjectWindow(_crossRefReplace) { Owner = Application.Current.MainWindow, Title = Resource.VariableReplace };
            replaceObject.Init(path, true);
            var ret = replaceObject.ShowDialog();
            // Only a true result, not false or null, triggers the refresh.
            if (ret == true)
            {
                FireRefreshEvent();
            }
        }
    }
}
