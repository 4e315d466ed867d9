using System.Windows;
using PackageGenerator.ViewModel;

namespace PackageGenerator.ViewModel.View
{
    /// <summary>
    /// The packing options dialog; Save closes it with true, Close with false.
    /// </summary>
    public partial class PackingOptionView : Window
    {
        public PackingOptionView(PackingOptionViewModel viewModel)
        {
            InitializeComponent();
            viewModel.RichTextBox = licenseRichTextBox;
            viewModel.ShortcutIconImage = shortcutIconImage;
            viewModel.OwnerWindow = this;
            DataContext = viewModel;
            viewModel.Init();
        }
    }
}
