using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// Lays out its windows as documents (tabs in the middle), docked at a side (tabs per side),
    /// floating in windows of their own, folded away or hidden, each as its attached State says,
    /// and saves and loads that layout to a file.
    /// </summary>
    [ContentProperty("Children")]
    public class DockingManager : ContentControl
    {
        #region Attached properties

        /// <summary>
        /// The text of a window's tab.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.RegisterAttached(
            "Header", typeof(object), typeof(DockingManager), new PropertyMetadata(string.Empty, OnHeaderChanged));

        /// <summary>
        /// Where a window is shown.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.RegisterAttached(
            "State", typeof(DockState), typeof(DockingManager), new PropertyMetadata(DockState.Docked, OnStateChanged));

        /// <summary>
        /// The side a docked window sits on.
        /// </summary>
        public static readonly DependencyProperty SideInDockedModeProperty = DependencyProperty.RegisterAttached(
            "SideInDockedMode", typeof(DockSide), typeof(DockingManager), new PropertyMetadata(DockSide.Left, OnStateChanged));

        /// <summary>
        /// The window a docked window is docked into, by name (empty: the manager).
        /// </summary>
        public static readonly DependencyProperty TargetNameInDockedModeProperty = DependencyProperty.RegisterAttached(
            "TargetNameInDockedMode", typeof(string), typeof(DockingManager), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Whether a window may be docked.
        /// </summary>
        public static readonly DependencyProperty CanDockProperty = DependencyProperty.RegisterAttached(
            "CanDock", typeof(bool), typeof(DockingManager), new PropertyMetadata(true));

        /// <summary>
        /// Whether a window may be closed from its tab.
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty = DependencyProperty.RegisterAttached(
            "CanClose", typeof(bool), typeof(DockingManager), new PropertyMetadata(false));

        /// <summary>
        /// The screen rectangle of a floating window.
        /// </summary>
        public static readonly DependencyProperty FloatingWindowRectProperty = DependencyProperty.RegisterAttached(
            "FloatingWindowRect", typeof(Rect), typeof(DockingManager), new PropertyMetadata(new Rect(100, 100, 300, 400)));

        /// <summary>
        /// The window in front (a document or a docked window).
        /// </summary>
        public static readonly DependencyProperty ActiveWindowProperty = DependencyProperty.Register(
            "ActiveWindow", typeof(FrameworkElement), typeof(DockingManager),
            new PropertyMetadata(null, (d, e) => ((DockingManager)d).ActiveWindowChanged?.Invoke(d, e)));

        private static readonly DependencyProperty OwnerManagerProperty = DependencyProperty.RegisterAttached(
            "OwnerManager", typeof(DockingManager), typeof(DockingManager), new PropertyMetadata(null));

        /// <summary>Gets the tab text.</summary>
        public static object GetHeader(DependencyObject element) { return element.GetValue(HeaderProperty); }

        /// <summary>Sets the tab text.</summary>
        public static void SetHeader(DependencyObject element, object value) { element.SetValue(HeaderProperty, value); }

        /// <summary>Gets where the window is shown.</summary>
        public static DockState GetState(DependencyObject element) { return (DockState)element.GetValue(StateProperty); }

        /// <summary>Sets where the window is shown.</summary>
        public static void SetState(DependencyObject element, DockState value) { element.SetValue(StateProperty, value); }

        /// <summary>Gets the side of a docked window.</summary>
        public static DockSide GetSideInDockedMode(DependencyObject element) { return (DockSide)element.GetValue(SideInDockedModeProperty); }

        /// <summary>Sets the side of a docked window.</summary>
        public static void SetSideInDockedMode(DependencyObject element, DockSide value) { element.SetValue(SideInDockedModeProperty, value); }

        /// <summary>Gets the name of the window a docked window is docked into.</summary>
        public static string GetTargetNameInDockedMode(DependencyObject element) { return (string)element.GetValue(TargetNameInDockedModeProperty); }

        /// <summary>Sets the name of the window a docked window is docked into.</summary>
        public static void SetTargetNameInDockedMode(DependencyObject element, string value) { element.SetValue(TargetNameInDockedModeProperty, value); }

        /// <summary>Gets whether the window may be docked.</summary>
        public static bool GetCanDock(DependencyObject element) { return (bool)element.GetValue(CanDockProperty); }

        /// <summary>Sets whether the window may be docked.</summary>
        public static void SetCanDock(DependencyObject element, bool value) { element.SetValue(CanDockProperty, value); }

        /// <summary>Gets whether the window may be closed from its tab.</summary>
        public static bool GetCanClose(DependencyObject element) { return (bool)element.GetValue(CanCloseProperty); }

        /// <summary>Sets whether the window may be closed from its tab.</summary>
        public static void SetCanClose(DependencyObject element, bool value) { element.SetValue(CanCloseProperty, value); }

        /// <summary>Gets the rectangle of a floating window.</summary>
        public static Rect GetFloatingWindowRect(DependencyObject element) { return (Rect)element.GetValue(FloatingWindowRectProperty); }

        /// <summary>Sets the rectangle of a floating window.</summary>
        public static void SetFloatingWindowRect(DependencyObject element, Rect value) { element.SetValue(FloatingWindowRectProperty, value); }

        /// <summary>
        /// The side the window sits on in the given state (its docked side).
        /// </summary>
        public static DockSide GetSide(FrameworkElement element, DockState state)
        {
            return GetSideInDockedMode(element);
        }

        /// <summary>
        /// The tabs that hold the window when it is in the given state, null when it is not.
        /// </summary>
        public static DockedElementTabbedHost GetTabbedHost(FrameworkElement element, DockState state)
        {
            var tab = element.Parent as TabItemExt;
            return GetState(element) == state ? tab?.Parent as DockedElementTabbedHost : null;
        }

        #endregion

        private readonly Dictionary<DockSide, DockedElementTabbedHost> _hosts = new Dictionary<DockSide, DockedElementTabbedHost>();
        private readonly DocumentContainer _documents = new DocumentContainer();
        private readonly Dictionary<FrameworkElement, Window> _floating = new Dictionary<FrameworkElement, Window>();
        private List<DockLayoutEntry> _initialLayout;

        /// <summary>
        /// Builds the sides and the document area.
        /// </summary>
        public DockingManager()
        {
            var panel = new DockPanel { LastChildFill = true };
            foreach (DockSide side in new[] { DockSide.Top, DockSide.Bottom, DockSide.Left, DockSide.Right })
            {
                var host = new DockedElementTabbedHost { Visibility = Visibility.Collapsed, MinWidth = 200, MinHeight = 120 };
                host.TabStripPlacement = Dock.Bottom;
                host.SelectionChanged += (s, e) => OnTabSelected(host);
                DockPanel.SetDock(host, (Dock)Enum.Parse(typeof(Dock), side.ToString()));
                _hosts[side] = host;
                panel.Children.Add(host);
            }
            _documents.SelectionChanged += (s, e) => OnTabSelected(_documents);
            panel.Children.Add(_documents);
            Content = panel;
            Children.CollectionChanged += ChildrenOnCollectionChanged;
            Loaded += OnLoaded;
        }

        #region Events

        /// <summary>Raised when the close button of a document tab is clicked.</summary>
        public event EventHandler<CloseButtonEventArgs> CloseButtonClick;

        /// <summary>Raised when "close all" is chosen on a document tab.</summary>
        public event EventHandler<CloseTabEventArgs> CloseAllTabs;

        /// <summary>Raised when "close the others" is chosen on a document tab.</summary>
        public event EventHandler<CloseTabEventArgs> CloseOtherTabs;

        /// <summary>Raised once the manager is loaded, for the layout file to be read.</summary>
        public event RoutedEventHandler OnLoadedXmlFile;

        /// <summary>Raised when another window comes to the front.</summary>
        public event PropertyChangedCallback ActiveWindowChanged;

        /// <summary>Raised when a window moves to another state.</summary>
        public event DockStateEventHandler DockStateChanged;

        #endregion

        /// <summary>
        /// The windows the manager lays out.
        /// </summary>
        public ObservableCollection<FrameworkElement> Children { get; } = new ObservableCollection<FrameworkElement>();

        /// <summary>
        /// The document area.
        /// </summary>
        public object DocContainer
        {
            get { return _documents; }
        }

        /// <summary>
        /// The window in front.
        /// </summary>
        public FrameworkElement ActiveWindow
        {
            get { return (FrameworkElement)GetValue(ActiveWindowProperty); }
            set { SetValue(ActiveWindowProperty, value); }
        }

        /// <summary>
        /// Shows the named window and brings it to the front.
        /// </summary>
        public void ActivateWindow(string name)
        {
            var element = Children.FirstOrDefault(c => c.Name == name);
            if (element == null)
            {
                return;
            }
            var state = GetState(element);
            if (state == DockState.Hidden || state == DockState.AutoHide)
            {
                SetState(element, DockState.Docked);
            }
            if (element.Parent is TabItemExt tab && tab.Parent is TabControl tabs)
            {
                tabs.SelectedItem = tab;
            }
            else if (_floating.TryGetValue(element, out var window))
            {
                window.Activate();
            }
            ActiveWindow = element;
        }

        /// <summary>
        /// Folds the window away at its side.
        /// </summary>
        public void ExecuteAutoHide(FrameworkElement element)
        {
            SetState(element, DockState.AutoHide);
        }

        /// <summary>
        /// Writes the state, side and floating rectangle of every named window to the file.
        /// </summary>
        public void SaveDockState(IFormatter formatter, StorageFormat format, string path)
        {
            var layout = CurrentLayout();
            if (format == StorageFormat.Binary)
            {
                using (var stream = File.Create(path))
                {
                    formatter.Serialize(stream, layout);
                }
                return;
            }
            new XElement("DockingManager", layout.Select(entry => new XElement("Element",
                new XAttribute("Name", entry.Name),
                new XAttribute("State", entry.State),
                new XAttribute("Side", entry.Side),
                new XAttribute("Rect", entry.Rect.ToString(CultureInfo.InvariantCulture))))).Save(path);
        }

        /// <summary>
        /// Puts the windows back as the file says; a missing file leaves the layout as it is.
        /// </summary>
        public void LoadDockState(IFormatter formatter, StorageFormat format, string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            List<DockLayoutEntry> layout;
            if (format == StorageFormat.Binary)
            {
                using (var stream = File.OpenRead(path))
                {
                    layout = (List<DockLayoutEntry>)formatter.Deserialize(stream);
                }
            }
            else
            {
                layout = XElement.Load(path).Elements("Element").Select(e => new DockLayoutEntry
                {
                    Name = (string)e.Attribute("Name"),
                    State = (DockState)Enum.Parse(typeof(DockState), (string)e.Attribute("State")),
                    Side = (DockSide)Enum.Parse(typeof(DockSide), (string)e.Attribute("Side")),
                    Rect = Rect.Parse((string)e.Attribute("Rect"))
                }).ToList();
            }
            Apply(layout);
        }

        /// <summary>
        /// Puts the windows back as they were when the manager was loaded.
        /// </summary>
        public void ResetState()
        {
            if (_initialLayout != null)
            {
                Apply(_initialLayout);
            }
        }

        #region Layout

        private List<DockLayoutEntry> CurrentLayout()
        {
            return Children.Where(c => !string.IsNullOrEmpty(c.Name) && GetState(c) != DockState.Document)
                .Select(c => new DockLayoutEntry { Name = c.Name, State = GetState(c), Side = GetSideInDockedMode(c), Rect = GetFloatingWindowRect(c) })
                .ToList();
        }

        private void Apply(IEnumerable<DockLayoutEntry> layout)
        {
            foreach (var entry in layout)
            {
                var element = Children.FirstOrDefault(c => c.Name == entry.Name);
                if (element == null)
                {
                    continue;
                }
                SetFloatingWindowRect(element, entry.Rect);
                SetSideInDockedMode(element, entry.Side);
                SetState(element, entry.State);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            _initialLayout = CurrentLayout();
            OnLoadedXmlFile?.Invoke(this, e);
        }

        private void ChildrenOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (FrameworkElement element in e.OldItems)
                {
                    Detach(element);
                    element.ClearValue(OwnerManagerProperty);
                }
            }
            if (e.NewItems != null)
            {
                foreach (FrameworkElement element in e.NewItems)
                {
                    element.SetValue(OwnerManagerProperty, this);
                    Place(element);
                }
            }
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            var manager = element?.GetValue(OwnerManagerProperty) as DockingManager;
            if (manager == null)
            {
                return;
            }
            manager.Place(element);
            if (e.Property == StateProperty)
            {
                manager.DockStateChanged?.Invoke(element, new DockStateEventArgs((DockState)e.OldValue, (DockState)e.NewValue));
            }
        }

        private static void OnHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element?.Parent is TabItemExt tab)
            {
                tab.Header = e.NewValue;
            }
            else if (element != null && element.Parent is Window window)
            {
                window.Title = Convert.ToString(e.NewValue);
            }
        }

        private void Detach(FrameworkElement element)
        {
            if (element.Parent is TabItemExt tab)
            {
                (tab.Parent as TabControl)?.Items.Remove(tab);
                tab.Content = null;
            }
            if (_floating.TryGetValue(element, out var window))
            {
                _floating.Remove(element);
                window.Content = null;
                window.Close();
            }
            foreach (var host in _hosts.Values)
            {
                host.Visibility = host.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            if (ReferenceEquals(ActiveWindow, element))
            {
                ActiveWindow = null;
            }
        }

        private void Place(FrameworkElement element)
        {
            Detach(element);
            switch (GetState(element))
            {
                case DockState.Document:
                    var document = NewTab(element, true);
                    _documents.AddTab(document);
                    _documents.SelectedItem = document;
                    break;
                case DockState.Docked:
                    var host = _hosts[GetSideInDockedMode(element)];
                    host.Items.Add(NewTab(element, false));
                    host.Visibility = Visibility.Visible;
                    break;
                case DockState.Float:
                case DockState.CascadeFloating:
                    var rect = GetFloatingWindowRect(element);
                    var window = new Window
                    {
                        Title = Convert.ToString(GetHeader(element)),
                        Left = rect.Left,
                        Top = rect.Top,
                        Width = rect.Width,
                        Height = rect.Height,
                        ShowInTaskbar = false,
                        Owner = Window.GetWindow(this),
                        Content = element
                    };
                    // The window is no child of the manager: the element keeps the manager's data.
                    window.SetBinding(DataContextProperty, new System.Windows.Data.Binding("DataContext") { Source = this });
                    window.Closing += (s, e) =>
                    {
                        // Closed by the user: the window is hidden, not lost.
                        if (_floating.Remove(element))
                        {
                            window.Content = null;
                            SetState(element, DockState.Hidden);
                        }
                    };
                    _floating[element] = window;
                    window.Show();
                    break;
            }
        }

        private TabItemExt NewTab(FrameworkElement element, bool isDocument)
        {
            var tab = new TabItemExt { Header = GetHeader(element), Content = element };
            if (isDocument)
            {
                var menu = new ContextMenu();
                menu.Items.Add(MenuItem("Close", () =>
                {
                    if (GetCanClose(element) || DocumentContainer.GetCanClose(element))
                    {
                        CloseButtonClick?.Invoke(this, new CloseButtonEventArgs(element));
                    }
                }));
                menu.Items.Add(MenuItem("Close Others", () => CloseOtherTabs?.Invoke(this, new CloseTabEventArgs(tab))));
                menu.Items.Add(MenuItem("Close All", () => CloseAllTabs?.Invoke(this, new CloseTabEventArgs(tab))));
                tab.ContextMenu = menu;
            }
            return tab;
        }

        private static MenuItem MenuItem(string header, Action action)
        {
            var item = new MenuItem { Header = header };
            item.Click += (s, e) => action();
            return item;
        }

        private void OnTabSelected(TabControl tabs)
        {
            var element = (tabs.SelectedItem as TabItemExt)?.Element;
            if (element != null)
            {
                ActiveWindow = element;
            }
        }

        #endregion
    }

    /// <summary>
    /// One window's place in a saved layout.
    /// </summary>
    [Serializable]
    public class DockLayoutEntry
    {
        /// <summary>The window's name.</summary>
        public string Name { get; set; }

        /// <summary>Where it is shown.</summary>
        public DockState State { get; set; }

        /// <summary>The side it is docked on.</summary>
        public DockSide Side { get; set; }

        /// <summary>Its floating rectangle.</summary>
        public Rect Rect { get; set; }
    }
}
