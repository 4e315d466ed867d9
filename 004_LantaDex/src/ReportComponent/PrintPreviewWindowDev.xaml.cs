/*
 * Window that previews report pages from a PrintPreviewViewModel, forwards print, orientation and
 * page-range commands to it, and lets the user insert placeholder tokens into the focused text
 * box. The view-model constructor sets the Close delegate, the DataContext and the orientation
 * buttons. Loaded attaches the page handlers and loads the paginator, and Unloaded detaches them.
 * A tab-change handler and a self-removing GotFocus handler on the setPage tab work together with
 * _focusCount to push focus to headerLeft when that tab is entered.
 */
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Interaction logic for PrintPreviewWindowDev.xaml
    /// </summary>
    public partial class PrintPreviewWindowDev : Window
    {
        /// <summary>
        /// Every handler dereferences this, so the window must be created with the constructor that
        /// takes a view model.
        /// </summary>
        private PrintPreviewViewModel _viewModel;
        /// <summary>
        /// Remembers the text box that last had focus, so a placeholder button click still edits it
        /// after the button takes focus.
        /// </summary>
        private TextBox _focusTextBox;
        /// <summary>
        /// Counts how many times setPage_GotFocus has moved focus to headerLeft since the tab was
        /// last left; tabControl_SelectionChanged resets it to 0.
        /// </summary>
        private int _focusCount=0;
        public PrintPreviewWindowDev()
        {
            InitializeComponent();
            Loaded += PrintPreviewWindow_Loaded;
            Unloaded += PrintPreviewWindow_Unloaded;
        }
        public PrintPreviewWindowDev(PrintPreviewViewModel viewModel) : this()
        {
            _viewModel = viewModel;
            // Lets the view model close this window without holding a reference to it.
            _viewModel.Close = Close;
            DataContext = viewModel;
            // The orientation has no binding of its own: the two buttons show the view model's and
            // Orientation_Checked writes the one checked back.
            HCheck.IsChecked = viewModel.PageOrientation == PageOrientation.Landscape;
            VCheck.IsChecked = HCheck.IsChecked != true;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {

            // With ShowDialog, setting DialogResult closes the window and ShowDialog returns true.
            this.DialogResult = true;
        }

        private void Orientation_Checked(object sender, RoutedEventArgs e)
        {
            // HCheck is read whichever button fired, so the stored orientation always matches the
            // checked button.
            _viewModel.PageOrientation = HCheck.IsChecked == true ? PageOrientation.Landscape : PageOrientation.Portrait;
        }

        private void AllBtn_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.PrintAll();
        }

        private void CurrentBtn_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.PrintCurrent();
        }

        /// <summary>
        /// Prints the pages from StartPage to EndPage; an empty box stands for the first or the last
        /// page.
        /// </summary>
        private void PageRangeBtn_Click(object sender, RoutedEventArgs e)
        {
            // For example, both boxes empty gives PrintAll(1, int.MaxValue).
            _viewModel.PrintAll(StartPage.Value ?? 1, EndPage.Value ?? int.MaxValue);
        }

        private void _printPreview_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The canvas is sized to the page and cleared before the new visual goes in, so it
            // shows one page at a time.
            drawingCanvas.Width = e.DocumentPage.Size.Width;
            drawingCanvas.Height = e.DocumentPage.Size.Height;
            drawingCanvas.RemoveAll();
            drawingCanvas.AddVisual(e.DocumentPage.Visual);

            Grid.IsEnabled = true;
        }


        private void _viewModel_PageLoading(object sender, EventArgs e)
        {

        }

        private void PrintPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.PageChanged += _printPreview_PageChanged;
            _viewModel.PageLoading += _viewModel_PageLoading;
            // Loading follows the subscriptions so that the first PageChanged reaches the canvas.
            _viewModel.LoadPaginator();
        }

        private void PrintPreviewWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            _viewModel.PageChanged -= _printPreview_PageChanged;
            _viewModel.PageLoading -= _viewModel_PageLoading;
        }

        private void PreviewClick(object sender, RoutedEventArgs e)
        {
            tabControl.SelectedIndex = 0; //switch to print preview tab;
            // Rebuilds the preview from the view model's current settings.
            _viewModel.LoadPaginator();

        }

        /// <summary>
        /// Overwrites the selection, or inserts at the caret, with "$[key]" and puts the caret
        /// after it; with the caret at 0 in an empty box, key Date gives "$[Date]" and caret 7.
        /// </summary>
        private void InsertBinding(string key)
        {
            if (_focusTextBox == null)
            {
                return;
            }
            // Takes focus back from the clicked button so typing continues in the box.
            _focusTextBox.Focus();

            string bindingKey = "$[" + key + "]";
            int index = _focusTextBox.SelectionStart;

            if (_focusTextBox.SelectedText != string.Empty)
            {
                // The selection begins at SelectionStart, so this removes exactly the selected
                // characters.
                int Count = _focusTextBox.SelectedText.Length;
                _focusTextBox.Text =  _focusTextBox.Text.Remove(index, Count);
            }
            _focusTextBox.Text = _focusTextBox.Text.Insert(index, bindingKey);
            _focusTextBox.SelectionStart = index + bindingKey.Length;

        }

        private void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Anything that is not a TextBox leaves null, and InsertBinding then does nothing.
            _focusTextBox = sender as TextBox;
        }

        private void pageNum_Click(object sender, RoutedEventArgs e)
        {
            InsertBinding("PageNum");
        }

        private void pageCount_Click(object sender, RoutedEventArgs e)
        {
            InsertBinding("PageCount");
        }

        private void systemTime_Click(object sender, RoutedEventArgs e)
        {
            InsertBinding("Time");
        }

        private void systemDate_Click(object sender, RoutedEventArgs e)
        {
            InsertBinding("Date");
        }

        private void userName_Click(object sender, RoutedEventArgs e)
        {
            InsertBinding("UserName");
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only leaving setPage re-arms the handler: the counter goes back to 0, and removing
            // before adding keeps at most one subscription however often the tab changes.
            if (!setPage.IsSelected)
            {
                _focusCount = 0;
                setPage.GotFocus -= setPage_GotFocus;
                setPage.GotFocus += setPage_GotFocus;
            }
        }

        /// <summary>
        /// On entering setPage, moves focus to headerLeft up to two times, then detaches itself
        /// until the tab is left again: counts 0 and 1 redirect and increment, and count 2 detaches
        /// and returns.
        /// </summary>
        private void setPage_GotFocus(object sender, RoutedEventArgs e)
        {
            //设置文本框焦点问题
            if (_focusCount == 2)
            {
                setPage.GotFocus -= setPage_GotFocus;
                return;
            }
            // Detached while focus moves, so the GotFocus raised by focusing headerLeft does not
            // re-enter this handler.
            setPage.GotFocus -= setPage_GotFocus;
            // Brings the layout up to date before headerLeft is focused.
            this.UpdateLayout();
            this.headerLeft.Focus();
            setPage.GotFocus += setPage_GotFocus;
            _focusCount++;
        }
    }
}
