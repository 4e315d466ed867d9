/*
 * Hosts the shape library panel, whose DataContext is a LibraryViewModel built from a Library. The
 * view model is rebuilt when the web-HMI flag or the language changes. The flag is kept in a field
 * so that a language change rebuilds the same kind of library. ReleaseMouse resets the selection
 * of the category that owns the selected shape item.
 */
using LantaDex.HMI.MainControl;
using LantaDex.HMI.ShapeLib.Helper;
using LantaDex.HMI.ShapeLib.Model;
using LantaDex.HMI.ShapeLib.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;

namespace DVStudio.View
{
    /// <summary>
    /// ShapeLibControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShapeLibControl
    {
        #region Property.

        /// <summary>
        /// Replaced rather than updated on each rebuild, so code still holding an old instance no
        /// longer matches the panel's DataContext.
        /// </summary>
        public LibraryViewModel VM { get; set; }

        #endregion Property.

        public ShapeLibControl()
        {
            InitializeComponent();
            // _isWebHmi still has its default of false here, so the first library is always the
            // non-web one.
            Library firstLibrary = new Library(_isWebHmi);
            VM = new LibraryViewModel(firstLibrary);
            DataContext = VM;
            GroupBarObj.IsEnabled = false;
        }
        private bool _isWebHmi;

        public void Reload(bool isWebHmi)
        {
            // Skips the rebuild when the flag is unchanged, so repeated calls keep the current
            // view model and its selection.
            if (isWebHmi == _isWebHmi)
            {
                return;
            }
            _isWebHmi = isWebHmi;
            Library firstLibrary = new Library(isWebHmi);
            VM = new LibraryViewModel(firstLibrary);
            DataContext = VM;
        }
        public void ReleaseMouse()
        {
            // Walks two logical parents up from the selected ShapeViewItem to the element whose
            // DataContext should be the CategoryViewModel; if any step is missing nothing happens.
            if (GroupBarObj.SelectedObject != null && GroupBarObj.SelectedObject is ShapeViewItem &&
                (GroupBarObj.SelectedObject as ShapeViewItem).LogicalParent != null &&
                (GroupBarObj.SelectedObject as ShapeViewItem).LogicalParent.LogicalParent != null && (GroupBarObj.SelectedObject as ShapeViewItem).LogicalParent.LogicalParent != null)
            {
                object tempObject = (GroupBarObj.SelectedObject as ShapeViewItem).LogicalParent.LogicalParent.DataContext;
                if (tempObject != null)
                {
                    CategoryViewModel tempCategoryViewModel = tempObject as CategoryViewModel;
                    if (tempCategoryViewModel != null && tempCategoryViewModel.AllSymbols != null && tempCategoryViewModel.AllSymbols.Count > 0)
                    {
                        // Resets the category's selection to its first symbol; an empty or null
                        // list is left alone.
                        tempCategoryViewModel.SelectedSymbol = tempCategoryViewModel.AllSymbols[0];
                    }
                }
            }
        }
        private void CommandBinding_ModifyLanguage(object sender, ExecutedRoutedEventArgs e)
        {
            string[] langArray = { "zh-CN", "zh-CHT", "en" };
            // Cycles zh-CN to zh-CHT to en and back: en at index 2 gives 3 % 3 = 0, so zh-CN, and
            // an unknown language gives IndexOf -1, then 0, also zh-CN.
            int currentIndex = Array.IndexOf(langArray, XamlHelper.Language);
            int index = (++currentIndex) % 3;
            XamlHelper.Language = langArray[index];
            // Rebuilds with the stored flag after the language is set, so the library kind does
            // not change.
            Library firstLibrary = new Library(_isWebHmi);
            VM = new LibraryViewModel(firstLibrary);
            DataContext = VM;
        }
    }
}
