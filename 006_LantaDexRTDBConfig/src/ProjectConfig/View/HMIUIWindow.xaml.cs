/*
 * Hosts the start-page picker in a modal dialog and hands back the chosen start pages. The
 * constructor loads the control in desktop mode; the static GetStartUIDict methods show the dialog
 * and return StartUIDict, which the OK handler fills by running SetStartUI and copying the
 * control's dictionary.
 */
namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    #region

    using System.Collections.Generic;
    using System.Windows;

    #endregion

    /// <summary>
    /// HMIUIWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HMIUIWindow : Window
    {
        #region Methods Initial

        /// <summary>
        /// HMIUIWindow构造函数
        /// </summary>
        public HMIUIWindow()
        {
            this.InitializeComponent();
            // Loads in desktop mode with the applet's saved start pages.
            this.HmiuiUserControl.Initial();
        }

        #endregion

        #region Properties

        public HMIUI HMIUI
        {
            get { return this.HmiuiUserControl; }
        }

        /// <summary>
        /// 设置HmiuiUserControl选中窗口组态的标题
        /// </summary>
        /// <param name="title">选中窗口组态标题</param>
        public void SetHmiuiUserControlSelectedWindowTitle(string title)
        {
            // The title is a resource key, looked up by HMIUI.SetHeaderLabel.
            this.HmiuiUserControl.SetHeaderLabel(title);
        }

        /// <summary>
        /// 启动UI列表
        /// </summary>
        public Dictionary<string, string> StartUIDict { get; set; }

        #endregion

        #region Methods Opeartion

        /// <summary>
        /// OK按钮功能方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // SetStartUI must run first so the copied dictionary reflects the list's final order;
            // setting DialogResult closes the dialog.
            this.HmiuiUserControl.SetStartUI();
            this.StartUIDict = this.HmiuiUserControl.StartUIDict;
            this.DialogResult = true;
        }

        /// <summary>
        /// 开辟HMIUIWindow窗口显示UI供外部调用
        /// </summary>
        /// <returns>启动REF字典</returns>
        public static Dictionary<string, string> GetStartUIDict()
        {
            var hmiuiw = new HMIUIWindow();
            hmiuiw.ShowDialog();
            // Null when the dialog closes without OK, since only the OK handler sets StartUIDict.
            return hmiuiw.StartUIDict;
        }

        /// <summary>
        /// 开辟HMIUIWindow窗口显示UI供外部调用(重载方法)
        /// </summary>
        /// <param name="selectedWindowTitle">选中窗口的标题文字</param>
        /// <returns>启动REF字典</returns>
        public static Dictionary<string, string> GetStartUIDict(string selectedWindowTitle)
        {
            var hmiuiw = new HMIUIWindow();
            hmiuiw.SetHmiuiUserControlSelectedWindowTitle(selectedWindowTitle);
            // Reloads after the constructor's load with an empty name string, so the start list
            // opens empty instead of showing saved start pages.
            hmiuiw.HMIUI.Initial(string.Empty);
            hmiuiw.ShowDialog();
            return hmiuiw.StartUIDict;
        }
        #endregion
    }
}
