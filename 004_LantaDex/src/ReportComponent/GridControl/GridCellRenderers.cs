using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// Edits the cells of one kind.
    /// </summary>
    public interface IGridCellRenderer
    {
        /// <summary>The text being edited.</summary>
        string ControlText { get; }

        /// <summary>Replaces the text being edited.</summary>
        void SetControlText(string text);

        /// <summary>Moves the caret in the text being edited.</summary>
        void SetCursorPosition(int position);

        /// <summary>Draws the cell's content into its rectangle.</summary>
        void Render(DrawingContext dc, RenderCellArgs args);

        /// <summary>Adds the UI elements showing the cell (reusing reusedElement when given).</summary>
        void PrepareUIElements(ArrangeCellArgs args, List<UIElement> uiElements, UIElement reusedElement);

        /// <summary>Lays the cell's UI elements out in its rectangle.</summary>
        void Arrange(ArrangeCellArgs args);
    }

    /// <summary>
    /// A renderer bound to the current cell of a grid control.
    /// </summary>
    public abstract class GridCellRendererBase : IGridCellRenderer
    {
        private string controlText;

        /// <summary>The cell kind that created the renderer.</summary>
        public GridCellModelBase CellModel { get; private set; }

        /// <summary>The grid control of the cell.</summary>
        public GridControlBase GridControl { get; private set; }

        /// <summary>The current cell of the grid control.</summary>
        public GridCurrentCell CurrentCell
        {
            get { return GridControl != null ? GridControl.CurrentCell : null; }
        }

        /// <summary>The cell edited.</summary>
        public RowColumnIndex CellRowColumnIndex { get; private set; }

        /// <summary>The style of the cell edited.</summary>
        public GridRenderStyleInfo CurrentStyle { get; private set; }

        /// <summary>True when the renderer draws cells without a control of its own.</summary>
        public bool SupportsRenderOptimization { get; set; }

        /// <summary>True when the renderer may be used for another cell.</summary>
        public bool AllowRecycle { get; set; }

        /// <summary>True when the cell shows the control text.</summary>
        public bool IsControlTextShown { get; set; }

        /// <summary>True when the renderer takes the focus.</summary>
        public bool IsFocusable { get; set; }

        /// <summary>
        /// Tells the cell kind the renderer was created.
        /// </summary>
        public void RaiseCreated(GridCellModelBase cellModel)
        {
            CellModel = cellModel;
            cellModel.OnRendererCreated(this);
        }

        /// <summary>
        /// Binds the renderer to a cell of the grid and loads its text.
        /// </summary>
        internal void Attach(GridControlBase grid, int rowIndex, int columnIndex)
        {
            GridControl = grid;
            CellRowColumnIndex = new RowColumnIndex(rowIndex, columnIndex);
            CurrentStyle = grid.GetRenderStyleInfo(rowIndex, columnIndex);
            controlText = GetControlTextCore(CurrentStyle, CurrentStyle.CellValue);
        }

        public string ControlText
        {
            get { return controlText; }
        }

        public void SetControlText(string text)
        {
            controlText = text;
        }

        /// <summary>Shows the cell's text in a text block.</summary>
        public virtual void PrepareUIElements(ArrangeCellArgs args, List<UIElement> uiElements, UIElement reusedElement)
        {
            TextBlock text = reusedElement as TextBlock ?? new TextBlock();
            text.Text = args.Style.FormattedText;
            text.Foreground = args.Style.Foreground;
            text.Padding = new Thickness(2);
            uiElements.Add(text);
        }

        public virtual void Arrange(ArrangeCellArgs args)
        {
            foreach (UIElement element in args.CellUIElements.UIElements)
            {
                element.Measure(args.CellRect.Size);
                element.Arrange(args.CellRect);
            }
        }

        public virtual void Render(DrawingContext dc, RenderCellArgs args)
        {
            GridCellPainter.DrawText(dc, args.CellRect, args.Style, args.Style.GetText(args.Style.CellValue));
        }

        public virtual void SetCursorPosition(int position)
        {
        }

        /// <summary>
        /// The text the edit starts with; the base shows the value as text.
        /// </summary>
        protected virtual string GetControlTextCore(GridRenderStyleInfo style, object cellValue)
        {
            return style.GetText(cellValue);
        }

        /// <summary>
        /// Writes the edited text into the cell; false when nothing was written.
        /// </summary>
        protected virtual bool OnSaveChanges()
        {
            if (CurrentStyle == null)
            {
                return false;
            }
            GridStyleInfo style = CurrentStyle.ModelStyle;
            if (style.Text == controlText)
            {
                return false;
            }
            GridControl.Model.ApplyCellText(style, controlText);
            return true;
        }

        /// <summary>
        /// Called after an edit was saved.
        /// </summary>
        protected virtual void OnEditingComplete()
        {
        }

        internal void SaveChanges()
        {
            if (OnSaveChanges())
            {
                OnEditingComplete();
            }
        }
    }

    /// <summary>
    /// Edits a cell as text.
    /// </summary>
    public class GridCellTextBoxRenderer : GridCellRendererBase
    {
    }
}
