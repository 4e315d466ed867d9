/*
 * Window that previews report pages supplied by a PrintPreviewViewModel and passes print,
 * orientation and page-range commands back to it. The constructor taking a view model wires its
 * Close delegate, sets the DataContext and sets the orientation buttons. Loaded subscribes to the
 * view model's page events and asks it to build its paginator, and each PageChanged redraws the
 * canvas with that page's visual. Unloaded removes the subscriptions again. The last focused text
 * box is remembered so that the placeholder buttons can insert tokens such as $[PageNum] into it.
 */
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Interaction logic for PrintPreviewWindow.xaml
    /// </summary>
    public partial class PrintPreviewWindow : Window
    {
        /// <summary>
        /// Loaded and every click handler dereference this, so the window has to be built through
        /// the constructor that takes a view model.
        /// </summary>
        private PrintPreviewViewModel _viewModel;
        /// <summary>
        /// Holds the last text box that got focus; it stays set when focus moves on to a
        /// placeholder button, so the button click still knows which box to edit.
        /// </summary>
        private TextBox _focusTextBox;

        public PrintPreviewWindow()
        {
            InitializeComponent();
            // Event subscription waits until Loaded and is undone in Unloaded, so the view model
            // only feeds this window while it is on screen.
            Loaded+=PrintPreviewWindow_Loaded;
            Unloaded += PrintPreviewWindow_Unloaded;
        }
        public PrintPreviewWindow(PrintPreviewViewModel viewModel): this()
        {
            _viewModel = viewModel;
            // Gives the view model a way to close this window without a reference to it.
            _viewModel.Close = Close;
            DataContext = viewModel;
            // The orientation has no binding of its own: the two buttons show the view model's and
            // Orientation_Checked writes the one checked back.
            HCheck.IsChecked = viewModel.PageOrientation == PageOrientation.Landscape;
            VCheck.IsChecked = HCheck.IsChecked != true;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {

            // When the window was opened with ShowDialog, setting DialogResult closes it and
            // ShowDialog returns true.
            this.DialogResult = true;
        }

        private void Orientation_Checked(object sender, RoutedEventArgs e)
        {
            // Reads HCheck whichever button raised the event, so checking either one stores a
            // value consistent with both.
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
            // For example, StartPage 3 with EndPage empty calls PrintAll(3, int.MaxValue).
            _viewModel.PrintAll(StartPage.Value ?? 1, EndPage.Value ?? int.MaxValue);
        }

        private void _printPreview_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The canvas takes the page's size and drops the previous visual first, so it holds
            // exactly one page at full page size.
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
            // The paginator loads only after the handlers are attached, so the first PageChanged
            // is not missed.
            _viewModel.LoadPaginator();
        }

        private void PrintPreviewWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching stops the view model from calling into a window that has been unloaded and
            // from keeping it reachable.
            _viewModel.PageChanged -= _printPreview_PageChanged;
            _viewModel.PageLoading -= _viewModel_PageLoading;
        }

        private void PreviewClick(object sender, RoutedEventArgs e)
        {
            tabControl.SelectedIndex = 0; //switch to print preview tab;
            // Rebuilds the pages from the view model's current settings, so changes made on the
            // other tab show up in the preview.
            _viewModel.LoadPaginator();

        }

        /// <summary>
        /// Replaces the selection, or inserts at the caret, with "$[key]" and leaves the caret
        /// after it; for "Page  of" with the caret at 5 and key PageNum the text becomes "Page
        /// $[PageNum] of" and the caret moves to 15.
        /// </summary>
        private void InsertBinding(string key)
        {
            if (_focusTextBox == null)
            {
                return;
            }
            // The click left focus on a button; focusing the box again lets the user keep typing
            // at the new caret.
            _focusTextBox.Focus();

            string bindingKey = "$[" + key + "]";
            int index = _focusTextBox.SelectionStart;

            if (_focusTextBox.SelectedText != string.Empty)
            {
                // A selection begins at SelectionStart, so removing SelectedText.Length characters
                // from that index deletes exactly the selected text before the insert.
                _focusTextBox.Text = _focusTextBox.Text.Remove(index, _focusTextBox.SelectedText.Length);
            }
            _focusTextBox.Text = _focusTextBox.Text.Insert(index, bindingKey);
            _focusTextBox.SelectionStart = index + bindingKey.Length;

        }

        private void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // A sender that is not a TextBox yields null, which InsertBinding treats as having no
            // target.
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
    }
}
