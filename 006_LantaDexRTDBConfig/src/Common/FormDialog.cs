using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// A small dialog of labelled rows with OK and Cancel: OK runs the accept check and closes the dialog when
    /// it passes.
    /// </summary>
    public class FormDialog : Window
    {
        private readonly Grid _grid = new Grid { Margin = new Thickness(10) };
        private readonly StackPanel _panel = new StackPanel();

        public FormDialog(string title)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(240) });
            var ok = new Button { Content = Resource.OK, MinWidth = 75, IsDefault = true, Margin = new Thickness(0, 8, 5, 0) };
            ok.Click += (sender, e) =>
            {
                if (Accept == null || Accept())
                {
                    DialogResult = true;
                }
            };
            var cancel = new Button { Content = Resource.Cancel, MinWidth = 75, IsCancel = true, Margin = new Thickness(0, 8, 0, 0) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            _panel.Children.Add(_grid);
            _panel.Children.Add(buttons);
            _panel.Margin = new Thickness(0, 0, 10, 10);
            Content = _panel;
        }

        /// <summary>
        /// Checks the values when OK is pressed; false keeps the dialog open.
        /// </summary>
        protected Func<bool> Accept { get; set; }

        /// <summary>
        /// Adds a row with the editor.
        /// </summary>
        protected T AddRow<T>(string label, T editor) where T : FrameworkElement
        {
            int row = _grid.RowDefinitions.Count;
            _grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(0, 3, 10, 3), VerticalAlignment = VerticalAlignment.Center };
            editor.Margin = new Thickness(0, 3, 0, 3);
            Grid.SetRow(text, row);
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            _grid.Children.Add(text);
            _grid.Children.Add(editor);
            return editor;
        }
    }
}
