/*
 * Shows a cross-reference or search result as a collapsible, checkable tree and lets the user jump
 * from a node to the window, control or device it refers to. Setting VisualNode, through its
 * change callback, or calling Init sets the root as the tree's only item. Each result TextBlock
 * rebuilds its text on load and highlights every match using SearchModel's case and IO options.
 * Right-click or double-click selects a node; FindNode, FindWindowModel and SetWindowPath then
 * walk up the model parents to build the window path before handing off to Helper.
 */
#region Using
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Core.Common;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.RTDB.HDA;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
#endregion


namespace DVStudio.WindowSearchAndReplace.WindowControl.View.Controls
{
    /// <summary>
    /// 折叠式树结构交叉索引
    /// </summary>
    public partial class CrossRefContentTree
    {
        public static readonly DependencyProperty VisualNodeProperty = DependencyProperty.Register(
            "VisualNode", typeof(VisualNode), typeof(CrossRefContentTree), new PropertyMetadata(null, VisualNodeChangedCallBack));

        /// <summary>
        /// Uses the two-argument Init with the current Editable value, so every VisualNode change
        /// also resets KeyStringBackGround to LightGreen.
        /// </summary>
        private static void VisualNodeChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CrossRefContentTree)?.Init(e.NewValue as VisualNode, (d as CrossRefContentTree).Editable);
        }
        
        public CrossRefContentTree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplied by the owning window and read only while highlighting; when null, matching
        /// ignores case and the IO-specific column handling is skipped.
        /// </summary>
        public SearchModel SearchModel
        {
            set;
            get;
        }

        public Brush KeyStringBackGround { get; private set; }

        public bool Editable { internal set; get; }

        /// <summary>
        /// 打开的窗口标记，0为搜索窗口，1为交叉索引窗口
        /// </summary>
        public string Flag { set; get; }

        public VisualNode VisualNode
        {
            set
            {
                SetValue(VisualNodeProperty, value);
            }
            get
            {
                return (VisualNode)GetValue(VisualNodeProperty);
            }
        }


        /// <summary>
        /// 构建树状显示结构
        /// </summary>
        /// <param name="visualNode"></param>
        /// <param name="editable"></param>
        public void Init(VisualNode visualNode, bool editable,Brush brush)
        {
            if (visualNode == null)
            {
                CrossRefTreeView.ItemsSource = null;
                return;
            }

            // Runs before Tighten or Loosen, so the root is passed true on every rebuild whatever
            // state the tree held before.
            visualNode.CheckDown(true);

            KeyStringBackGround = brush;
            Editable = editable;
            if (!editable)
            {
                visualNode.Tighten();
            }
            else
            {
                visualNode.Loosen();
            }
            // The root is wrapped in a one-item collection because ItemsSource needs a sequence;
            // the TreeView then shows a single top-level node.
            CrossRefTreeView.ItemsSource = new ObservableCollection<VisualNode>() { visualNode };

        }
        public void Init(VisualNode visualNode, bool editable)
        {
            Init(visualNode,editable,Brushes.LightGreen);
        }

        /// <summary>
        /// 确保右键的节点被选中
        /// </summary>
        private void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (treeViewItem != null)
            {
                // Focusing a TreeViewItem makes WPF select it, so the context menu's
                // MenuItem_Click reads the node that was right-clicked rather than the previous
                // selection.
                treeViewItem.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 向上查找
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // A Run is a content element, not a Visual, and VisualTreeHelper.GetParent throws for
            // it, so the search first steps to the element that holds the Run.
            if (source.GetType() == typeof(System.Windows.Documents.Run))
            {
                source = source.Parent();
            }

            // Matches the exact type only, so subclasses of T are passed over; returns null when
            // no such ancestor exists.
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);

            return source;
        }
        
        /// <summary>
        /// 右键菜单 跳转至具体内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (CrossRefTreeView.SelectedItem != null)
            {
                var item = CrossRefTreeView.SelectedItem as VisualNode;
                JumpToObject(item);
            }
        }
        
        /// <summary>
        /// 跳转至具体内容
        /// </summary>
        /// <param name="vn"></param>
        private void JumpToObject(VisualNode vn)
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null) return;
            string windowPath = null;

            string objectName = null;
            if (project.ServerApplets["HMI"] is HMIApplet applet)
            {
                var prjPath = applet.AppletConfiguration.ProjectDirectory;
                var crossRefModel = FindNode(vn);
                if (crossRefModel != null)
                {
                    // Control and IOTag nodes target their parent's absolute path; other types
                    // leave objectName null.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Control") ||
                    crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("IOTag"))
                    {
                        objectName = crossRefModel.ModelInfo.ParentAbsolutePath;
                    }
                    var wMode = FindWindowModel(crossRefModel);
                    if (wMode != null)
                    {
                        //该窗口属性
                        SetWindowPath(wMode, ref windowPath);
                    }
                    // Contains also matches IOTag and IOServer, and this check runs after the
                    // Control/IOTag assignment, so for IO types the node's own Content replaces
                    // ParentAbsolutePath. windowPath stays null when no Window or IOServer
                    // ancestor was found.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("IO"))
                    {
                        objectName = vn.Content;
                        //打开通讯设备窗口
                        Helper.GetInstance().JumpToDeviceItem(windowPath, objectName);
                        return;
                    }
                    
                    //打开窗口
                    Helper.GetInstance().JumpToObject(windowPath, objectName);
                }
            }
        }

        /// <summary>
        /// Builds the path from the window outward by prefixing each ancestor's name. For a window
        /// "Main" whose parent is "Folder", the first call sets "Main" and the recursive call gives
        /// "Folder\Main".
        /// </summary>
        private void SetWindowPath(CrossRefModel crossRefModel, ref string windowPath)
        {
            if (windowPath.IsNullOrEmpty())
            {
                windowPath = crossRefModel.Name;
            }
            else
            {
                windowPath = crossRefModel.Name + @"\" + windowPath;
            }
            if (crossRefModel.Parent == null || (crossRefModel.Parent != null && crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType.StartsWith("WindowRoot") && crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType.StartsWith("IO")))
            {
                return;
            }
            SetWindowPath(crossRefModel.Parent, ref windowPath);
        }

        /// <summary>
        /// 找到Window节点
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <returns></returns>
        private CrossRefModel FindWindowModel(CrossRefModel crossRefModel)
        {
            if (crossRefModel == null) return null;
            // Exact comparison, unlike the StartsWith checks elsewhere, so display types such as
            // "WindowRoot" are walked past; returns null once the root's Parent is null.
            if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Window") || crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("IOServer"))
                return crossRefModel;
            return FindWindowModel(crossRefModel.Parent);
        }

        /// <summary>
        /// 找到最终被索引的对象的CrossRefModel,Control或者Window类型
        /// </summary>
        /// <param name="vn"></param>
        /// <returns></returns>
        private CrossRefModel FindNode(VisualNode vn)
        {
            if (vn == null) return null;

            if (vn.CrossRefModel != null)
            {
                // Because && binds tighter than ||, IsObj only restricts the Window case; Control
                // and IOServer models match whether or not IsObj is set.
                if (vn.CrossRefModel.ModelInfo.IsObj && vn.CrossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Window")
                    || vn.CrossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Control")
                    || vn.CrossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("IOServer"))
                {
                    return vn.CrossRefModel;
                }
            }
            return vn.Parent == null ? null : FindNode(vn.Parent);
        }

        /// <summary>
        /// 文本框加载匹配的颜色事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_OnLoaded(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBlock;
            if (tb == null) return;
            var vn = tb.DataContext as VisualNode;
            // Nodes without CrossRefInfo keep the text produced by their binding.
            if (vn.CrossRefInfo == null) return;
            try
            {
                var originalContent = tb.Text;
                // From here the text is rebuilt as plain strings and highlighted Runs; if a step
                // throws, the catch only logs, so the TextBlock keeps whatever inlines were added
                // before the failure.
                tb.Inlines.Clear();
                string currentLine = null;
                if (vn.CrossRefInfo[0].ScriptInfo.TotalRows == 1)
                {
                    currentLine = originalContent;
                }
                else
                {
                    // Multi-row scripts are shown as "<row> <line>": everything up to and
                    // including the first space is kept unhighlighted. For "12 a = IO.Dev.Tag" the
                    // prefix is "12 " and currentLine is "a = IO.Dev.Tag".
                    var lineNumber = originalContent.IndexOf(" ", StringComparison.Ordinal);
                    var temp = originalContent.Substring(0, lineNumber + 1);
                    currentLine = originalContent.Substring(lineNumber + 1);
                    tb.Inlines.Add(temp);
                }

                int lastIndex = 0;//存储位置
                for (int i = 0; i < vn.CrossRefInfo.Count; i++)
                {
                    var cf = vn.CrossRefInfo[i];
                    // The search starts at the reported column, converted to zero-based and
                    // clamped at 0. A value that is not found gives -1, which makes the Substring
                    // below throw into the catch.
                    var intIndex = currentLine.IndexOf(cf.ScriptInfo.Value, Math.Max(cf.ScriptInfo.ColumnNum - 1, 0), SearchModel != null && SearchModel.IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                    
                    //IO高版本多索引处理
                    if (SearchModel != null && SearchModel.Type == SearchType.IO && SearchModel.SearchRange == 0)
                    {
                        var content = $@"\bIO\.[\w\.]*";
                        Regex reg =null;
                        if (!SearchModel.IsCaseSensitive)
                        {
                            reg = new Regex(content, RegexOptions.IgnoreCase);
                        }
                        else
                        {
                            reg = new Regex(content);
                        }
                        var matchCollection = reg.Matches(cf.ScriptInfo.CurrentLine);
                        if (matchCollection.Count > 0)
                        {
                            foreach (var item in matchCollection)
                            {
                                if (item is Match m)
                                {
                                    var name = m.Value.Split('.');
                                    // Skips "IO", the next segment and their two dots from the
                                    // match's column. For "IO.Dev.Tag" at column 1: 0 + 2 + 2 + 3
                                    // = 7, the start of "Tag". With several matches, the last one
                                    // decides the index.
                                    intIndex = cf.ScriptInfo.ColumnNum - 1 + 2 + name[0].Length + name[1].Length;
                                }
                            }
                        }
                    }

                    // Splits the line into the plain text since the previous match, then the
                    // highlighted match. The entries must be in left-to-right, non-overlapping
                    // order, or the length becomes negative and Substring throws.
                    var leftString = currentLine.Substring(lastIndex, intIndex - lastIndex);
                    tb.Inlines.Add(leftString);
                    var rightString = currentLine.Substring(intIndex, cf.ScriptInfo.Value.Length);
                    lastIndex = intIndex + cf.ScriptInfo.Value.Length;
                    tb.Inlines.Add(new System.Windows.Documents.Run(rightString) { Background = this.KeyStringBackGround});
                }
                // Whatever follows the last match is appended unhighlighted.
                var rightStr = currentLine.Substring(lastIndex);
                tb.Inlines.Add(rightStr);
            }
            catch (Exception exception)
            {
                CoreLogger.Trace(exception.Message);
            }
        }

        /// <summary>
        /// 全局checkBox单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox == null) return;
            var vn = checkBox.DataContext as VisualNode;
            // A null IsChecked (indeterminate state) is ignored, so a click that produces it
            // changes nothing.
            if (vn == null || !checkBox.IsChecked.HasValue) return;
            // The new state is passed down through CheckDown first, then CheckUp is called on the
            // same node.
            vn.CheckDown(checkBox.IsChecked.Value);
            vn.CheckUp();

        }

        private void CrossRefTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Behaves like the context-menu entry, acting on the selected node.
            if (CrossRefTreeView.SelectedItem != null)
            {
                VisualNode vn = CrossRefTreeView.SelectedItem as VisualNode;
                JumpToObject(vn);
            }
        }
    }
}
