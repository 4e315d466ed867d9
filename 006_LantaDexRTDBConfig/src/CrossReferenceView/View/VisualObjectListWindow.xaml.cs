/*
 * Dialog that lists the objects returned by ICrossRefObjListView and shows the cross-references of
 * the selected one in the embedded content view. The buttons record a Mode in SelectMode and then
 * close with DialogResult true. Callers should read SelectMode after ShowDialog returns true. The
 * optional clear-unreferenced button is collapsed unless the constructor is asked to show it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;

namespace LantaDex.RTDB.Config.CrossReferenceView.View
{
    /// <summary>
    /// VisualObjectListWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VisualObjectListWindow : Window
    {
        private readonly ICrossRefObjListView _crossRefObjListView;

        public VisualObjectListWindow(ICrossRefObjListView crossRefObjListView, string headContent, bool displayNotRefBtn = false)
        {
            InitializeComponent();

            TextBlock.Text = headContent;

            if (!displayNotRefBtn)
            {
                ClearNoRefeBtn.Visibility = Visibility.Collapsed;
            }

            _crossRefObjListView = crossRefObjListView;

            Init();
        }

        public enum Mode
        {
            Cancel,
            ClearNotRefObj,
            DeleteAll
        }

        /// <summary>
        /// If the window closes without either button, this stays at its default, Cancel, the
        /// enum's zero value.
        /// </summary>
        public Mode SelectMode { get; private set; }

        private void Init()
        {
            var objValueList = _crossRefObjListView.GetRefObjList();

            ListBox.ItemsSource = objValueList;

            // Preselects the first object whose CrossRefInfos is non-null. The list must contain
            // at least one such object, otherwise First throws InvalidOperationException, which
            // also happens for an empty list.
            var index = objValueList.IndexOf(objValueList.First(s => s.CrossRefInfos != null));

            ListBox.SelectedIndex = index;
        }

        private void ListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var visualObject = ListBox.SelectedItem as VisualObject;

            // A null selection, or an object with no references, clears the content view instead
            // of converting an empty list.
            if (visualObject == null || visualObject.CrossRefInfos == null || visualObject.CrossRefInfos.Count == 0)
            {
                ReferenceContentView.Init(null, false);
                return;
            }

            var visualNode = CrossRefContentViewModel.ConvertToNode(visualObject.CrossRefInfos);

            ReferenceContentView.Init(visualNode, false);
        }

        private void ClearNoReferencedVariable_OnClick(object sender, RoutedEventArgs e)
        {
            SelectMode = Mode.ClearNotRefObj;
            DialogResult = true;
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            SelectMode = Mode.DeleteAll;
            DialogResult = true;
        }
    }
}
