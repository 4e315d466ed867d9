using Delta.Windows.Tools.Controls;
using LantaDex.RTDB.Config.Common;
using LantaDex.HMI.Designer.Common;
using DVStudio.Resources;
using DVStudio.ViewModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace DVStudio.View
{
    /// <summary>
    /// RibbonMenu.xaml 的交互逻辑
    /// </summary>
    public partial class RibbonMenu : UserControl
    {
        #region 属性
        /// <summary>
        /// 窗口选择委托
        /// </summary>
        /// <param name="name">窗口名字</param>
        public delegate void WindowSelectDelegate(string name);
        /// <summary>
        /// 窗口选择改
        /// </summary>
        public event WindowSelectDelegate WindowSelectChanged;
        /// <summary>
        /// 窗口函数改
        /// </summary>
        /// <param name="name">窗口名字</param>
        // ReSharper disable once VirtualMemberNeverOverriden.Global
        protected virtual void OnWindowSelectChanged(string name)
        {
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation; with no subscribers nothing is raised.
            WindowSelectDelegate tempEvent = WindowSelectChanged;
            tempEvent?.Invoke(name);
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// The same view model becomes the DataContext for the XAML bindings and is forced to
        /// IsEnable false below; InitializeMenuItems is not called from here.
        /// </summary>
        public RibbonMenu(RibbonMenuViewModel viewModel)
        {
            InitializeComponent();

            DataContext = viewModel;

            //DVStudio版本赋值
            AssemblyInfoHelper assemblyInfoHelper = new AssemblyInfoHelper();
            // The version text comes from the assembly's product version info.
            ProductVersion.Text = assemblyInfoHelper.ProductVersionInfo.Version;

            //版权赋值
            Copyright.Text = GetCopyRight();
            RibbonWebsite.Text = GetWebSite();
            // The shown address and the link target are computed separately but from the same
            // DefaultLanguage setting, so both pick the same page.
            HelperAddressLink.NavigateUri = GetWebSiteLink();

            //初始设置为无效
            viewModel.IsEnable = false;
            // Fills the zoom list and leaves it disabled and not editable, so a user cannot type a
            // ratio outside the fixed list.
            InitializeRibbonZoomRatioComboBox();
        }
        /// <summary>
        /// Items are downloaded only when url is non-empty; with an empty url, or an empty or
        /// non-array response, nothing is added and only the Help tab sizing below runs.
        /// </summary>
        internal void InitializeMenuItems(RibbonMenuViewModel viewModel)
        {
            string url = string.Empty;

            #region 添加菜单
            if (!string.IsNullOrEmpty(url))
            {
                // HttpGet returns an empty string on any failure, including its 5 second timeout,
                // so a network error just leaves the menu unchanged.
                string result = HttpGet(url);
                if (!string.IsNullOrEmpty(result))
                {
                    object obj = JsonConvert.DeserializeObject(result);
                    // Only a top-level JSON array is used; each element's appName, appUrl and
                    // remarks become one item's header, link and tooltip note, and a missing key
                    // converts to null.
                    if (obj is JArray)
                    {
                        // ReSharper disable once PossibleNullReferenceException
                        foreach (var data in obj as JArray)
                        {
                            string header = (string)data.SelectToken("appName");
                            string navigateUrl = (string)data.SelectToken("appUrl");
                            string remarks = (string)data.SelectToken("remarks");
                            AddMenuItem(header, navigateUrl, remarks);
                        }
                    }
                }
            }

            // Counts everything in NetHelp, including items already there; with 0 items the
            // homepage entry collapses and the tab stays 30 wide, while any item shows it and
            // widens the tab to 60.
            viewModel.HomepageVisibility = NetHelp.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            viewModel.HelpTabWidth = NetHelp.Items.Count > 0 ? 60 : 30;
            #endregion
        }

        /// <summary>
        /// 初始CB
        /// </summary>
        private void InitializeRibbonZoomRatioComboBox()
        {
            ReFreshZoomBox();
            ZoomRatioComboBox.IsEnabled = false;
            ZoomRatioComboBox.IsEditable = false;
        }
        /// <summary>
        /// Clears first so repeated calls do not duplicate entries; each item's content is only
        /// text, e.g. 125 gives "125%".
        /// </summary>
        private void ReFreshZoomBox()
        {
            ZoomRatioComboBox.Items.Clear();
            double[] arrZoomRatio = { 50, 75, 100, 125, 150, 175, 200, 400, 800 };
            for (int i = 0; i < arrZoomRatio.Length; i++)
            {
                RibbonComboBoxItem item = new RibbonComboBoxItem { Content = (arrZoomRatio[i]) + "%" };
                ZoomRatioComboBox.Items.Add(item);
            }
        }
        #endregion

        private void ChangeColor(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The new value goes through its string form, e.g. a color name or #RRGGBB; the as
            // cast leaves BackStageColor null if the result is not a solid brush.
            ribbon1.BackStageColor = (new BrushConverter().ConvertFromString(e.NewValue.ToString()) as SolidColorBrush);
        }

        private void HideBackStage_Click(object sender, RoutedEventArgs e)
        {
            ribbon1.HideBackStage();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            //点击菜单后会有向功能区转移的动作，这个动作会导致菜单的鼠标放开事件没有发送到菜单按钮上，进而导致ICommand执行接口命令很突兀
            //所以这里就变成了在操作菜单之后，直接执行对应的事件
            if (!(sender is RibbonButton ribbonButton))
                return;
            // The Tag carries the window name; FullScreen is handled here and never reaches
            // WindowSelectChanged, while a non-string Tag is raised as null.
            string name = ribbonButton.Tag as string;
            if (name == "FullScreen")
            {
                (Application.Current.MainWindow as MainWindow).OnEnterFullScreenMode();
                return;
            }
            // ReSharper disable once ExplicitCallerInfoArgument
            OnWindowSelectChanged(name);
        }

        private void ribbon1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Pan: a drag on the window designer moves the view.
        /// </summary>
        private void PanBtn_Click(object sender, RoutedEventArgs e)
        {
            // Pan stays on until pressed again or a tool is picked from the toolbox.
            DesignDefaultMode.CanPan = !DesignDefaultMode.CanPan;
            // Keeps the button's selected look in step with the shared flag it just toggled.
            PanBtn.IsSelected = DesignDefaultMode.CanPan;
        }

        /// <summary>
        /// Ruler: shows the rulers of the window designer.
        /// </summary>
        private void RulerChk_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; comparing to true maps both unchecked and indeterminate to
            // false.
            DesignDefaultMode.CanShowRuler = RulerChk.IsChecked == true;
        }

        /// <summary>
        /// Snap: placed and moved elements snap to the grid.
        /// </summary>
        private void SnapChk_Click(object sender, RoutedEventArgs e)
        {
            // Same nullable mapping as the ruler; the value is stored in DesignDefaultMode, not in
            // this control.
            DesignDefaultMode.IsSnapToGrid = SnapChk.IsChecked == true;
        }

        private string GetWebSite()
        {
            string str;
            // DefaultLanguage from the app configuration picks the page: en, zh-CN and zh-CHT
            // (which maps to a zh-TW path) each have one, and anything else, including a missing
            // key, falls back to the English page.
            switch (ConfigurationManager.AppSettings["DefaultLanguage"])
            {
                case "en":
                    str = "https://www.vendor-site.example/DIAView/en-US";
                    break;
                case "zh-CN":
                    str = "https://www.vendor-site.example/DIAView/zh-CN";
                    break;
                case "zh-CHT":
                    str = "https://www.vendor-site.example/DIAView/zh-TW";
                    break;
                default:
                    str = "https://www.vendor-site.example/DIAView/en-US";
                    break;
            }
            return str;
        }
        private Uri GetWebSiteLink()
        {
            Uri uri;
            // Must stay in step with GetWebSite, since one gives the shown address and the other
            // the link target.
            switch (ConfigurationManager.AppSettings["DefaultLanguage"])
            {
                case "en":
                    uri = new Uri("https://www.vendor-site.example/DIAView/en-US");
                    break;
                case "zh-CN":
                    uri = new Uri("https://www.vendor-site.example/DIAView/zh-CN");
                    break;
                case "zh-CHT":
                    uri = new Uri("https://www.vendor-site.example/DIAView/zh-TW");
                    break;
                default:
                    uri = new Uri("https://www.vendor-site.example/DIAView/en-US");
                    break;
            }
            return uri;
        }
        private string GetCopyRight()
        {
            string suffix = Resource.RibbonCopyrightText;
            // A fixed year range is followed by the localized suffix from the resources.
            return "©" + "2013-" + "2024" + suffix;
        }

        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            // Starts a process with the hyperlink's absolute address as its file name.
            string navigateUrl = (sender as Hyperlink).NavigateUri.AbsoluteUri;
            ProcessStartInfo info = new ProcessStartInfo(navigateUrl);
            Process.Start(info);
        }

        //Http GET请求
        private string HttpGet(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Accept = "text/html, application/xhtml+xml, */*";
            request.ContentType = "application/json";
            // Timeout is in milliseconds, so a slow server is abandoned after 5 seconds.
            request.Timeout = 5000;
            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
                // The body is read as UTF-8 regardless of what the response declares.
                using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
                {
                    return streamReader.ReadToEnd();
                }
            }
            catch
            {
                // Any failure, whether network, error status or reading, yields an empty string,
                // which InitializeMenuItems treats as no data.
                return string.Empty;
            }
        }
        //增加菜单
        private void AddMenuItem(string header, string url, string remarks)
        {
            // Each item's url lives in its command closure; the Uri is built only on click, so a
            // malformed address fails then and not while the menu is built.
            NetHelp.Items.Add(new RibbonMenuItem
            {
                Header = header,
                Command = new ButtonDelegateCommand(o =>
                {
                    Uri navigateUrl = new Uri(url);
                    ProcessStartInfo info = new ProcessStartInfo(navigateUrl.AbsoluteUri);
                    Process.Start(info);
                }),
                ToolTip = new StackPanel
                {
                    Width = 120,
                    Children = { new TextBlock
                    {
                        // The tooltip is a 120-wide panel with the bold header above the wrapped
                        // remarks text.
                        TextWrapping = TextWrapping.Wrap,
                        FontWeight=System.Windows.FontWeights.Bold,
                        Text=header,
                    },new TextBlock
                    {
                        Margin=new Thickness(5,0,5,0),
                        TextWrapping = TextWrapping.Wrap,
                        Text=remarks,
                    }}
                }
            });
        }
    }
}
