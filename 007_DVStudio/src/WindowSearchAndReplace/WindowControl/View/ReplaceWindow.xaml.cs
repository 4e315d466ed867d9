using DVStudio.WindowSearchAndReplace.WindowControl.ViewModel;

namespace DVStudio.WindowSearchAndReplace.WindowControl.View
{
    /// <summary>
    /// The find-and-replace panel of the search and replace window: the search text, the
    /// replacement, the kind and the options (ReplaceViewModel), and the tree of what was found.
    /// </summary>
    public partial class ReplaceWindow
    {
        public ReplaceWindow()
        {
            var viewModel = new ReplaceViewModel(null, this);
            DataContext = viewModel;
            InitializeComponent();
            // The tree reads the search kind, range and case setting when it highlights matches.
            CrossRefContentTree.SearchModel = viewModel.ReplaceModel;
        }
    }
}
