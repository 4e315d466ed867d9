using System.Windows;
using DVStudio.ViewModel.Wizard;

namespace DVStudio.View.Wizard
{
	/// <summary>
	/// PreviewTemplate.xaml 的交互逻辑
	/// </summary>
	/// Interaction logic for PreviewTemplate.xaml
	public partial class PreviewTemplate
	{
		public PreviewTemplate(TemplateItem selectItem,int index)
		{
			this.InitializeComponent();
			// Insert code required on object creation below this point.
		    Owner = Application.Current.MainWindow;
            var  viewModle = new PreviewTemplateViewModel();
		    viewModle.PicIndex = index;
            viewModle.SelectTemplateItem = selectItem;
            viewModle.PicSoucePath = selectItem.PreViewImgs[index].SourcePath;
		    this.DataContext = viewModle;
		}
	}
}
