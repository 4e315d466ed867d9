/*
 * Handles in-place renaming of sheet tabs. A double click or the rename command swaps a tab's
 * TextBlock for its TextBox and records the sheet being edited; Return or losing focus swaps them
 * back and applies the name to that recorded sheet. The tab buttons also select their sheet on
 * mouse down and pass delete and insert requests to the owning control's commands.
 */
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent.Views
{
    public partial class SheetResources 
    {
        /// <summary>
        /// The sheet whose name is being edited, set when editing begins; ReNameSheet does nothing
        /// while it is null.
        /// </summary>
        SheetModel model = null;
        string oldsheetName = null;
        public SheetResources()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Escape copies the TextBlock's text back into the TextBox, which discards the typed text.
        /// Return passes the TextBlock's text to ReNameSheet.
        /// </summary>
        private void OnTabTextKeyDown(object sender, KeyEventArgs args)
        {
            TextBox textBox = (TextBox)sender;
            ContentPresenter content = (ContentPresenter)textBox.TemplatedParent;
            TextBlock textBlock = (TextBlock)content.ContentTemplate.FindName("textBlock", content);

            switch (args.Key)
            {
                case Key.Return:
                    textBox.Visibility = System.Windows.Visibility.Collapsed;
                    textBlock.Visibility = System.Windows.Visibility.Visible;
                    ReNameSheet(textBlock.Text);
                    break;
                case Key.Escape:
                    textBox.Text = textBlock.Text;
                    textBlock.Visibility = System.Windows.Visibility.Visible;
                    textBox.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }

        private void ReNameSheet(string name)
        {
            if (model == null)
            {
                return;
            }
            // Compared without regard to case, so a name that differs only in letter case is not
            // applied, but the sheet is still marked as changed below.
            if (model.SheetName.ToLower() != name.ToLower())
            {
                model.SheetName = name;
            }
            model.Model.IsChangeStatus = true;
        }

        private void OnTabTextLostFocus(object sender, System.Windows.RoutedEventArgs args)
        {
            TextBox textBox = (TextBox)sender;
            ContentPresenter content = (ContentPresenter)textBox.TemplatedParent;
            TextBlock textBlock = (TextBlock)content.ContentTemplate.FindName("textBlock", content);
            textBlock.Visibility = System.Windows.Visibility.Visible;
            textBox.Visibility = System.Windows.Visibility.Collapsed;
            ReNameSheet(textBlock.Text);
        }

        private void OnTabTextPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // Only a double click (ClickCount 2 or more) starts editing.
            if (args.ClickCount <= 1)
            {
                return;
            }
            TextBlock textBlock = (TextBlock)sender;
            ContentPresenter content = (ContentPresenter)textBlock.TemplatedParent;
            TextBox textBox = (TextBox)content.ContentTemplate.FindName("textBox", content);
            textBlock.Visibility = System.Windows.Visibility.Collapsed;
            textBox.Visibility = System.Windows.Visibility.Visible;
            textBox.SelectAll();
            textBox.Focus();


            model = textBox.DataContext as SheetModel;
            oldsheetName = textBox.Text;

            // Marked handled so the double click does not go on to the tab button.
            args.Handled = true;
        }

        void OnRenameWorksheet(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            // Finds the tab button through the inherited tag on the context menu item, then finds
            // the template parts named "cp", "textBox" and "textBlock".
            Button selectedTab = (Button)AdditionalTags.GetInheritedTag((MenuItem)sender);

            ContentPresenter content = (ContentPresenter)selectedTab.Template.FindName("cp", selectedTab);

            TextBox textBox = (TextBox)content.ContentTemplate.FindName("textBox", content);

            TextBlock textBlock = (TextBlock)content.ContentTemplate.FindName("textBlock", content);

            textBlock.Visibility = System.Windows.Visibility.Collapsed;
            textBox.Visibility = System.Windows.Visibility.Visible;
            textBox.SelectAll();
            textBox.Focus();


            model = selectedTab.Content as SheetModel;
            oldsheetName = textBox.Text;
        }

        void OnCanRenameWorksheet(object sender, CanExecuteRoutedEventArgs e)
        {
            // Renaming is always allowed.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void OnSheetTabButtonPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            if (sender == null || !(sender is Button))
            {
                return;
            }
            var button = (Button)sender;
            var parentSelector = WindowServices.GetAncestor<System.Windows.Controls.Primitives.Selector>(sender);
            if (parentSelector == null)
            {
                return;
            }
            // Selects the clicked tab's sheet in the nearest ancestor Selector before the button
            // handles the click.
            parentSelector.SelectedItem = button.Content;
            
        }

        private void OnDeleteSheet(object sender, System.Windows.RoutedEventArgs e)
        {
            Button btn = (Button)AdditionalTags.GetInheritedTag((MenuItem)sender);
            SheetModel sheet = btn.Content as SheetModel;
            // Deleting and inserting are handed to the sheet's owning control, with a null command
            // parameter.
            sheet.Control.DeleteSheetCommand.Execute(null);
        }

        private void OnInsertSheet(object sender, System.Windows.RoutedEventArgs e)
        {
            Button btn = (Button)AdditionalTags.GetInheritedTag((MenuItem)sender);
            SheetModel sheet = btn.Content as SheetModel;
            sheet.Control.InsertSheetCommand.Execute(null);
        }

        private void button_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Button btn = (Button)sender;
            SheetModel sheet = btn.Content as SheetModel;
            // When the sheet hides its menu, the event is marked handled and the button's
            // ContextMenu is set to null.
            if (!sheet.IsShowMenu)
            {
                e.Handled = true;
                btn.ContextMenu = null;
            }
            else
            {
                e.Handled = false;
            }
            
        }
    }
}
