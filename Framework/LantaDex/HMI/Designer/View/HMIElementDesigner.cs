using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using LantaDex.HMI.AdvancedAlarmWindow;
using LantaDex.HMI.AdvancedRecipeBrowser;
using LantaDex.HMI.Charts;
using LantaDex.HMI.Charts.HtLineChart;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Common;
using LantaDex.HMI.Designer.Copy;
using LantaDex.HMI.Designer.ViewModel;
using LantaDex.HMI.Designer.Xaml;
using LantaDex.HMI.Gauges;
using LantaDex.HMI.WebBrowser;
using LantaDex.RENNOTIX.TB.TrendChart;
using SCADA.HMI.Windows.HMIControls;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Data;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIShapes;
using SCADA.HMI.Windows.HMIWindows;

namespace LantaDex.HMI.Designer.View
{
    /// <summary>
    /// The editor of a window or faceplate: it shows the panel on a zoomable canvas, selects the element
    /// clicked, places the toolbox element or gallery group the tools name, and copies, pastes, deletes,
    /// undoes and saves.
    /// </summary>
    public class HMIElementDesigner : UserControl
    {
        /// <summary>
        /// The selected element (or the panel itself).
        /// </summary>
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register("SelectedObject", typeof(object), typeof(HMIElementDesigner),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedObjectChanged));

        /// <summary>
        /// The zoom, as the text of the ribbon's zoom box ("100%").
        /// </summary>
        public static readonly DependencyProperty ZoomRatioValueProperty =
            DependencyProperty.Register("ZoomRatioValue", typeof(string), typeof(HMIElementDesigner),
                new FrameworkPropertyMetadata("100%", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnZoomRatioValueChanged));

        /// <summary>
        /// The element the toolbox tools create.
        /// </summary>
        private static readonly Dictionary<ToolEnum, Type> ToolTypes = new Dictionary<ToolEnum, Type>
        {
            { ToolEnum.BasicLine, typeof(HMILine) }, { ToolEnum.BasicRect, typeof(HMIRectangle) },
            { ToolEnum.BasicRoundedRect, typeof(HMIRoundRectangle) }, { ToolEnum.BasicEllipse, typeof(HMIEllipse) },
            { ToolEnum.BasicFoldLine, typeof(HMIPolyLine) }, { ToolEnum.BasicPolygon, typeof(HMIPolygon) },
            { ToolEnum.BasicArc, typeof(HMIArc) }, { ToolEnum.BasicArch, typeof(HMIArch) }, { ToolEnum.BasicPie, typeof(HMIPie) },
            { ToolEnum.BasicBezierCurve, typeof(HMIBezierCurve) }, { ToolEnum.BasicClosedCurve, typeof(HMIClosedCurve) },
            { ToolEnum.BasicLabel, typeof(HMIText) }, { ToolEnum.BasicPipe, typeof(HMIPipe) },
            { ToolEnum.WindowButton, typeof(HMIButton) }, { ToolEnum.WindowLabel, typeof(HMILabel) },
            { ToolEnum.WindowTextBox, typeof(HMITextBox) }, { ToolEnum.WindowPasswordBox, typeof(HMIPasswordBox) },
            { ToolEnum.WindowCheckBox, typeof(HMICheckBox) }, { ToolEnum.WindowComboBox, typeof(HMIComboBox) },
            { ToolEnum.WindowDatePicker, typeof(HMIDatePicker) }, { ToolEnum.WindowDateTimePicker, typeof(HMIDateTimePicker) },
            { ToolEnum.WindowDigital, typeof(HMIDigital) }, { ToolEnum.WindowImage, typeof(HMIImage) },
            { ToolEnum.WindowGifImage, typeof(HMIGifImage) },
            { ToolEnum.ExtendRealTimeCurve, typeof(HMIRtLineChart) }, { ToolEnum.ExtendHistoryCurve, typeof(HMIHtLineChart) },
            { ToolEnum.ExtendCustomCurve, typeof(HMIExtensionChart) }, { ToolEnum.ExtendTrendChart, typeof(HMITrendChart) },
            { ToolEnum.ExtendScrollAlarm, typeof(ScrollAlarm) }, { ToolEnum.ExtendAdvancedAlarmWindow, typeof(HMIAdvancedAlarmWindow) },
            { ToolEnum.ExtendAdvancedRecipeBrowser, typeof(HMIAdvancedRecipeBrowser) },
            { ToolEnum.ExtendPieChart, typeof(HMIRtPieChart) }, { ToolEnum.ExtendRtPieChart3D, typeof(HMIRtPieChart3D) },
            { ToolEnum.ExtendRtColumnChart, typeof(HMIRtColumnChart) }, { ToolEnum.ExtendHtColumnChart, typeof(HMIHtColumnChart) },
            { ToolEnum.ExtendRtXyChart, typeof(HMIRtXyChart) }, { ToolEnum.ExtendCircleGauge, typeof(HMICircleGauge) },
            { ToolEnum.ExtendLineGauge, typeof(HMILineGauge) }, { ToolEnum.ExtendWebBrowser, typeof(HMIWebBrowser) },
            { ToolEnum.QuickSetON, typeof(HMIButton) }, { ToolEnum.QuickSetOFF, typeof(HMIButton) },
            { ToolEnum.QuickMomentaryButton, typeof(HMIButton) }, { ToolEnum.QuickMaintainedButton, typeof(HMIButton) },
            { ToolEnum.QuickPlusValue, typeof(HMIButton) }, { ToolEnum.QuickMinusValue, typeof(HMIButton) },
            { ToolEnum.QuickPersistentValue, typeof(HMIButton) }
        };

