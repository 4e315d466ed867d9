using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// Sets the font of the selection bold (parameter true) or normal.
    /// </summary>
    public class BoldCommand : CommandBase<DiaViewMainControl>
    {
        public BoldCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            AssociatedControl.ActiveGrid.Bold(AssociatedControl.ActiveModel.ModelObject, (bool)parameter);
            base.ExecuteCommand(parameter);
            AssociatedControl.IsChange = true;
        }
    }

    /// <summary>
    /// Sets the borders of the selection as the ribbon's border item named by the parameter.
    /// </summary>
    public class BorderCommand : CommandBase<DiaViewMainControl>
    {
        public BorderCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            AssociatedControl.ActiveGrid.SetBorders(parameter as string);
            base.ExecuteCommand(parameter);
            AssociatedControl.IsChange = true;
        }
    }

    /// <summary>
    /// Hides (parameter true) or shows the rows of the selection, as one undo step.
    /// </summary>
    public class HideRowsCommand : CommandBase<DiaViewMainControl>
    {
        public HideRowsCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            GridModel model = AssociatedControl.ActiveGrid.Model;
            GridRangeInfo range = model.SelectedCells.ExpandRange(model.RowCount - 1, model.ColumnCount - 1);
            if (range.IsEmpty)
            {
                return;
            }
            new SpreadsheetSetRowHideCommand(model, range.Top, range.Bottom, (bool)parameter).Execute();
            base.ExecuteCommand(parameter);
            AssociatedControl.IsChange = true;
        }
    }

    /// <summary>
    /// Hides (parameter true) or shows the columns of the selection, as one undo step.
    /// </summary>
    public class HideColumnsCommand : CommandBase<DiaViewMainControl>
    {
        public HideColumnsCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            GridModel model = AssociatedControl.ActiveGrid.Model;
            GridRangeInfo range = model.SelectedCells.ExpandRange(model.RowCount - 1, model.ColumnCount - 1);
            if (range.IsEmpty)
            {
                return;
            }
            new SpreadsheetSetColumnHideCommand(model, range.Left, range.Right, (bool)parameter).Execute();
            base.ExecuteCommand(parameter);
            AssociatedControl.IsChange = true;
        }
    }

    /// <summary>
    /// Asks for the column count of the sheet in the cell format window.
    /// </summary>
    public class ColumnCountCommand : CommandBase<DiaViewMainControl>
    {
        public ColumnCountCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            CellFormatWindow window = new CellFormatWindow
            {
                AssociatedSpreadsheet = AssociatedControl.ActiveGrid,
                CellFormat = CellFormat.ColumnCount,
                SheetModel = AssociatedControl.ActiveModel,
                Value = AssociatedControl.ActiveGrid.Model.ColumnCount
            };
            window.ShowDialog();
            base.ExecuteCommand(parameter);
            AssociatedControl.ViewModel.ColumnCount = new ViewModel.ColumnNumber { Count = AssociatedControl.ActiveGrid.Model.ColumnCount };
            AssociatedControl.IsChange = true;
        }
    }

    /// <summary>
    /// Asks for the width (pixels) of the current column in the cell format window.
    /// </summary>
    public class ColumnWidthCommand : CommandBase<DiaViewMainControl>
    {
        public ColumnWidthCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            int column = AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex;
            if (column < 0)
            {
                return;
            }
            CellFormatWindow window = new CellFormatWindow
            {
                AssociatedSpreadsheet = AssociatedControl.ActiveGrid,
                CellFormat = CellFormat.ColumnWidth,
                SheetModel = AssociatedControl.ActiveModel,
                Value = AssociatedControl.ActiveGrid.Model.ColumnWidths[column]
            };
            window.ShowDialog();
            base.ExecuteCommand(parameter);
            AssociatedControl.IsChange = true;
        }
    }

    /// <summary>
    /// Asks for the width (characters) of the current column in the cell format window.
    /// </summary>
    public class CharWidthCommand : CommandBase<DiaViewMainControl>
    {
        public CharWidthCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {
        }

        protected override void ExecuteCommand(object parameter)
        {
            int column = AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex;
            if (column < 0)
            {
                return;
            }
            GridLineSizeCollection widths = AssociatedControl.ActiveGrid.Model.ColumnWidths;
            CellFormatWindow window = new CellFormatWindow
            {
                AssociatedSpreadsheet = AssociatedControl.ActiveGrid,
                CellFormat = CellFormat.CharWidth,
                SheetModel = AssociatedControl.ActiveModel,
                Value = widths.GetCharCount(column) > 0 ? widths.GetCharCount(column) : System.Math.Round((widths[column] - 5) / 7, 2)
            };
            window.ShowDialog();
            base.ExecuteCommand(parameter);
            AssociatedControl.IsChange = true;
        }
    }
}
