using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.CrossReferenceView.View
{
    /// <summary>
    /// Lays out the cross-reference windows.
    /// </summary>
    internal static class CrossRefWindowLayout
    {
        public static StackPanel Buttons(Window window, Action onOk)
        {
            var ok = new Button { Content = Resource.OK, MinWidth = 75, IsDefault = true, Margin = new Thickness(0, 5, 5, 0) };
            ok.Click += (sender, e) => onOk();
            var cancel = new Button { Content = Resource.Cancel, MinWidth = 75, IsCancel = true, Margin = new Thickness(0, 5, 0, 0) };
            var panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            panel.Children.Add(ok);
            panel.Children.Add(cancel);
            return panel;
        }

        public static DockPanel Frame(UIElement top, UIElement center, UIElement bottom)
        {
            var panel = new DockPanel { Margin = new Thickness(8) };
            if (top != null)
            {
                DockPanel.SetDock(top, Dock.Top);
                panel.Children.Add(top);
            }
            DockPanel.SetDock(bottom, Dock.Bottom);
            panel.Children.Add(bottom);
            panel.Children.Add(center);
            return panel;
        }
    }

    /// <summary>
    /// Asks before a renamed object's references are changed: it lists them (each with a check box) and OK
    /// replaces the old text by the new one in those checked.
    /// </summary>
    public class RefReplaceWindow : Window
    {
        /// <summary>
        /// Run on OK before the references are replaced (e.g. the rename of the object itself).
        /// </summary>
        public Action BeforeExecute { get; set; }

        /// <summary>
        /// Shows the references of oldText; newText null only shows them.
        /// </summary>
        public RefReplaceWindow(List<CrossRefInfo> crossRefInfos, string oldText, string newText, string message)
        {
            Title = Resource.Replace;
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var root = CrossRefContentViewModel.ConvertToNode(crossRefInfos ?? new List<CrossRefInfo>());
            var content = new CrossRefContentPanel();
            root.Checked = true;
            content.Init(root, newText != null);
            Content = CrossRefWindowLayout.Frame(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 5) }, content,
                CrossRefWindowLayout.Buttons(this, () =>
                {
                    BeforeExecute?.Invoke();
                    if (newText != null)
                    {
                        var chosen = root.GetCrossRefInfos();
                        if (chosen.Count > 0)
                        {
                            CrossRefMap.Replace(new List<Tuple<IList<CrossRefInfo>, string>> { Tuple.Create((IList<CrossRefInfo>)chosen, newText) });
                        }
                    }
                    DialogResult = true;
                }));
        }
    }

    /// <summary>
    /// Replaces the references of an object by another object: the object is picked from those referenced,
    /// the new one typed or browsed for, and OK changes every reference.
    /// </summary>
    public class ReplaceObjectWindow : Window
    {
        private readonly ComboBox _source;

        public ReplaceObjectWindow(ICrossRefReplace crossRefReplace)
        {
            Width = 600;
            Height = 450;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var objects = crossRefReplace.GetObjectRefDic();
            var source = _source = new ComboBox { ItemsSource = objects.Keys.ToList(), Margin = new Thickness(0, 0, 0, 5) };
            var target = new TextBox { Margin = new Thickness(0, 0, 5, 5) };
            var browse = new Button { Content = "...", MinWidth = 30, Margin = new Thickness(0, 0, 0, 5), IsEnabled = crossRefReplace.CanBrowse() };
            browse.Click += (sender, e) => target.Text = crossRefReplace.OpenBrowserGetResult(target.Text) ?? target.Text;
            var content = new CrossRefContentPanel();
            source.SelectionChanged += (sender, e) =>
            {
                VisualNode node;
                if (source.SelectedItem != null && objects.TryGetValue((string)source.SelectedItem, out node))
                {
                    node.Checked = true;
                    content.Init(node, true);
                }
                else
                {
                    content.Init(null, true);
                }
            };
            var targetRow = new DockPanel();
            DockPanel.SetDock(browse, Dock.Right);
            targetRow.Children.Add(browse);
            targetRow.Children.Add(target);
            var top = new StackPanel();
            top.Children.Add(source);
            top.Children.Add(targetRow);
            Content = CrossRefWindowLayout.Frame(top, content, CrossRefWindowLayout.Buttons(this, () =>
            {
                var key = source.SelectedItem as string;
                VisualNode node;
                if (key != null && !string.IsNullOrWhiteSpace(target.Text) && objects.TryGetValue(key, out node))
                {
                    var dic = new Dictionary<string, List<CrossRefInfo>> { { key, node.GetCrossRefInfos() } };
                    new RefReplace().Replace(dic, new List<Tuple<string, string>> { Tuple.Create(key, target.Text.Trim()) });
                }
                DialogResult = true;
            }));
        }

        /// <summary>
        /// Starts on the object of that path (the choice is fixed when isFixed).
        /// </summary>
        public void Init(string path, bool isFixed)
        {
            _source.SelectedItem = (_source.ItemsSource as System.Collections.Generic.IEnumerable<string>)?.FirstOrDefault(k => string.Equals(k, path, StringComparison.InvariantCultureIgnoreCase));
            _source.IsEnabled = !isFixed || _source.SelectedItem == null;
        }
    }

    /// <summary>
    /// Statistics of the references; when the statistics can, it also shows the references that name nothing
    /// and clears the objects nothing references.
    /// </summary>
    public class RefObjStatisticsView : Window
    {
        public RefObjStatisticsView(ICrossRefStaticticsBase statistics)
        {
            Width = 500;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var info = new TextBox { Text = statistics.GetStatisticsInfo(), IsReadOnly = true, TextWrapping = TextWrapping.Wrap, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            var full = statistics as ICrossRefStatistics;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            if (full != null)
            {
                var errors = full.GetErrorReferenceList();
                if (errors != null && errors.Count > 0)
                {
                    info.Text += Environment.NewLine + string.Join(Environment.NewLine, errors.SelectMany(p => p.Value.Select(e => p.Key + ": " + e.RefInfoString)));
                }
                var clear = new Button { Content = Resource.ClearUnreferenced, Margin = new Thickness(0, 5, 5, 0), IsEnabled = full.ClearNullRefObjBtnEnabled() };
                clear.Click += (sender, e) =>
                {
                    full.ClearNotRefObj();
                    info.Text = full.GetStatisticsInfo();
                    clear.IsEnabled = full.ClearNullRefObjBtnEnabled();
                };
                buttons.Children.Add(clear);
            }
            var close = new Button { Content = Resource.Close, MinWidth = 75, IsCancel = true, Margin = new Thickness(0, 5, 0, 0) };
            close.Click += (sender, e) => Close();
            buttons.Children.Add(close);
            Content = CrossRefWindowLayout.Frame(null, info, buttons);
        }
    }
}