        /// <summary>
        /// Names the element a tool creates, for elements of a part (the report element of 005).
        /// </summary>
        public static void RegisterTool(ToolEnum tool, Type elementType)
        {
            ToolTypes[tool] = elementType;
        }

        private readonly ContentPresenter _panelHost = new ContentPresenter();
        private readonly ScaleTransform _zoom = new ScaleTransform(1, 1);
        private readonly Grid _surface = new Grid();
        private readonly ScrollViewer _scrollViewer = new ScrollViewer
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };
        private readonly DesignRuler _topRuler = new DesignRuler(true);
        private readonly DesignRuler _leftRuler = new DesignRuler(false);

        /// <summary>
        /// The grid step (panel units) elements snap to.
        /// </summary>
        private const double GridSize = 10;

        // A drag on the canvas: the element moved (none: the canvas pans), where it started, and
        // the element's place (or the scroll offsets) then.
        private HMIElement _dragElement;
        private Point _dragStart;
        private Point _dragFrom;

        public HMIElementDesigner()
        {
            AdornerLayer = new DesignAdornerLayer();
            _surface.LayoutTransform = _zoom;
            _surface.HorizontalAlignment = HorizontalAlignment.Left;
            _surface.VerticalAlignment = VerticalAlignment.Top;
            _surface.Children.Add(_panelHost);
            _surface.Children.Add(AdornerLayer);
            _scrollViewer.Content = _surface;
            var layout = new Grid();
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            layout.ColumnDefinitions.Add(new ColumnDefinition());
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition());
            Grid.SetColumn(_topRuler, 1);
            Grid.SetRow(_leftRuler, 1);
            Grid.SetRow(_scrollViewer, 1);
            Grid.SetColumn(_scrollViewer, 1);
            layout.Children.Add(_topRuler);
            layout.Children.Add(_leftRuler);
            layout.Children.Add(_scrollViewer);
            Content = layout;
            ShowRulers();
            _scrollViewer.ScrollChanged += (s, e) =>
            {
                _topRuler.Update(_zoom.ScaleX, _scrollViewer.HorizontalOffset);
                _leftRuler.Update(_zoom.ScaleY, _scrollViewer.VerticalOffset);
            };
            Loaded += (s, e) =>
            {
                DesignDefaultMode.CanShowRulerChanged -= ShowRulers;
                DesignDefaultMode.CanShowRulerChanged += ShowRulers;
                ShowRulers();
            };
            Unloaded += (s, e) => DesignDefaultMode.CanShowRulerChanged -= ShowRulers;
            Focusable = true;
            IsZoom = true;
            AdornerLayer.MouseLeftButtonDown += OnCanvasMouseLeftButtonDown;
            AdornerLayer.MouseMove += OnCanvasMouseMove;
            AdornerLayer.MouseLeftButtonUp += OnCanvasMouseLeftButtonUp;
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (s, e) => Copy(), (s, e) => e.CanExecute = SelectedObject is HMIElement && !(SelectedObject is HMIPanel)));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, (s, e) => { Copy(); Delete(); }, (s, e) => e.CanExecute = SelectedObject is HMIElement && !(SelectedObject is HMIPanel)));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (s, e) => Paste(), (s, e) => e.CanExecute = ViewModel != null && ViewModel.CanPaste()));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, (s, e) => Delete(), (s, e) => e.CanExecute = SelectedObject is HMIElement && !(SelectedObject is HMIPanel)));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, (s, e) => ViewModel.Undo(), (s, e) => e.CanExecute = ViewModel != null && ViewModel.CanUndo));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, (s, e) => ViewModel.Redo(), (s, e) => e.CanExecute = ViewModel != null && ViewModel.CanRedo));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, (s, e) => SaveXaml()));
        }

        /// <summary>
        /// Raised with the newly selected object.
        /// </summary>
        public event Action<object> SelectedObjectChangedEvent;

        /// <summary>
        /// The layer over the canvas.
        /// </summary>
        public DesignAdornerLayer AdornerLayer { get; private set; }

        /// <summary>
        /// The state of the edited panel.
        /// </summary>
        public HMIDesignerViewModel ViewModel { get; private set; }

        /// <summary>
        /// The .xaml file the panel is saved to.
        /// </summary>
        public string SaveXamlPath { get; set; }

        /// <summary>
        /// The folder of the project the panel belongs to.
        /// </summary>
        public string ProjectPath { get; protected set; }

        /// <summary>
        /// Whether the zoom can be changed.
        /// </summary>
        public bool IsZoom { get; set; }

        /// <summary>
        /// Whether dragging pans the canvas.
        /// </summary>
        public bool CanPan
        {
            get { return DesignDefaultMode.CanPan; }
            set { DesignDefaultMode.CanPan = value; }
        }

        /// <summary>
        /// The selected element (or the panel itself).
        /// </summary>
        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        /// <summary>
        /// The zoom, as the text of the ribbon's zoom box ("100%").
        /// </summary>
        public string ZoomRatioValue
        {
            get { return (string)GetValue(ZoomRatioValueProperty); }
            set { SetValue(ZoomRatioValueProperty, value); }
        }

        /// <summary>
        /// Shows a panel for editing.
        /// </summary>
        protected void Show(HMIPanel panel, string projectPath, string saveXamlPath)
        {
            ProjectPath = projectPath;
            SaveXamlPath = saveXamlPath;
            ViewModel = new HMIDesignerViewModel(panel);
            _panelHost.Content = panel;
            SelectedObject = panel;
        }

        /// <summary>
        /// Saves the panel to SaveXamlPath; true when written.
        /// </summary>
        public virtual bool SaveXaml()
        {
            if (ViewModel == null || !SaveAsXaml.Save(SaveXamlPath, ViewModel.DesignedPanel))
            {
                return false;
            }
            ViewModel.IsChanged = false;
            return true;
        }

        /// <summary>
        /// Leaves the panel (the designer shows nothing afterwards).
        /// </summary>
        public virtual void Close()
        {
            _panelHost.Content = null;
            SelectedObject = null;
        }

        /// <summary>
        /// Selects the element of that name (the panel when none has it).
        /// </summary>
        public void SelectElementName(string name)
        {
            SelectedObject = FindElement(e => e.Name == name) ?? (object)ViewModel?.DesignedPanel;
        }

        /// <summary>
        /// Selects the element of that name path (the panel when none has it).
        /// </summary>
        public void SelectElementNamePath(string namePath)
        {
            SelectedObject = FindElement(e => e.NamePath == namePath) ?? (object)ViewModel?.DesignedPanel;
        }

        /// <summary>
        /// Renames the start of the name paths of the panel and its elements (after the window was renamed).
        /// </summary>
        public void ReplaceNamePath(string oldNamePath, string newNamePath)
        {
            foreach (var element in AllElements().Concat(new HMIElement[] { ViewModel.DesignedPanel }))
            {
                if (element.NamePath != null && (element.NamePath == oldNamePath || element.NamePath.StartsWith(oldNamePath + ".")))
                {
                    element.NamePath = newNamePath + element.NamePath.Substring(oldNamePath.Length);
                }
            }
            ViewModel.IsChanged = true;
        }

        /// <summary>
        /// Scrolls the element (the selected one when none is given) into view and selects it.
        /// </summary>
        public void ScrollToElement(HMIElement element = null)
        {
            element = element ?? SelectedObject as HMIElement;
            if (element == null)
            {
                return;
            }
            element.BringIntoView();
            SelectedObject = element;
        }

        /// <summary>
        /// Copies the selected element to the clipboard.
        /// </summary>
        public void Copy()
        {
            var element = SelectedObject as HMIElement;
            if (element == null || element is HMIPanel)
            {
                return;
            }
            var data = new CopyPasteObject { ProjectPath = ProjectPath };
            data.Objects.Add(XamlWriter.Save(element));
            HMICopyPasteHelper.SetClipboardData(data);
        }

        /// <summary>
        /// Pastes the clipboard's elements into the panel, offset so they don't cover their sources.
        /// </summary>
        public void Paste()
        {
            var data = HMICopyPasteHelper.GetClipboardData();
            if (data == null || ViewModel == null)
            {
                return;
            }
            var pasted = new List<HMIElement>();
            foreach (var xaml in data.Objects.OfType<string>())
            {
                HMIElement element;
                using (var reader = new StringReader(xaml))
                {
                    element = XamlReader.Load(XmlReader.Create(reader)) as HMIElement;
                }
                if (element == null)
                {
                    continue;
                }
                NameElement(element, ViewModel.DesignedPanel.NamePath);
                element.Left += 10;
                element.Top += 10;
                Add(element);
                pasted.Add(element);
            }
            if (pasted.Count > 0)
            {
                SelectedObject = pasted[pasted.Count - 1];
                ViewModel.OnPasted(pasted);
            }
        }

        /// <summary>
        /// Removes the selected element.
        /// </summary>
        public void Delete()
        {
            var element = SelectedObject as HMIElement;
            if (element == null || element is HMIPanel || ViewModel == null)
            {
                return;
            }
            int index = ViewModel.DesignedPanel.Children.IndexOf(element);
            if (index < 0)
            {
                return;
            }
            ViewModel.DesignedPanel.Children.RemoveAt(index);
            ViewModel.HMIElementRemoved(element, index);
            SelectedObject = ViewModel.DesignedPanel;
        }

        /// <summary>
        /// Adds an element to the panel as an undoable step.
        /// </summary>
        protected void Add(HMIElement element)
        {
            ViewModel.DesignedPanel.Children.Add(element);
            ViewModel.HMIElementAdded(element);
        }

        private void OnCanvasMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
            if (ViewModel == null)
            {
                return;
            }
            if (DesignDefaultMode.CanPan)
            {
                StartDrag(null, e.GetPosition(_scrollViewer));
                return;
            }
            var point = e.GetPosition(ViewModel.DesignedPanel);
            var tool = DesignDefaultMode.DesignerEnum;
            HMIElement placed = null;
            Type type;
            if (tool == ToolEnum.GROUP && !string.IsNullOrEmpty(DesignDefaultMode.GroupInfo))
            {
                using (var reader = new StringReader(DesignDefaultMode.GroupInfo))
                {
                    placed = XamlReader.Load(XmlReader.Create(reader)) as HMIElement;
                }
            }
            else if (tool == ToolEnum.WindowFaceplate)
            {
                placed = PickFaceplate();
                if (placed == null)
                {
                    AdornerLayer.OnModeChanged();
                    return;
                }
            }
            else if (ToolTypes.TryGetValue(tool, out type))
            {
                placed = (HMIElement)Activator.CreateInstance(type);
                placed.Width = 100;
                placed.Height = 40;
            }
            if (placed != null)
            {
                NameElement(placed, ViewModel.DesignedPanel.NamePath);
                placed.Left = Snap(point.X);
                placed.Top = Snap(point.Y);
                Add(placed);
                SelectedObject = placed;
                AdornerLayer.OnModeChanged();
                return;
            }
            var hit = TopElementAt(ViewModel.DesignedPanel.InputHitTest(point) as DependencyObject);
            SelectedObject = hit ?? (object)ViewModel.DesignedPanel;
            if (hit != null)
            {
                StartDrag(hit, point);
            }
        }

        /// <summary>
        /// Asks which of the project's panel templates to place (not the template edited here, which
        /// would show itself without end): an instance of it at the template's size, or null when the
        /// choice is cancelled.
        /// </summary>
        private HMIFaceplateControl PickFaceplate()
        {
            var data = FaceplateData.TryGet();
            var list = new ListBox { ItemsSource = Templates(data == null ? null : data.Root).Where(c => c.Id != ViewModel.DesignedPanel.Id).ToList(), DisplayMemberPath = "Name", Margin = new Thickness(4) };
            var dialog = new Window { Title = "Panel template", Width = 300, Height = 350, Owner = Window.GetWindow(this), WindowStartupLocation = WindowStartupLocation.CenterOwner };
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                if (list.SelectedItem != null)
                {
                    dialog.DialogResult = true;
                }
            };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) });
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            dialog.Content = panel;
            if (dialog.ShowDialog() != true)
            {
                return null;
            }
            var config = (FaceplateConfig)list.SelectedItem;
            var template = HMIFaceplateManager.Instance.GetTemplate(config.Id);
            return new HMIFaceplateControl
            {
                FaceplateId = config.Id,
                FaceplateName = config.Name,
                Width = template == null ? 100 : template.Width,
                Height = template == null ? 40 : template.Height
            };
        }

        /// <summary>
        /// The templates of a folder of the tree, and of its folders.
        /// </summary>
        private static IEnumerable<FaceplateConfig> Templates(FaceplateConfig folder)
        {
            return folder == null ? Enumerable.Empty<FaceplateConfig>() : folder.Children.SelectMany(c => c.IsDir() ? Templates(c) : new[] { c });
        }

        /// <summary>
        /// Starts a drag: of the element when one is given, else of the canvas (pan).
        /// </summary>
        private void StartDrag(HMIElement element, Point start)
        {
            _dragElement = element;
            _dragStart = start;
            _dragFrom = element == null ? new Point(_scrollViewer.HorizontalOffset, _scrollViewer.VerticalOffset) : new Point(element.Left, element.Top);
            AdornerLayer.CaptureMouse();
        }

        private void OnCanvasMouseMove(object sender, MouseEventArgs e)
        {
            if (!AdornerLayer.IsMouseCaptured)
            {
                return;
            }
            if (_dragElement == null)
            {
                var at = e.GetPosition(_scrollViewer);
                _scrollViewer.ScrollToHorizontalOffset(_dragFrom.X - (at.X - _dragStart.X));
                _scrollViewer.ScrollToVerticalOffset(_dragFrom.Y - (at.Y - _dragStart.Y));
                return;
            }
            var point = e.GetPosition(ViewModel.DesignedPanel);
            if (point == _dragStart)
            {
                return;
            }
            _dragElement.Left = Snap(_dragFrom.X + point.X - _dragStart.X);
            _dragElement.Top = Snap(_dragFrom.Y + point.Y - _dragStart.Y);
            UpdateLayout();
            AdornerLayer.ShowFrame(_dragElement, _surface);
        }

        /// <summary>
        /// Ends a drag; a moved element is an undoable step, one dropped on another canvas (the
        /// gallery) goes back to its place.
        /// </summary>
        private void OnCanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!AdornerLayer.IsMouseCaptured)
            {
                return;
            }
            AdornerLayer.ReleaseMouseCapture();
            var element = _dragElement;
            var from = _dragFrom;
            var to = element == null ? from : new Point(element.Left, element.Top);
            if (element == null || to == from)
            {
                return;
            }
            if (ViewModel.IsMouseInOtherCanvas)
            {
                element.Left = from.X;
                element.Top = from.Y;
                return;
            }
            ViewModel.Record(() => { element.Left = from.X; element.Top = from.Y; }, () => { element.Left = to.X; element.Top = to.Y; });
        }

        private static double Snap(double value)
        {
            return DesignDefaultMode.IsSnapToGrid ? Math.Round(value / GridSize) * GridSize : value;
        }

        private void ShowRulers()
        {
            _topRuler.Visibility = _leftRuler.Visibility = DesignDefaultMode.CanShowRuler ? Visibility.Visible : Visibility.Collapsed;
        }

        private static string DefaultName(HMIElement element)
        {
            string name = element.GetType().Name;
            return name.StartsWith("HMI") ? name.Substring(3) : name;
        }

        private HMIElement TopElementAt(DependencyObject hit)
        {
            HMIElement found = null;
            while (hit != null && hit != ViewModel.DesignedPanel)
            {
                var element = hit as HMIElement;
                if (element != null && ViewModel.DesignedPanel.Children.Contains(element))
                {
                    found = element;
                }
                hit = VisualTreeHelper.GetParent(hit);
            }
            return found;
        }

        /// <summary>
        /// Names an element that enters the panel, and the elements of the groups it holds: each keeps
        /// its name while neither the panel nor another element has it (a window's names share one XAML
        /// namescope), else takes a free one, and takes its name path, the path of the panel or group
        /// holding it, a dot and its name (its name alone under a panel without a path).
        /// </summary>
        private void NameElement(HMIElement element, string parentPath, HashSet<string> names = null)
        {
            names = names ?? new HashSet<string>(AllElements().Select(e => e.Name)) { ViewModel.DesignedPanel.Name };
            if (string.IsNullOrEmpty(element.Name) || names.Contains(element.Name))
            {
                element.Name = UniqueName(string.IsNullOrEmpty(element.Name) ? DefaultName(element) : element.Name, names);
            }
            names.Add(element.Name);
            element.NamePath = string.IsNullOrEmpty(parentPath) ? element.Name : parentPath + "." + element.Name;
            foreach (var child in (element as HMIGroup)?.Children ?? Enumerable.Empty<HMIElement>())
            {
                NameElement(child, element.NamePath, names);
            }
        }

        private static string UniqueName(string baseName, HashSet<string> names)
        {
            baseName = string.IsNullOrEmpty(baseName) ? "Element" : baseName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            for (int i = 1; ; i++)
            {
                if (!names.Contains(baseName + i))
                {
                    return baseName + i;
                }
            }
        }

        /// <summary>
        /// The elements of the panel (or of the given ones) and of the groups among them, at any depth.
        /// </summary>
        private IEnumerable<HMIElement> AllElements(IEnumerable<HMIElement> elements = null)
        {
            elements = elements ?? (ViewModel == null ? Enumerable.Empty<HMIElement>() : ViewModel.DesignedPanel.Children);
            return elements.SelectMany(e => new[] { e }.Concat(AllElements((e as HMIGroup)?.Children ?? Enumerable.Empty<HMIElement>())));
        }

        private HMIElement FindElement(Func<HMIElement, bool> match)
        {
            return AllElements().FirstOrDefault(match);
        }

        private static void OnSelectedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var designer = (HMIElementDesigner)d;
            var element = e.NewValue as FrameworkElement;
            designer.UpdateLayout();
            designer.AdornerLayer.ShowFrame(element is HMIPanel ? null : element, designer._surface);
            designer.SelectedObjectChangedEvent?.Invoke(e.NewValue);
        }

        private static void OnZoomRatioValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var designer = (HMIElementDesigner)d;
            double percent;
            string text = (e.NewValue as string ?? string.Empty).Trim().TrimEnd('%');
            if (designer.IsZoom && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out percent) && percent > 0)
            {
                designer._zoom.ScaleX = designer._zoom.ScaleY = percent / 100.0;
            }
        }
    }
}
