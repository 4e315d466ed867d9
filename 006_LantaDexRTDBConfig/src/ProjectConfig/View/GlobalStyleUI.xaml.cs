/*
 * Code-behind for a user control that only loads its XAML layout in the constructor and adds no
 * behaviour of its own.
 */
namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    #region

    using System.Windows.Controls;
    using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
    using LantaDex.RTDB.Config.Resources;
    using LantaDex.RTDB.DatabaseAccess.Model;
    using SCADA.RTDB.Framework;

    #endregion

    /// <summary>
    /// 工程参数配置界面的显示页面
    /// </summary>
    public partial class GlobalStyleUI : UserControl
    {
        public GlobalStyleUI()
        {
            this.InitializeComponent();
        }
    }
}
