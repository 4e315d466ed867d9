/*
 * Builds the window with a SecuritySelectViewModel that receives the window itself, becomes its
 * data context, and is exposed through the public vm field.
 */
namespace DVStudio.WindowSearchAndReplace.WindowControl.View
{
	using DVStudio.WindowSearchAndReplace.WindowControl.ViewModel;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// SecuritySelectWindow.xaml 的交互逻辑
	/// </summary>
	public partial class SecuritySelectWindow : Window
	{
		public SecuritySelectViewModel vm;

		public SecuritySelectWindow()
		{
			this.InitializeComponent();
			vm = new SecuritySelectViewModel(this);
			this.DataContext = vm;
		}
	}
}
