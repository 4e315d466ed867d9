/*
 * A small dialog whose Yes button simply closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace DVStudio.View
{
	/// <summary>
	/// StructDelTipWindow.xaml 的交互逻辑
	/// </summary>
	public partial class StructDelTipWindow : Window
	{
		public StructDelTipWindow()
		{
			InitializeComponent();
		}

		private void YesBtn_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

	}
}
