/*
 * A PDF page settings dialog. It lists paper sizes A6 to A1 in a combo box, preselects the entry
 * matching the grid model's PdfSize, and shows the model's border flag and margin. On confirm, the
 * choices are copied into the public fields CurrentSizeF, IsShowBorder and Margin for the caller
 * to read after ShowDialog returns true.
 */
using LantaDex.ReportComponent.PdfCvs;
using LantaDex.ReportComponent.GridControl;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>
    /// PDF纸张设置
    /// </summary>
    class PdfSizeSN
    {
        /// <summary>
        /// 纸张大小
        /// </summary>
        public System.Drawing.SizeF Size { get; set; }

        /// <summary>
        /// 纸张名称
        /// </summary>
        public string Name { get; set; }
    }
    /// <summary>
    /// PdfSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PdfSettingWindow : Window
    {
        /// <summary>
        /// 当前PDF纸张大小
        /// </summary>
        public System.Drawing.SizeF CurrentSizeF ;

        /// <summary>
        /// PDF页边距
        /// </summary>
        public int? Margin = 0;

        /// <summary>
        /// 是否显示边框
        /// </summary>
        public bool IsShowBorder = true;

        /// <summary>
        /// PDF纸张设计构造函数
        /// </summary>
        /// <param name="model">报表的GridModel</param>
        public PdfSettingWindow(LantaDex.ReportComponent.GridControl.GridModel model)
        {
            InitializeComponent();

            //加载列表项目
            List<PdfSizeSN> sizes = new List<PdfSizeSN>();
            // The list order, smallest paper first, is the order shown in the combo box.
            sizes.Add(new PdfSizeSN { Size = PdfPageSize.A6, Name = "A6" });
            sizes.Add(new PdfSizeSN { Size = PdfPageSize.A5, Name = "A5" });
            sizes.Add(new PdfSizeSN { Size = PdfPageSize.A4, Name = "A4" });
            sizes.Add(new PdfSizeSN { Size = PdfPageSize.A3, Name = "A3" });
            sizes.Add(new PdfSizeSN { Size = PdfPageSize.A2, Name = "A2" });
            sizes.Add(new PdfSizeSN { Size = PdfPageSize.A1, Name = "A1" });

            //列表列表
            this.cmbPageSize.ItemsSource = sizes;
            this.cmbPageSize.DisplayMemberPath = "Name";

            //设置默认选择
            var index = sizes.Find(w => w.Size == model.PdfSize);
            if (index != null)
            {
                this.cmbPageSize.SelectedItem = index;
            }
            //加载其他参数
            this.CurrentSizeF = model.PdfSize;
            // Only the controls receive the model's border and margin values. After a cancel,
            // IsShowBorder and Margin still hold their initial true and 0.
            this.cbShowBorder.IsChecked = model.IshowPdfBorder;
            this.pageMargin.Value = (int)model.PdfMargin;
        }
        /// <summary>
        /// 确认操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            //获取设置参数
            this.CurrentSizeF = (this.cmbPageSize.SelectedItem as PdfSizeSN)?.Size ?? this.CurrentSizeF;
            this.IsShowBorder = this.cbShowBorder.IsChecked == true;
            this.Margin = this.pageMargin.Value;
            // Setting DialogResult closes the modal dialog. OnCancel only closes it, so ShowDialog
            // does not return true.
            this.DialogResult = true;
        }

        void OnCancel(object sender, RoutedEventArgs e) => this.Close();
    }
}
