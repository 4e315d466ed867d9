using System.Windows;
using DIAView.Common.Helpers;
using DVStudio.Resources;

namespace DVStudio.View.Wizard
{
	/// <summary>
	/// CreateTemplateView.xaml 的交互逻辑
	/// </summary>
	public partial class CreateTemplateView
	{
		public CreateTemplateView(string name, string description)
		{
			this.InitializeComponent();
			// Insert code required on object creation below this point.
			this.Owner = Application.Current.MainWindow;
            this.DescriptionTextBox.Text = description;
            this.NameTextBox.Text = name;
		}

		public string TemplateName { get; set; }

	    public string TemplateDescription { get; set; }

	    private void ConfirmBtn_Click(object sender, RoutedEventArgs e)
		{
            this.TemplateName = NameTextBox.Text;
            this.TemplateDescription = DescriptionTextBox.Text ?? "";
		    if (string.IsNullOrEmpty(this.TemplateName))
		    {
		        return;
		    }
			//命名标准化检查
			if (!NameValidationHelper.IsValidIdentifierName(this.TemplateName))
			{
				MessageBox.Show(Resource.ErrorProjectNameMsg);
				return;
			}
			
			this.DialogResult = true;
		}

	    private void CancelBtn_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

	    private void Window_Loaded(object sender, RoutedEventArgs e)
	    {
	        this.NameTextBox.Focus();
	        this.NameTextBox.SelectAll();
	    }
	}
}
