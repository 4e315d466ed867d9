using System.Windows;
using System.Windows.Controls;
using Delta.Windows.Tools.Controls;

namespace DVStudio.View
{
	/// <summary>
	/// WebWindowRibbon.xaml 的交互逻辑
	/// </summary>
    /// Interaction logic for WebWindowRibbon.xaml
    public partial class WebWindowRibbon : UserControl
    {
        public WebWindowRibbon()
        {
            InitializeComponent();
            InitializeWebRibbonZoomRatioComboBox();

        }

        /// <summary>
        /// 初始化缩放比例下拉菜单
        /// </summary>
        /// Initialize the zoom ratio drop-down menu
        private void InitializeWebRibbonZoomRatioComboBox()
        {
            ReFreshZoomBox(WebZoomRatioComboBox);
        }

        /// <summary>
        /// 画面缩放比例
        /// </summary>
        /// The zoom ratio of the image
        public System.Collections.Generic.List<string> ZoomList { get; private set; }

        /// <summary>
        /// 刷新画面缩放比例
        /// </summary>
        /// The zoom ratio of the image
        private void ReFreshZoomBox(RibbonComboBox combo)
        {
            if (ZoomList == null)
            {
                ZoomList = new System.Collections.Generic.List<string>();
            }

            ZoomList.Clear();
            combo.IsEditable = false;
            combo.Items.Clear();
            double[] V = { 100, 200, 300, 400, 500 };
            for (int i = 0; i < V.Length; i++)
            {
                RibbonComboBoxItem Item = new RibbonComboBoxItem() { Content = V[i].ToString() + @"%" };
                combo.Items.Add(Item);
                ZoomList.Add(V[i].ToString() + @"%");
            }
        }
    }
}
