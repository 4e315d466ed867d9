/*
 * Hosts a Chromium-based web designer page inside a WPF user control and relays editing commands
 * to it. The constructor shows a loading animation, registers command bindings, initialises
 * CefSharp once per process and builds the view model, which owns the browser and the command
 * proxy. The first FrameLoadEnd event is the point where the page can take calls. It stops the
 * animation, opens the file recorded by LoadWindow and, if NeedPaste is set, converts clipboard
 * HMI elements to web elements and sends them to the page as JSON. After that, each routed command
 * handler forwards to the proxy and asks the proxy's flags whether it is enabled. Close tears the
 * browser down and drops the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.WebDesigner.ViewModel;
using System.IO;
using CefSharp.WinForms;
using LantaDex.HMI.WebDesigner.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Xml;
using CefSharp;
using LantaDex.HMI.WebDesigner.WebHMI;

namespace LantaDex.HMI.WebDesigner.View
{
    /// <summary>
    /// WEBHMIDesignControl.xaml 的交互逻辑
    /// </summary>
    public partial class WEBHMIDesignControl : UserControl
    {
        /// <summary>
        /// Backing field for NeedPaste. It is read only once, in the first FrameLoadEnd handler, so
        /// setting it after the page has loaded has no effect.
        /// </summary>
        private bool _needPaste;
        /// <summary>
        /// The animated loading indicator. It is null once StopGifAnimation has run, which makes a
        /// second stop a no-op.
        /// </summary>
        private GifImage _gifImage;
        /// <summary>
        /// When true, the first completed frame load also pastes the current designer clipboard
        /// contents into the page.
        /// </summary>
        public bool NeedPaste
        {
            get { return _needPaste; }
            set { _needPaste = value; }
        }

        /// <summary>
        /// Exposes the loading animation. StopGifAnimation clears it, so after the page loads this
        /// returns null.
        /// </summary>
        public GifImage GifImage
        {
            get { return _gifImage; }
            set { _gifImage = value; }
        }

        /// <summary>
        /// Created in the constructor and set to null by Close. Most members dereference it without
        /// a check, so they should not be used after Close.
        /// </summary>
        private WEBHMIDesignControlViewModel _viewModel;
        /// <summary>
        /// File to open once the page has loaded. Only LoadWindow sets it, and the FrameLoadEnd
        /// handler reads it.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// The order matters. The command bindings and the CefSharp runtime must exist before the
        /// view model creates its browser, and the FrameLoadEnd subscription must be in place
        /// before the page can finish loading.
        /// </summary>
        public WEBHMIDesignControl()
        {
            InitializeComponent();

            // The animation starts before any browser work, so the user sees activity while
            // Chromium starts up.
            StartGifAnimation();

            InitCommandBindings();
            // Cef.Initialize may only run once per process, so a shared flag lets only the first
            // instance of this control initialise it. Later instances reuse the same runtime and
            // its settings.
            if (!Default.Initcefflag)
            {
                Default.Initcefflag = true;
                var settings = new CefSharp.WinForms.CefSettings();
                settings.LogSeverity = LogSeverity.Disable;
                // Lets audio and video in the page start without a click from the user.
                settings.CefCommandLineArgs["autoplay-policy"] = "no-user-gesture-required";
                settings.CefCommandLineArgs.Add("enable-media-stream", "1");
                settings.CefCommandLineArgs.Add("enable_webrtc", "1");
                // These two switches turn off proxy auto-detection and any proxy server, so the
                // browser connects directly.
                settings.CefCommandLineArgs.Add("proxy-auto-detect", "0");
                settings.CefCommandLineArgs.Add("no-proxy-server", "1");
                Cef.Initialize(settings);
            }
            // Builds the view model and places its browser in the panel. DataContext can only be
            // set afterwards, because _viewModel is null until this call.
            InitViewModel(this);
            this.DataContext = _viewModel;
            // The handler removes itself on its first run, so the file is opened only once and any
            // paste happens only once per control.
            _viewModel.ChromeBrowser.FrameLoadEnd += ChromeBrowser_FrameLoadEnd;
        }
        /// <summary>
        /// Loads the loading GIF from an embedded pack resource, shows it at 24x24 with a 10-unit
        /// margin on the left, top and bottom, and starts it playing.
        /// </summary>
        private void StartGifAnimation()
        {
            System.Windows.Resources.StreamResourceInfo info = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/LantaDex.HMI.WebDesigner;component/images/loading.gif"));
            GifImage = new GifImage(info.Stream)
            {
                Width = 24,
                Height = 24,
                Margin = new Thickness(10, 10, 0, 10)
            };
            loadingImage.Content = GifImage;
            GifImage.StartAnimate();
        }
        /// <summary>
        /// Stops the animation and clears the reference. A second call does nothing because of the
        /// null check.
        /// </summary>
        private void StopGifAnimation()
        {
            if (GifImage != null)
            {
                GifImage.StopAnimate();
                GifImage = null;
            }
        }
        /// <summary>
        /// Runs when the page has finished loading a frame. This is the first point at which the
        /// proxy can handle Open and CopyFromWPF.
        /// </summary>
        private void ChromeBrowser_FrameLoadEnd(object sender, CefSharp.FrameLoadEndEventArgs e)
        {
            // CefSharp raises this event off the WPF dispatcher thread, so the work on the visual
            // tree is marshalled back with Dispatcher.Invoke.
            this.Dispatcher.Invoke(() => StopGifAnimation());
            _viewModel.LoadBarVisibility = Visibility.Hidden;
            // Opens the path that LoadWindow stored. If LoadWindow was not called first, _filePath
            // is null and OpenFile's own checks decide the result.
            OpenFile(_filePath);
            _viewModel.NotifyWebWindowLoaded();
            // Unsubscribing here limits the opening and pasting to the first frame load, even if
            // the page later raises the event again.
            _viewModel.ChromeBrowser.FrameLoadEnd -= ChromeBrowser_FrameLoadEnd;
            // The paste runs after the file is open, so the pasted elements arrive in a document
            // that is already loaded.
            if (NeedPaste)
            {
                // If the clipboard holds no designer data, the handler returns here, after the
                // file has already been opened.
                LantaDex.HMI.Designer.Copy.CopyPasteObject clipboardObj = HMI.Designer.Copy.HMICopyPasteHelper.GetClipboardData();
                if (clipboardObj == null)
                    return;
                // Each clipboard entry must be a string holding XAML. Cast<string> throws on any
                // entry that is not a string.
                List<string> objsString = clipboardObj.Objects.Cast<string>().ToList();
                if (objsString != null && objsString.Count > 0)
                {
                    List<Core.HMI.Core.HMIElement> objs = new List<Core.HMI.Core.HMIElement>();
                    // Each string is parsed with XamlReader into the desktop designer's element
                    // type. The cast fails if the XAML root is a different type.
                    objs.AddRange(objsString.Select(s => new StringReader(s)).Select(stringReader => (Core.HMI.Core.HMIElement)XamlReader.Load(new XmlTextReader(stringReader))));
                    Model.WebClipboardModel model = new Model.WebClipboardModel();
                    model.guid = clipboardObj.Guid.ToString();
                    // Only the dictionary keys are sent, as the list of image file paths that the
                    // page must resolve.
                    model.ImageFilePaths = clipboardObj.HmiDictionary.Select(p => p.Key).ToArray();
                    model.ProjectPath = clipboardObj.ProjectPath;
                    model.Data = new WebHMIElementCollection();
                    foreach (var element in objs)
                    {
                        // The mapping is chosen by the runtime type's short name. A renamed or
                        // derived element class therefore matches no case.
                        var hProperty = element.GetType().Name;
                        // There is no default branch. Element types that are not listed are
                        // skipped and never reach the page, so the JSON can hold fewer items than
                        // the clipboard did.
                        switch (hProperty)
                        {
                            case "HMILine":
                                WebLine WebLine = WebLine.CreateMapperInstance(element);
                                // Every branch builds KEY the same way: the mapper's preKEY
                                // followed by a fixed suffix for the type. The page presumably
                                // tells element kinds apart by that suffix.
                                WebLine.KEY = WebLine.preKEY + "Line";
                                model.Data.Add(WebLine);
                                break;
                            case "HMIRectangle":
                                WebRect WebRect = WebRect.CreateMapperInstance(element);
                                WebRect.KEY = WebRect.preKEY + "Rect";
                                model.Data.Add(WebRect);
                                break;
                            case "HMIRoundRectangle":
                                WebRoundRectangle WebRoundRectangle = WebHMI.WebRoundRectangle.CreateMapperInstance(element);
                                WebRoundRectangle.KEY = WebRoundRectangle.preKEY + "RoundRectangle";
                                model.Data.Add(WebRoundRectangle);
                                break;
                            case "HMIEllipse":
                                WebEllipse WebEllipse = WebEllipse.CreateMapperInstance(element);
                                WebEllipse.KEY = WebEllipse.preKEY + "Ellipse";
                                model.Data.Add(WebEllipse);
                                break;
                            case "HMIPolyLine":
                                WebPolyLine WebPolyLine = WebPolyLine.CreateMapperInstance(element);
                                WebPolyLine.KEY = WebPolyLine.preKEY + "PolyLine";
                                model.Data.Add(WebPolyLine);
                                break;
                            case "HMIPolygon":
                                WebPolygon WebPolygon = WebHMI.WebPolygon.CreateMapperInstance(element);
                                WebPolygon.KEY = WebPolygon.preKEY + "Polygon";
                                model.Data.Add(WebPolygon);
                                break;
                            case "HMIBezierCurve":
                                WebBezierCurve WebBezierCurve = WebHMI.WebBezierCurve.CreateMapperInstance(element);
                                WebBezierCurve.KEY = WebBezierCurve.preKEY + "BezierCurve";
                                model.Data.Add(WebBezierCurve);
                                break;
                            case "HMIClosedCurve":
                                WebClosedCurve WebClosedCurve = WebHMI.WebClosedCurve.CreateMapperInstance(element);
                                WebClosedCurve.KEY = WebClosedCurve.preKEY + "ClosedCurve";
                                model.Data.Add(WebClosedCurve);
                                break;
                            case "HMIArc":
                                WebArc WebArc = WebHMI.WebArc.CreateMapperInstance(element);
                                WebArc.KEY = WebArc.preKEY + "Arc";
                                model.Data.Add(WebArc);
                                break;
                            case "HMIPie":
                                WebPie WebPie = WebHMI.WebPie.CreateMapperInstance(element);
                                WebPie.KEY = WebPie.preKEY + "Pie";
                                model.Data.Add(WebPie);
                                break;
                            case "HMIArch":
                                WebArch WebArch = WebHMI.WebArch.CreateMapperInstance(element);
                                WebArch.KEY = WebArch.preKEY + "Arch";
                                model.Data.Add(WebArch);
                                break;
                            case "HMIPipe":
                                WebPipe WebPipe = WebHMI.WebPipe.CreateMapperInstance(element);
                                WebPipe.KEY = WebPipe.preKEY + "Pipe";
                                model.Data.Add(WebPipe);
                                break;
                            case "HMIText":
                                WebText WebText = WebHMI.WebText.CreateMapperInstance(element);
                                WebText.KEY = WebText.preKEY + "Text";
                                model.Data.Add(WebText);
                                break;
                            case "HMIGroup":
                                WebHMIGroup WebHMIGroup = LantaDex.HMI.WebDesigner.WebHMI.WebHMIGroup.CreateMapperInstance(element);
                                WebHMIGroup.KEY = WebHMIGroup.preKEY + "HMIGroup";
                                model.Data.Add(WebHMIGroup);
                                break;
                            case "HMIButton":
                                WebButton WebButton = LantaDex.HMI.WebDesigner.WebHMI.WebButton.CreateMapperInstance(element);
                                WebButton.KEY = WebButton.preKEY + "Button";
                                model.Data.Add(WebButton);
                                break;
                            case "HMICheckBox":
                                WebCheckBox WebCheckBox = LantaDex.HMI.WebDesigner.WebHMI.WebCheckBox.CreateMapperInstance(element);
                                WebCheckBox.KEY = WebCheckBox.preKEY + "CheckBox";
                                model.Data.Add(WebCheckBox);
                                break;
                            case "HMIComboBox":
                                WebComboBox WebComboBox = WebHMI.WebComboBox.CreateMapperInstance(element);
                                WebComboBox.KEY = WebComboBox.preKEY + "ComboBox";
                                model.Data.Add(WebComboBox);
                                break;
                            case "HMILabel":
                                WebLabel WebLabel = WebHMI.WebLabel.CreateMapperInstance(element);
                                WebLabel.KEY = WebLabel.preKEY + "Label";
                                model.Data.Add(WebLabel);
                                break;
                            case "HMITextBox":
                                WebTextBox WebTextBox = WebHMI.WebTextBox.CreateMapperInstance(element);
                                WebTextBox.KEY = WebTextBox.preKEY + "TextBox";
                                model.Data.Add(WebTextBox);
                                break;
                            case "HMIPasswordBox":
                                WebHMI.WebPassword WebPassword = WebHMI.WebPassword.CreateMapperInstance(element);
                                WebPassword.KEY = WebPassword.preKEY + "Password";
                                model.Data.Add(WebPassword);
                                break;
                            case "HMIDateTimePicker":
                                WebDateTimePicker WebDateTimePicker = WebHMI.WebDateTimePicker.CreateMapperInstance(element);
                                WebDateTimePicker.KEY = WebDateTimePicker.preKEY + "DateTimePicker";
                                model.Data.Add(WebDateTimePicker);
                                break;
                            case "HMIDatePicker":
                                WebDatePicker WebDatePicker = WebHMI.WebDatePicker.CreateMapperInstance(element);
                                WebDatePicker.KEY = WebDatePicker.preKEY + "DatePicker";
                                model.Data.Add(WebDatePicker);
                                break;
                            case "HMIImage":
                            // Static and animated images both become a WebImage. The original type
                            // name is passed so the mapper can tell them apart.
                            case "HMIGifImage":
                                WebImage WebImage = WebHMI.WebImage.CreateMapperInstance(element, hProperty);
                                WebImage.KEY = WebImage.preKEY + "Image";
                                model.Data.Add(WebImage);
                                break;
                            // Digital display elements map to the nixie-tube web element.
                            case "HMIDigital":
                                WebNixieTube WebNixieTube = WebHMI.WebNixieTube.CreateMapperInstance(element);
                                WebNixieTube.KEY = WebNixieTube.preKEY + "NixieTube";
                                model.Data.Add(WebNixieTube);
                                break;
                            case "HMIRtLineChart":
                            // Real-time and historical line charts share one web trend chart. The
                            // type name passed in selects the variant.
                            case "HMIHtLineChart":
                                WebTrendChart WebTrendChart = WebHMI.WebTrendChart.CreateMapperInstance(element, hProperty);
                                WebTrendChart.KEY = WebTrendChart.preKEY + "TrendChart";
                                model.Data.Add(WebTrendChart);
                                break;
                            case "HMIRtPieChart":
                                WebPieChart WebPieChart = WebHMI.WebPieChart.CreateMapperInstance(element);
                                WebPieChart.KEY = WebPieChart.preKEY + "PieChart";
                                model.Data.Add(WebPieChart);
                                break;
                            case "HMIAdvancedAlarmWindow":
                                WebAlarmWindow WebAlarmWindow = WebHMI.WebAlarmWindow.CreateMapperInstance(element);
                                WebAlarmWindow.KEY = WebAlarmWindow.preKEY + "AlarmWindow";
                                model.Data.Add(WebAlarmWindow);
                                break;
                            // An embedded browser element becomes an iframe in the web page.
                            case "HMIWebBrowser":
                                WebIframe WebIframe = WebHMI.WebIframe.CreateMapperInstance(element);
                                WebIframe.KEY = WebIframe.preKEY + "Iframe";
                                model.Data.Add(WebIframe);
                                break;
                            case "HMICircleGauge":
                                WebCircleGauge WebCircleGauge = WebHMI.WebCircleGauge.CreateMapperInstance(element);
                                // The key suffix here is "CircularGauge", not the class name, so
                                // changing it would alter the key that the page sees.
                                WebCircleGauge.KEY = WebCircleGauge.preKEY + "CircularGauge";
                                model.Data.Add(WebCircleGauge);
                                break;
                            case "HMIReport":
                                WebReport WebReport = WebHMI.WebReport.CreateMapperInstance(element);
                                WebReport.KEY = WebReport.preKEY + "Report";
                                model.Data.Add(WebReport);
                                break;
                        }
                    }

                    // The payload is the fixed prefix followed by the model as JSON, for example
                    // "lantadex/json?{"guid":...}".
                    string json = "lantadex/json?" + JsonConvert.SerializeObject(model);
                    // The proxy call goes to the page and is therefore made on the UI thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        _viewModel.CommandProxy.CopyFromWPF(json);
                    });
                }
            }
        }
        /// <summary>
        /// Releases the browser and the view model. Afterwards FilePath and Name return null, and
        /// any handler that dereferences _viewModel will throw.
        /// </summary>
        public void Close()
        {
            try
            {
                // Clearing the bindings first means no routed command can reach the proxy while it
                // is being torn down.
                CommandBindings.Clear();
                if (_viewModel != null)
                {
                    // The browser is only closed if Chromium has created it. Calling GetBrowser
                    // earlier would have no browser to close.
                    if (_viewModel.ChromeBrowser != null && _viewModel.ChromeBrowser.IsBrowserInitialized)
                    {
                        _viewModel.ChromeBrowser.FrameLoadEnd -= ChromeBrowser_FrameLoadEnd;
                        // Dev tools are closed before the browser, so no dev tools window is left
                        // behind.
                        _viewModel.ShowDevTools(false);
                        // Passing true forces the close and skips the page's unload prompts.
                        _viewModel.ChromeBrowser.GetBrowser().CloseBrowser(true);
                    }
                    if (_viewModel.CommandProxy != null)
                    {
                        // Dropping the proxy stops anything outside this control that holds the
                        // view model from calling into a browser that is being closed.
                        _viewModel.CommandProxy = null;
                    }
                    // The browser is detached from its WinForms parent before disposal, unless
                    // that parent is already disposed.
                    if (_viewModel.ChromeBrowser.Parent != null)
                    {
                        if (!_viewModel.ChromeBrowser.Parent.IsDisposed)
                        {
                            _viewModel.ChromeBrowser.Parent = null;
                        }
                    }
                    // Disposal is unconditional, even if the browser was never initialised.
                    _viewModel.ChromeBrowser.Dispose();
                    _viewModel = null;
                }
            }
            catch (Exception error)
            {
                // Every failure during teardown is logged by message only and swallowed, so the
                // caller cannot tell whether the teardown was complete.
                CoreLogger.Error(error.Message);
            }
        }
        /// <summary>
        /// Delegates the rename to the view model and returns its result. There is no null guard,
        /// so it throws after Close.
        /// </summary>
        public bool ReplaceName(string oldName, string newName)
        {
            return _viewModel.ReplaceName(oldName, newName);
        }
        /// <summary>
        /// Keeps the hosted WinForms browser the same size as this control, then tells the page
        /// that it moved or resized.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to the
            // even number. A width of 100.5 becomes 100 and 101.5 becomes 102.
            _viewModel.ChromeBrowser.Width = Convert.ToInt32((sender as UserControl).ActualWidth);
            _viewModel.ChromeBrowser.Height = Convert.ToInt32((sender as UserControl).ActualHeight);
            _viewModel.NotifyMoveOrResizeBrowser();
        }
        /// <summary>
        /// Plain accessor for the view model. Replacing it does not rebind DataContext and does not
        /// move the FrameLoadEnd subscription.
        /// </summary>
        public WEBHMIDesignControlViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
            set
            { _viewModel = value; }
        }

        /// <summary>
        /// Passes straight through to the view model's JSON file path. It returns null and ignores
        /// writes while there is no view model.
        /// </summary>
        public string FilePath
        {
            get
            {
                if (_viewModel != null)
                    return _viewModel.JsonFilePath;
                else return null;
            }
            set
            {
                if (_viewModel != null)
                    _viewModel.JsonFilePath = value;
            }
        }
        /// <summary>
        /// This declaration shadows FrameworkElement.Name. Code that holds the control as a
        /// FrameworkElement sees the WPF element name, while code typed as this class sees the view
        /// model's name.
        /// </summary>
        public string Name
        {
            get
            {
                if (_viewModel != null)
                    return _viewModel.Name;
                else return null;
            }
            set
            {
                if (_viewModel != null)
                    _viewModel.Name = value;
            }
        }
        /// <summary>
        /// Set by CreateWindow and LoadWindow. OpenFile sends it to the page as the working
        /// directory.
        /// </summary>
        private string _projectPath;
        public string ProjectPath
        {
            get
            {
                return _projectPath;
            }
            set
            {
                _projectPath = value;
            }
        }

        /// <summary>
        /// Relative node path. CreateWindow adds ".json" to it to build the file name.
        /// </summary>
        private string _nodePath;
        public string NodePath
        {
            get
            {
                return _nodePath;
            }
            set
            {
                _nodePath = value;
            }
        }
        /// <summary>
        /// The grid is assumed to be visible at start, so the first ShowGrid command sends false to
        /// the page.
        /// </summary>
        private bool _isShowGird = true;
        /// <summary>
        /// Writing this property only changes the local flag and does not tell the page. Only the
        /// ShowGrid command pushes the value to the page.
        /// </summary>
        public bool IsShowGird
        {
            get
            {
                return _isShowGird;
            }
            set
            {
                _isShowGird = value;
            }
        }
        /// <summary>
        /// Pan starts off. The EnablePan command flips this flag and sends it to the page.
        /// </summary>
        private bool _isEnablePan = false;
        public bool IsEnablePan
        {
            get
            {
                return _isEnablePan;
            }
            set
            {
                _isEnablePan = value;
            }
        }
        /// <summary>
        /// Snap starts off. The EnableSnap command flips this flag and sends it to the page.
        /// </summary>
        private bool _isEnableSnap = false;
        public bool IsEnableSnap
        {
            get
            {
                return _isEnableSnap;
            }
            set
            {
                _isEnableSnap = value;
            }
        }
        /// <summary>
        /// The ruler starts hidden. The ShowRuler command flips this flag and sends it to the page.
        /// </summary>
        private bool _isShowRuler = false;
        public bool IsShowRuler
        {
            get
            {
                return _isShowRuler;
            }
            set
            {
                _isShowRuler = value;
            }
        }
        /// <summary>
        /// Zoom is given as a display string, with "100%" as the default. The change callback turns
        /// the string into a Chromium zoom level. As with any dependency property, the callback
        /// does not run for the default value itself.
        /// </summary>
        private static readonly DependencyProperty ZoomRatioValueProperty =
           DependencyProperty.Register("ZoomRatioValue", typeof(string), typeof(WEBHMIDesignControl),
           new PropertyMetadata("100%", ZoomRatioValuePropertyChanged));

        public string ZoomRatioValue
        {
            get { return (string)GetValue(ZoomRatioValueProperty); }
            set { SetValue(ZoomRatioValueProperty, value); }
        }

        /// <summary>
        /// Applies a new zoom string to the browser and records it as the shared current zoom
        /// level.
        /// </summary>
        private static void ZoomRatioValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var windownTarget = (d as WEBHMIDesignControl);
            if (windownTarget != null)
            {
                var ratio = (string)e.NewValue;
                // Null or empty strings are ignored, and the browser keeps its current zoom.
                if (!string.IsNullOrEmpty(ratio))
                {
                    // A string that is not in the table gives level 0, which is Chromium's
                    // unscaled zoom, so an unknown entry falls back to normal size instead of
                    // failing.
                    double re = ZoomDictionary.ZoomValue.ContainsKey(ratio) ? ZoomDictionary.ZoomValue[ratio] : 0;
                    if (windownTarget.ViewModel != null && windownTarget.ViewModel.ChromeBrowser != null)
                    {
                        // Zoom is applied through the browser host. Without a view model or
                        // browser, nothing is applied and nothing is recorded.
                        windownTarget.ViewModel.ChromeBrowser.GetBrowser().GetHost().SetZoomLevel(re);
                        // The string is only stored after the zoom has been applied, so the shared
                        // value tracks what the browser actually shows.
                        WebHMIDefault.ZoomLevel = ratio;
                    }
                }
            }
        }


        //#开发相关方法
        private void InitViewModel(WEBHMIDesignControl webHMIDesignControl)
        {
            // The view model receives this control, so the two refer to each other.
            _viewModel = new WEBHMIDesignControlViewModel(webHMIDesignControl);
            // The browser is a WinForms control, so it goes into the WinForms panel's Controls
            // collection and not into a WPF panel.
            browserPanel.Controls.Add(_viewModel.ChromeBrowser);
        }
        /// <summary>
        /// Records the project and node paths and has the view model create a new document file for
        /// them.
        /// </summary>
        public void CreateWindow(string projectPath, string nodePath, string name)
        {
            _projectPath = projectPath;
            _nodePath = nodePath;
            // For example, "proj" and "Main" give "proj\Main.json". If nodePath is rooted,
            // Path.Combine drops projectPath and uses nodePath alone.
            string fileName = System.IO.Path.Combine(projectPath, nodePath + ".json");

            _viewModel.CreateFile(fileName);
        }
        /// <summary>
        /// Binds the standard editing commands and this class's static routed commands to handlers
        /// that forward to the page proxy. Without these bindings, the menu and key gestures that
        /// route to this control do nothing.
        /// </summary>
        public void InitCommandBindings()
        {
            //设置CommandBinding
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, cmd_Save_Executed, cmd_Save_Enabled));
            // Select-all and the four view toggles use canDoCommand, so they stay disabled until
            // the first frame load hides the load bar.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, cmd_SelectAll_Executed, canDoCommand));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, cmd_Cut_Executed, cmd_Cut_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, cmd_Copy_Executed, cmd_Copy_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, cmd_Paste_Executed, cmd_Paste_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, cmd_Delete_Executed, cmd_Delete_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, cmd_Redo_Executed, cmd_Redo_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, cmd_Undo_Executed, cmd_Undo_Enabled));
            CommandBindings.Add(new CommandBinding(AlignLeft, cmd_AlignLeft_Executed, cmd_AlignLeft_Enabled));
            CommandBindings.Add(new CommandBinding(AlignHorizontalCenters, cmd_AlignHorizontalCenters_Executed, cmd_AlignHorizontalCenters_Enabled));
            CommandBindings.Add(new CommandBinding(AlignRight, cmd_AlignRight_Executed, cmd_AlignRight_Enabled));
            CommandBindings.Add(new CommandBinding(AlignTop, cmd_AlignTop_Executed, cmd_AlignTop_Enabled));
            CommandBindings.Add(new CommandBinding(AlignVerticalCenters, cmd_AlignVerticalCenters_Executed, cmd_AlignVerticalCenters_Enabled));
            CommandBindings.Add(new CommandBinding(AlignBottom, cmd_AlignBottom_Executed, cmd_AlignBottom_Enabled));
            CommandBindings.Add(new CommandBinding(DistributeVertical, cmd_DistributeVertical_Executed, cmd_DistributeVertical_Enabled));
            CommandBindings.Add(new CommandBinding(DistributeHorizontal, cmd_DistributeHorizontal_Executed, cmd_DistributeHorizontal_Enabled));
            CommandBindings.Add(new CommandBinding(SameCenterPoint, cmd_SameCenterPoint_Executed, cmd_SameCenterPoint_Enabled));
            CommandBindings.Add(new CommandBinding(SameWidth, cmd_SameWidth_Executed, cmd_SameWidth_Enabled));
            CommandBindings.Add(new CommandBinding(SameHeight, cmd_SameHeight_Executed, cmd_SameHeight_Enabled));
            CommandBindings.Add(new CommandBinding(SameSize, cmd_SameSize_Executed, cmd_SameSize_Enabled));
            CommandBindings.Add(new CommandBinding(Group, cmd_Group_Executed, cmd_Group_Enabled));
            CommandBindings.Add(new CommandBinding(UnGroup, cmd_UnGroup_Executed, cmd_UnGroup_Enabled));
            CommandBindings.Add(new CommandBinding(BringToFront, cmd_BringToFront_Executed, cmd_BringToFront_Enabled));
            CommandBindings.Add(new CommandBinding(BringForward, cmd_BringForward_Executed, cmd_BringForward_Enabled));
            CommandBindings.Add(new CommandBinding(SendBackward, cmd_SendBackward_Executed, cmd_SendBackward_Enabled));
            CommandBindings.Add(new CommandBinding(SendToBack, cmd_SendToBack_Executed, cmd_SendToBack_Enabled));
            CommandBindings.Add(new CommandBinding(ClockWiseRotate, cmd_ClockWiseRotate_Executed, cmd_ClockWiseRotate_Enabled));
            CommandBindings.Add(new CommandBinding(AnticlockWiseRotate, cmd_AnticlockWiseRotate_Executed, cmd_AnticlockWiseRotate_Enabled));
            CommandBindings.Add(new CommandBinding(VerticalReversal, cmd_VerticalReversal_Executed, cmd_VerticalReversal_Enabled));
            CommandBindings.Add(new CommandBinding(HorizontalReversal, cmd_HorizontalReversal_Executed, cmd_HorizontalReversal_Enabled));
            // The toggle commands flip a local flag and send its new value. They have no separate
            // enabled check of their own beyond the load state.
            CommandBindings.Add(new CommandBinding(ShowGrid, cmd_ShowGrid_Executed, canDoCommand));
            CommandBindings.Add(new CommandBinding(EnableSnap, cmd_EnableSnap_Executed, canDoCommand));
            CommandBindings.Add(new CommandBinding(ShowRuler, cmd_ShowRuler_Executed, canDoCommand));
            CommandBindings.Add(new CommandBinding(EnablePan, cmd_EnablePan_Executed, canDoCommand));
        }
        /// <summary>
        /// Only stores the paths. The file is opened later by the FrameLoadEnd handler, so this
        /// must be called before the page finishes loading. It always returns true.
        /// </summary>
        public bool LoadWindow(string projectPath, string filePath)
        {
            _projectPath = projectPath;
            _filePath = filePath;
            return true;
        }
        /// <summary>
        /// Reads the file through the view model and hands its text to the page. It returns true
        /// only when non-empty data was sent.
        /// </summary>
        public bool OpenFile(string filePath)
        {
            try
            {
                // Before the view model has built its proxy there is no page to talk to, so the
                // method returns false without reading the file.
                if (_viewModel == null || _viewModel.CommandProxy == null)
                    return false;

                // An empty or null result counts as failure, so an existing but empty file is not
                // opened.
                string fileData = _viewModel.ReadFile(filePath);

                if (!string.IsNullOrEmpty(fileData))
                {
                    //初始设置workdir.
                    this.Dispatcher.Invoke(() =>
                    {
                        // Both calls run in one Invoke on the UI thread, so the working directory
                        // is always set before the document data is opened.
                        _viewModel.CommandProxy.SetWorkDir(_projectPath);
                        _viewModel.CommandProxy.Open(fileData);
                    });
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                // Any exception while reading or sending is swallowed and reported only as false.
                return false;
            }


        }
        //#开发相关方法

        //#命令实现

        public static RoutedCommand Redo = new RoutedCommand();
        public static RoutedCommand Undo = new RoutedCommand();
        /// <summary>
        /// These commands are static and shared by every instance. Each control's CommandBindings
        /// decides which instance handles them, depending on where the command is routed.
        /// </summary>
        public static RoutedCommand AlignLeft = new RoutedCommand();
        public static RoutedCommand AlignHorizontalCenters = new RoutedCommand();
        public static RoutedCommand AlignRight = new RoutedCommand();
        public static RoutedCommand AlignTop = new RoutedCommand();
        public static RoutedCommand AlignVerticalCenters = new RoutedCommand();
        public static RoutedCommand AlignBottom = new RoutedCommand();
        public static RoutedCommand DistributeVertical = new RoutedCommand();
        public static RoutedCommand DistributeHorizontal = new RoutedCommand();

        public static RoutedCommand SameCenterPoint = new RoutedCommand();
        public static RoutedCommand SameWidth = new RoutedCommand();
        public static RoutedCommand SameHeight = new RoutedCommand();
        public static RoutedCommand SameSize = new RoutedCommand();
        public static RoutedCommand Group = new RoutedCommand();
        public static RoutedCommand UnGroup = new RoutedCommand();
        public static RoutedCommand BringToFront = new RoutedCommand();
        public static RoutedCommand BringForward = new RoutedCommand();
        public static RoutedCommand SendBackward = new RoutedCommand();


        public static RoutedCommand SendToBack = new RoutedCommand();
        public static RoutedCommand ClockWiseRotate = new RoutedCommand();
        public static RoutedCommand AnticlockWiseRotate = new RoutedCommand();
        public static RoutedCommand VerticalReversal = new RoutedCommand();
        public static RoutedCommand HorizontalReversal = new RoutedCommand();
        public static RoutedCommand ShowDevTools = new RoutedCommand();
        public static RoutedCommand ShowGrid = new RoutedCommand();
        public static RoutedCommand EnableSnap = new RoutedCommand();
        public static RoutedCommand ShowRuler = new RoutedCommand();
        public static RoutedCommand EnablePan = new RoutedCommand();

        /// <summary>
        /// Asks the page to save. The enabled state comes from the view model's IsChanged flag, not
        /// from the proxy.
        /// </summary>
        void cmd_Save_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Save();
        }

        /// <summary>
        /// Save is only enabled when the view model reports unsaved changes.
        /// </summary>
        void cmd_Save_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.IsChanged;
        }

        void cmd_SelectAll_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SelectAll();
        }

        void cmd_Cut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Cut();
        }

        void cmd_Cut_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanCut;
        }

        void cmd_Copy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Copy();
        }

        void cmd_Copy_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanCopy;
        }

        /// <summary>
        /// Paste goes through the view model, not straight to the proxy, unlike the other editing
        /// commands.
        /// </summary>
        void cmd_Paste_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CallPasteFunc();
        }

        /// <summary>
        /// Whether paste is allowed comes from the proxy's CanPaste flag.
        /// </summary>
        void cmd_Paste_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanPaste;
        }

        void cmd_Delete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Delete();
        }

        void cmd_Delete_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanDelete;
        }

        void cmd_Redo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Redo();
        }

        void cmd_Redo_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanRedo;
        }

        void cmd_Undo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Undo();
        }

        void cmd_Undo_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanUndo;
        }

        void cmd_AlignLeft_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AlignLeft();
        }

        /// <summary>
        /// All six alignment commands share the proxy's CanAlign flag.
        /// </summary>
        void cmd_AlignLeft_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanAlign;
        }

        void cmd_AlignHorizontalCenters_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AlignHorizontalCenters();
        }

        void cmd_AlignHorizontalCenters_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanAlign;
        }

        void cmd_AlignRight_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AlignRight();
        }

        void cmd_AlignRight_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanAlign;
        }

        void cmd_AlignTop_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AlignTop();
        }

        void cmd_AlignTop_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanAlign;
        }

        void cmd_AlignVerticalCenters_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AlignVerticalCenters();
        }

        void cmd_AlignVerticalCenters_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanAlign;
        }
        void cmd_AlignBottom_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AlignBottom();
        }

        void cmd_AlignBottom_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanAlign;
        }

        void cmd_DistributeVertical_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.DistributeVertical();
        }

        /// <summary>
        /// Both distribute commands share the proxy's CanDistribute flag.
        /// </summary>
        void cmd_DistributeVertical_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanDistribute;
        }

        void cmd_DistributeHorizontal_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.DistributeHorizontal();
        }

        void cmd_DistributeHorizontal_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanDistribute;
        }

        void cmd_SameCenterPoint_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SameCenterPoint();
        }

        /// <summary>
        /// Same centre point, width, height and size are all gated by the proxy's CanSize flag.
        /// </summary>
        void cmd_SameCenterPoint_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanSize;
        }

        void cmd_SameWidth_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SameWidth();
        }

        void cmd_SameWidth_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanSize;
        }
        void cmd_SameHeight_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SameHeight();
        }

        void cmd_SameHeight_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanSize;
        }

        void cmd_SameSize_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SameSize();
        }

        void cmd_SameSize_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanSize;
        }
        void cmd_Group_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.Group();
        }

        void cmd_Group_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanGroup;
        }

        void cmd_UnGroup_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.UnGroup();
        }

        void cmd_UnGroup_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanUnGroup;
        }

        void cmd_BringToFront_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.BringToFront();
        }

        /// <summary>
        /// The four layer-order commands share the proxy's CanLayer flag.
        /// </summary>
        void cmd_BringToFront_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanLayer;
        }

        void cmd_BringForward_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.BringForward();
        }
        void cmd_BringForward_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanLayer;
        }

        void cmd_SendBackward_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SendBackward();
        }

        void cmd_SendBackward_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanLayer;
        }

        void cmd_SendToBack_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.SendToBack();
        }
        void cmd_SendToBack_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanLayer;
        }

        void cmd_ClockWiseRotate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.ClockWiseRotate();
        }

        /// <summary>
        /// Both rotations and both reversals are gated by the proxy's CanRotate flag.
        /// </summary>
        void cmd_ClockWiseRotate_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanRotate;
        }

        void cmd_AnticlockWiseRotate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.AnticlockWiseRotate();
        }

        void cmd_AnticlockWiseRotate_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanRotate;
        }
        void cmd_VerticalReversal_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.VerticalReversal();
        }

        void cmd_VerticalReversal_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanRotate;
        }

        void cmd_HorizontalReversal_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.CommandProxy.HorizontalReversal();
        }

        void cmd_HorizontalReversal_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.CommandProxy.CanRotate;
        }


        /// <summary>
        /// Flips the local flag first and then sends the new value, so the field and the page stay
        /// in step as long as only this command changes the grid.
        /// </summary>
        void cmd_ShowGrid_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _isShowGird = !_isShowGird;
            _viewModel.CommandProxy.ShowGrid(_isShowGird);
        }
        void cmd_EnableSnap_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _isEnableSnap = !_isEnableSnap;
            _viewModel.CommandProxy.EnableSnap(_isEnableSnap);
        }
        void cmd_ShowRuler_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _isShowRuler = !_isShowRuler;
            _viewModel.CommandProxy.ShowRuler(_isShowRuler);
        }
        void cmd_EnablePan_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _isEnablePan = !_isEnablePan;
            _viewModel.CommandProxy.EnablePan(_isEnablePan);
        }

        bool isShowShowDevTools = false;

        /// <summary>
        /// Enables the command only once the load bar is hidden, which the first FrameLoadEnd does.
        /// Before that, the page cannot receive proxy calls.
        /// </summary>
        private void canDoCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel.LoadBarVisibility == Visibility.Hidden;
        }
        //#命令实现

    }
}
