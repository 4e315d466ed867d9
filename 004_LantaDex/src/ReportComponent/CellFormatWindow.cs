using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// What the cell format window sets.
    /// </summary>
    public enum CellFormat
    {
        RowHeight,
        RowCount,
        ColumnWidth,
        ColumnCount,
        CharWidth
    }

    /// <summary>
    /// Asks for one number (row height, column width in pixels or characters, row or column count)
    /// and applies it to the current row or column, or the sheet, when confirmed.
    /// </summary>
    public class CellFormatWindow : Window
    {
        private readonly TextBox valueBox = new TextBox { Width = 120, Margin = new Thickness(8) };

        public CellFormatWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current != null ? Application.Current.MainWindow : null;
            Button ok = new Button { Content = "OK", Width = 70, Margin = new Thickness(4), IsDefault = true };
            Button cancel = new Button { Content = "Cancel", Width = 70, Margin = new Thickness(4), IsCancel = true };
            ok.Click += Ok_Click;
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(valueBox);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>The spreadsheet changed.</summary>
        public DiaViewSpreadsheet AssociatedSpreadsheet { get; set; }

        /// <summary>What is set.</summary>
        public CellFormat CellFormat { get; set; }

        /// <summary>The sheet of the spreadsheet.</summary>
        public SheetModel SheetModel { get; set; }

        /// <summary>The number shown at first, and the one confirmed.</summary>
        public double Value { get; set; }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            Title = CellFormat.ToString();
            valueBox.Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            double value;
            if (!double.TryParse(valueBox.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out value) || value < 0)
            {
                return;
            }
            Value = value;
            Apply();
            DialogResult = true;
        }

        /// <summary>
        /// Applies Value to the spreadsheet.
        /// </summary>
        public void Apply()
        {
            if (AssociatedSpreadsheet == null)
            {
                return;
            }
            GridControl.GridModel model = AssociatedSpreadsheet.Model;
            int row = AssociatedSpreadsheet.CurrentCell.RowIndex;
            int column = AssociatedSpreadsheet.CurrentCell.ColumnIndex;
            switch (CellFormat)
            {
                case CellFormat.RowHeight:
                    if (row >= 0)
                    {
                        AssociatedSpreadsheet.ResizeRows(row, row, Value);
                    }
                    break;
                case CellFormat.ColumnWidth:
                    if (column >= 0)
                    {
                        AssociatedSpreadsheet.ResizeColumns(column, column, Value);
                    }
                    break;
                case CellFormat.CharWidth:
                    if (column >= 0)
                    {
                        model.ColumnWidths.SetCharCount(column, Value);
                        AssociatedSpreadsheet.ResizeColumns(column, column, Value * 7 + 5);
                    }
                    break;
                case CellFormat.RowCount:
                    model.RowCount = (int)Value;
                    break;
                case CellFormat.ColumnCount:
                    model.ColumnCount = (int)Value;
                    break;
            }
            model.IsChangeStatus = true;
            AssociatedSpreadsheet.InvalidateCells();
        }
    }
}
