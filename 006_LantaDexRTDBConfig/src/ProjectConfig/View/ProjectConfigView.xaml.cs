/*
 * Hosts the project configuration dialog, with tabs for run UI, HMI UI, network/web settings, web
 * HMI UI and global style, bound to the supplied ProjectConfigViewModel or initialised from the
 * current project's server applets. The constructor picks the tab to open from a ProjectConfigPage
 * value and shows the web HMI tab only when asked to. Confirming first validates the web settings
 * and the global style, bringing the failing tab forward. It then saves the UI tabs, applies the
 * view model's run UI, web, web API and global style changes, saves the project configuration, and
 * has the remoting and RTSP video applets save before closing with a true result. Closing the
 * window disposes the child UIs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.WebHMI;
using SCADA.RTDB.Model.RtspVideo;
using SCADA.RTDB.Model.Remoting;

namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    /// <summary>
    /// Interaction logic for ProjectConfigView.xaml
    /// </summary>
    public partial class ProjectConfigView : Window, IDisposable
    {
        /// <summary>
        /// A single static routed command shared by every instance; ExcuteConfirmCommand has the
        /// matching Executed handler signature.
        /// </summary>
        public static RoutedUICommand ConfirmCommand = new RoutedUICommand();
        private readonly ProjectConfigViewModel _projectConfigViewModel;
        private bool _hasWebPage = false;
        /// <summary>
        /// hasWebPage decides whether the web HMI tab is shown and initialised; projectConfigPage
        /// picks the tab selected on open, and any value not listed in the switch falls back to the
        /// HMI UI tab.
        /// </summary>
        public ProjectConfigView(ProjectConfigViewModel projectConfigViewModel, ProjectConfigPage projectConfigPage, bool hasWebPage = false)
        {
            InitializeComponent();    
            _projectConfigViewModel = projectConfigViewModel;
            // Without a project the user is told so and construction stops right after
            // InitializeComponent, so no tab gets a data context, the web HMI setup is skipped and
            // no tab is explicitly selected.
            if (projectConfigViewModel.Project == null)
            {
                MessageBox.Show(Application.Current.MainWindow, LantaDex.RTDB.Config.Resources.Resource.ProjectIsNull);
                return;
            }
            _hasWebPage = hasWebPage;
            // Must run after _hasWebPage is assigned, because InitWebHmiUi reads it to decide
            // visibility.
            InitWebHmiUi();
            HmiUi.Initial(false);
            RunUITabItem.DataContext = projectConfigViewModel;
            if (projectConfigViewModel.WebConfigParameter != null)
            {
                // Copies the web server start flag from the web HMI applet's stored configuration
                // into the parameter object before it becomes the web tab's data context, so the
                // tab opens showing the saved value.
                projectConfigViewModel.WebConfigParameter.IsStartWebServer = GetWebHmiApplet().WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.IsStartWebServer;
            }
            WebConfig.DataContext = projectConfigViewModel.WebConfigParameter;
            GlobalStyleTabItem.DataContext = projectConfigViewModel;
            
            switch (projectConfigPage)
            {
                case ProjectConfigPage.RunUi:
                    RunUITabItem.IsSelected = true;
                    break;
                case ProjectConfigPage.HmiUi:
                    HmiUITabItem.IsSelected = true;
                    break;
                case ProjectConfigPage.NetworkUi:
                    WebTabItem.IsSelected = true;
                    break;
                case ProjectConfigPage.WebHmiUi:
                    WebHmiUITabItem.IsSelected = true;
                    break;
                case ProjectConfigPage.GlobalStyleUI:
                    GlobalStyleTabItem.IsSelected = true;
                    break;
                default:
                    HmiUITabItem.IsSelected = true;
                    break;
            }
        }

        /// <summary>
        /// Looks the web HMI applet up by type in the current project's context; returns null when
        /// no project is open, and the explicit cast throws if the registered applet has another
        /// type.
        /// </summary>
        internal WebHMIApplet GetWebHmiApplet()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return null;
            }
            var appletBase = (WebHMIApplet)project.ProjectContext.GetServerApplet(typeof(WebHMIApplet));
            return appletBase;
        }

        /// <summary>
        /// 初始化webhmi界面
        /// </summary>
        private void InitWebHmiUi()
        {
            // The tab's visibility set here is what ExcuteConfirmCommand later checks to decide
            // whether to save the web HMI UI.
            if (_hasWebPage)
            {
                WebHmiUITabItem.Visibility = Visibility.Visible;
                WebHmiUi.Initial(true);
            }
            else
            {
                WebHmiUITabItem.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Validation runs in a fixed order (web parameter check, web validation, global style
        /// errors), and the first failure stops the whole confirm before anything is saved.
        /// </summary>
        private void ExcuteConfirmCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Moving focus to the button takes it away from any text box still being edited, so
            // under WPF's usual LostFocus update trigger its value reaches the bound view model
            // before validation reads it.
            ConfirmButton.Focus();
            string tipContent;
            // A CheckValid failure brings the network tab forward and shows the returned message,
            // if there is one, under the Tips resource caption.
            if (!_projectConfigViewModel.WebConfigParameter.CheckValid(out tipContent))
            {
                WebTabItem.IsSelected = true;
                if (tipContent != null)
                {
                    MessageBox.Show(tipContent, LantaDex.RTDB.Config.Resources.Resource.Tips);
                }
                return;
            }
            // A false result from Validate(true) aborts here without a message box or tab change.
            if(_projectConfigViewModel.WebConfigParameter.Validate(true) == false)
            {
                return;
            }
            // Global style errors only switch to that tab; no message is shown here.
            if (_projectConfigViewModel.GlobalStyleUIViewModel.HasErrors)
            {
                GlobalStyleTabItem.IsSelected = true;
                return;
            }
            // The finally block restores the arrow cursor even if a save step throws; the
            // exception still propagates and DialogResult stays unset, so the dialog remains open.
            try
            {
                Cursor = Cursors.Wait;
                // Visibility mirrors _hasWebPage, so the web HMI UI is saved only when
                // InitWebHmiUi initialised it.
                if (WebHmiUITabItem.Visibility == Visibility.Visible)
                {
                    WebHmiUi.StartUiSave();
                }
                HmiUi.StartUiSave();
                _projectConfigViewModel.ExcuteConfirmTabItemRunUiPage();
                _projectConfigViewModel.ExecuteConfirmWebConfig();
                _projectConfigViewModel.ExcuteConfirmWebAPIConfig();
                _projectConfigViewModel.ExcuteConfigGlobalStyleConfig();
                ProjectManager.CreateInstance().CurrentProject.SaveProjectConfiguration();
                // The remoting applet is fetched by its "RemotingServer" key in ServerApplets,
                // while the RTSP video applet below is fetched by type from the project context;
                // each gets OnSave only after the project configuration has been saved.
                RemotingServerApplet appletBase = ProjectManager.CreateInstance().CurrentProject.ServerApplets["RemotingServer"] as RemotingServerApplet;
                appletBase.OnSave();
                RtspVideoApplet rtspservice = ProjectManager.CreateInstance().CurrentProject.ProjectContext.GetServerApplet(typeof(SCADA.RTDB.Model.RtspVideo.RtspVideoApplet)) as SCADA.RTDB.Model.RtspVideo.RtspVideoApplet;
                rtspservice.OnSave();
                // Setting DialogResult closes a window shown with ShowDialog and makes that call
                // return true.
                DialogResult = true;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Passes through the HMI UI tab's dictionary; gives null when that control is absent.
        /// </summary>
        public Dictionary<string,string> StartUIDict 
        { 
            get
            {
                if(HmiUi != null)
                    return HmiUi.StartUIDict;
                return null;
            }
        }
        /// <summary>
        /// Runs from the Closed handler; releases the run UI and HMI UI controls and clears the
        /// window's data context.
        /// </summary>
        public void Dispose()
        {
            RunUi.Dispose(); 
            HmiUi.Dispose();
            DataContext = null;

        }

        private void ProjectConfigView_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Resets the global style controls to defaults. Keyboard size, keyboard style, mouse style
        /// and scroll bar width go to their first entry, calendar size to its second, and the
        /// scroll bar brushes and minimum thumb value to the shared default parameters. Focus then
        /// lands in the thumb text box.
        /// </summary>
        private void Initialize_Click(object sender, RoutedEventArgs e)
        {
            GlobalStyleConfig.KeyBoardSzieCmb.SelectedIndex = 0;
            GlobalStyleConfig.KeyBoardStyleCmb.SelectedIndex = 0;
            GlobalStyleConfig.MouseStyleComboBox.SelectedIndex = 0;
            GlobalStyleConfig.ScrollBarBackgroundCtr.Brush = new System.Windows.Media.SolidColorBrush(DIAView.Common.GlobalStyleParameters.GlobalStyleScrollBarParameters.DefaultScrollBarBackground);
            GlobalStyleConfig.ScrollBarThumbBackgroundCtr.Brush = new System.Windows.Media.SolidColorBrush(DIAView.Common.GlobalStyleParameters.GlobalStyleScrollBarParameters.DefaultScrollBarThumbBackground);
            GlobalStyleConfig.ScrollBarWidthCmb.SelectedIndex = 0;
            GlobalStyleConfig.HMICalendarSizeCmb.SelectedIndex = 1;
            GlobalStyleConfig.ScrollBarThumbMinValueTxt.Text = DIAView.Common.GlobalStyleParameters.GlobalStyleScrollBarParameters.DefaultScrollBarThumbMinValue.ToString();
            GlobalStyleConfig.ScrollBarThumbMinValueTxt.Focus();
        }
    }
}
