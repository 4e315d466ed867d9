using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The main window of the suite's programs: a title bar above what the window holds and a
    /// status bar below it, all inside the border PART_Border.
    /// </summary>
    public class RibbonWindow : Window
    {
        private Border _root;

        /// <summary>
        /// Builds the title bar and the status bar.
        /// </summary>
        public RibbonWindow()
        {
            var title = new TextBlock { Margin = new Thickness(8, 4, 8, 4) };
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            TitleBar = title;
            StatusBar = new StatusBar();
        }

        /// <summary>
        /// The bar with the window's title.
        /// </summary>
        public FrameworkElement TitleBar { get; private set; }

        /// <summary>
        /// The bar at the bottom of the window.
        /// </summary>
        public FrameworkElement StatusBar { get; private set; }

        /// <summary>
        /// Puts what the window is given between the title bar and the status bar.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            if (ReferenceEquals(newContent, _root))
            {
                base.OnContentChanged(oldContent, newContent);
                return;
            }
            var panel = new DockPanel { LastChildFill = true };
            DockPanel.SetDock(TitleBar, Dock.Top);
            DockPanel.SetDock(StatusBar, Dock.Bottom);
            (TitleBar.Parent as Panel)?.Children.Remove(TitleBar);
            (StatusBar.Parent as Panel)?.Children.Remove(StatusBar);
            panel.Children.Add(TitleBar);
            panel.Children.Add(StatusBar);
            if (newContent is UIElement element)
            {
                panel.Children.Add(element);
            }
            else if (newContent != null)
            {
                panel.Children.Add(new ContentPresenter { Content = newContent });
            }
            if (_root != null)
            {
                _root.Child = null;
            }
            _root = new Border { Name = "PART_Border", Child = panel };
            Content = _root;
        }
    }
}
