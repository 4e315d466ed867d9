/*
 * Window that shows the referenced-object tree from ICrossRefObjView and, beside it, the
 * cross-references of the selected node. The constructor wires tree selection and refresh before
 * loading the root, then passes the replacer to the tree. Choosing a filter in the combo box
 * builds a filtered copy of the loaded tree and shows that copy; _visualObject always keeps the
 * unfiltered original. A refresh reloads the original from the source. Handlers are detached when
 * the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;

namespace LantaDex.RTDB.Config.CrossReferenceView.View
{
    /// <summary>
    /// VisualObjectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VisualObjectWindow : Window
    {
        private VisualObject _visualObject;
        private readonly ICrossRefObjView _crossRefObjView;

        public VisualObjectWindow(ICrossRefObjView crossRefObjView, ICrossRefReplace crossRefReplace)
        {
            InitializeComponent();

            VisualObjectView.VisualObjectTreeViewControl.SelectedItemChanged += VisualObjectListTree_SelectedItemChanged;

            VisualObjectView.RefreshEvent += VisualObjectView_RefreshEvent;

            _visualObject = crossRefObjView.GetRefObj();

            VisualObjectView.Init(_visualObject, crossRefReplace);

            _crossRefObjView = crossRefObjView;
        }

        public void ChangeFilterItems(List<string> list)
        {
            if (list == null) return;
            ComboBox.Items.Clear();
            foreach (var str in list)
            {
                ComboBox.Items.Add(str);
            }
            // Index 2 is the filter that keeps both referenced and unreferenced variables (see
            // ComboBox_OnSelectionChanged), so at least three items are expected.
            ComboBox.SelectedIndex = 2;
        }

        private void VisualObjectView_RefreshEvent(object sender, EventArgs e)
        {
            // Re-reads the data because a replacement changed it, then uses the one-argument Init
            // so the stored replacer is kept. The combo box selection is not reapplied, so the
            // tree shows the unfiltered data.
            _visualObject = _crossRefObjView.GetRefObj();
            VisualObjectView.Init(_visualObject);

            // Clears the reference pane, since it may still show references from before the
            // replacement.
            CrossRefContentView.Init(null, false);
        }

        private void VisualObjectListTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var visualObject = VisualObjectView.VisualObjectTreeViewControl.SelectedItem as VisualObject;

            if(visualObject == null)
                return;

            VisualNode visualNode = null;

            if (visualObject.CrossRefInfos != null && visualObject.CrossRefInfos.Count > 0)
            {
                // Nodes without references leave visualNode null, which clears the pane.
                visualNode = CrossRefContentViewModel.ConvertToNode(visualObject.CrossRefInfos);

            }

            CrossRefContentView.Init(visualNode, false);
        }


        private void ComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_visualObject == null)
                return;

            var comboBox = sender as ComboBox;

            if (comboBox == null)
                return;

            var selectedIndex = comboBox.SelectedIndex;

            // Index 0 gives used=true and unUsed=false, so only referenced variables remain. Index
            // 1 keeps only unreferenced ones. Any other index, including -1, keeps both.
            var obj = ConvertVisualObject(_visualObject, selectedIndex != 1, selectedIndex != 0);

            VisualObjectView.Init(obj);
        }

        private VisualObject ConvertVisualObject(VisualObject visualObject, bool used, bool unUsed)
        {
            VisualObject root = null;

            var dicts = new Dictionary<VisualObject, VisualObject>();

            VisualObject node = null;

            // First pass: copies every non-terminal node the iterator yields, mapping each
            // original to its copy. The first node yielded becomes the root of the copy.
            var iterator = new NextNode(visualObject, item => !item.Terminal);

            while ((node = iterator.GetNext()) != null)
            {
                var _node = node.CreateNewObject();
                if (root == null)
                {
                    root = _node;
                }
                dicts.Add(node, _node);
            }

            foreach (var pair in dicts)
            {
                var oldObj = pair.Key;
                var newObj = pair.Value;

                foreach (var variable in oldObj.Children.Where(item => item.Terminal))
                {
                    // The two conditions exclude each other, so each terminal is copied at most
                    // once, and only if the filter allows it. A non-terminal whose variables are
                    // all filtered out is still kept, empty.
                    if ((variable.CrossRefInfos == null || variable.CrossRefInfos.Count == 0) && unUsed)
                    {
                        var item = variable.CreateNewObject();
                        newObj.Children.Add(item);
                        item.Parent = newObj;
                    }

                    if ((variable.CrossRefInfos != null && variable.CrossRefInfos.Count > 0) && used)
                    {
                        var item = variable.CreateNewObject();
                        newObj.Children.Add(item);
                        item.Parent = newObj;
                    }
                }

                if (oldObj.Parent != null)
                {
                    // Requires that the parent was also visited in the first pass, otherwise the
                    // dictionary lookup throws KeyNotFoundException.
                    newObj.Parent = dicts[oldObj.Parent];
                    int i = 0;
                    for (; i < newObj.Parent.Children.Count; i++)
                    {
                        if (newObj.Parent.Children[i].Terminal)
                        {
                            break;
                        }
                    }
                    // Inserts before the first terminal child so groups stay ahead of variables
                    // whatever order the pairs come in. For example, children [N1, T1] with a new
                    // N2 gives index 1 and [N1, N2, T1]; with no terminals yet, N2 is appended.
                    newObj.Parent.Children.Insert(i, newObj);
                }
            }

            return root;
        }

        private VisualObject GetNextNode(VisualObject visualObject)
        {
            // Returns a root's first non-terminal child. Otherwise it returns the next
            // non-terminal sibling after the node, falling back to the node's own first
            // non-terminal child, or null.
            if (visualObject.Parent == null)
            {
                return visualObject.Children.FirstOrDefault(item => !item.Terminal);
            }

            var parent = visualObject.Parent;
            var index = parent.Children.IndexOf(visualObject);
            var node = parent.Children.FirstOrDefault(item => parent.Children.IndexOf(item) > index && !item.Terminal);
            if (node != null)
                return node;
            else
                return visualObject.Children.FirstOrDefault(item => !item.Terminal);
        }

        private void TestVisualObjectPanel_OnLoaded(object sender, RoutedEventArgs e)
        {

        }

        private void Window_OnClosed(object sender, System.EventArgs e)
        {
            // Detaching prevents the tree control from keeping this closed window alive through
            // its event handlers.
            VisualObjectView.VisualObjectTreeViewControl.SelectedItemChanged -= VisualObjectListTree_SelectedItemChanged;
            VisualObjectView.RefreshEvent -= VisualObjectView_RefreshEvent;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog, with ShowDialog returning true.
            DialogResult = true;
        }


    }
}
