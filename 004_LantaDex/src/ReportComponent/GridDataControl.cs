using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The kinds of cell of a data grid.
    /// </summary>
    public enum GridDataTableCellType
    {
        RecordCell,
        UnboundColumnCell,
        NestedTableCell,
        DetailsViewCell,
        GroupCaptionCell,
        SummaryCoveredCell,
        GroupCaptionSummaryCoveredCell,
        SummaryTitleCell,
        GroupCaptionSummaryTitleCell,
        StackedColumnHeaderCell
    }

    /// <summary>
    /// Which part of a data grid table a cell shows: its record, column, group, summary row or
    /// stacked header.
    /// </summary>
    public class GridDataTableStyleInfoIdentity : StyleInfoIdentityBase
    {
        public GridDataTableCellType TableCellType { get; set; }

        /// <summary>The record's data.</summary>
        public object Record
        {
            get { return RecordEntry != null ? RecordEntry.Data : null; }
        }

        public GridDataRecord RecordEntry { get; set; }

        public GridDataVisibleColumn Column { get; set; }

        public Group Group { get; set; }

        public GridDataSummaryRow SummaryRow { get; set; }

        public GridDataStackedHeaderRow StackHeaderRow { get; set; }

        public GridDataStackedHeaderColumn StackHeaderColumn { get; set; }
    }

    /// <summary>
    /// The style of a data grid cell, knowing the part of the table it shows.
    /// </summary>
    public class GridDataStyleInfo : GridStyleInfo
    {
        public GridDataStyleInfo()
        {
        }

        public GridDataStyleInfo(GridDataTableStyleInfoIdentity identity)
            : base(identity, new GridStyleInfoStore())
        {
        }

        /// <summary>The part of the table the cell shows.</summary>
        public new GridDataTableStyleInfoIdentity CellIdentity
        {
            get { return Identity as GridDataTableStyleInfoIdentity; }
        }
    }

    /// <summary>
    /// The data grid: a grid showing a GridDataTableModel, with its group drop area, column chooser
    /// and the records selected.
    /// </summary>
    public class GridDataControl : ContentControl
    {
        internal bool hasFilter;

        public GridDataControl()
        {
            SelectedItems = new ObservableCollection<object>();
            SummaryRows = new FreezableCollection<GridDataSummaryRow>();
        }

        public GridDataTableModel Model { get; set; }

        /// <summary>The columns the records are grouped by.</summary>
        public List<GridDataGroupColumn> GroupedColumns
        {
            get { return Model != null ? Model.TableProperties.GroupedColumns : new List<GridDataGroupColumn>(); }
        }

        public ObservableCollection<object> SelectedItems { get; private set; }

        public object SelectedItem { get; set; }

        public FreezableCollection<GridDataSummaryRow> SummaryRows { get; private set; }

        public GridDataGroupDropAreaGridImpl GroupDropAreaGrid { get; set; }

        public GridDataColumnChooserWindow ColumnChooserGrid { get; set; }
    }

    /// <summary>
    /// The model of the group drop area: the grouped columns side by side, each column of the
    /// model at an even index from 4 on, separators between.
    /// </summary>
    public class GridDataGroupDropAreaModel : GridModel, IGridDataGroupDropAreaModel
    {
        public GridDataGroupDropAreaModel(GridDataTableModel tableModel)
        {
            TableModel = tableModel;
        }

        public GridDataTableModel TableModel { get; private set; }

        /// <summary>The grouped column at or before a model column.</summary>
        public int ColIndexToField(int columnIndex)
        {
            return columnIndex / 2 - 2;
        }

        /// <summary>True for a column showing a grouped column.</summary>
        public bool IsHeaderColIndex(int columnIndex)
        {
            return columnIndex >= 4 && columnIndex % 2 == 0;
        }
    }

    /// <summary>
    /// The grid of the group drop area.
    /// </summary>
    public class GridDataGroupDropAreaGridImpl : GridControlBase
    {
        public GridDataGroupDropAreaGridImpl(GridDataTableModel tableModel)
        {
            base.Model = new GridDataGroupDropAreaModel(tableModel);
        }

        public new GridDataGroupDropAreaModel Model
        {
            get { return (GridDataGroupDropAreaModel)base.Model; }
        }

        /// <summary>Shows the grouped columns again.</summary>
        public void Refresh()
        {
            List<GridDataGroupColumn> grouped = Model.TableModel.TableProperties.GroupedColumns;
            Model.RowCount = 2;
            Model.ColumnCount = 4 + grouped.Count * 2;
            for (int i = 0; i < grouped.Count; i++)
            {
                GridDataVisibleColumn column = Model.TableModel.TableProperties.VisibleColumns[grouped[i].ColumnName];
                Model[1, (i + 2) * 2].CellValue = column != null && !string.IsNullOrEmpty(column.HeaderText) ? column.HeaderText : grouped[i].ColumnName;
            }
            InvalidateCells();
        }
    }

    /// <summary>
    /// The window listing the columns that can be shown again.
    /// </summary>
    public class GridDataColumnChooserWindow : Window
    {
        public GridDataColumnChooserWindow()
        {
            Grid = new GridControlBase();
            Content = Grid;
        }

        /// <summary>The grid of the hidden columns.</summary>
        public GridControlBase Grid { get; private set; }
    }

    /// <summary>
    /// The grid a nested table is shown in, inside a cell of its parent.
    /// </summary>
    public class GridDataCellNestedGridEditor : GridControlBase
    {
    }

    /// <summary>
    /// A column set in XAML, handing its settings to its cells' style.
    /// </summary>
    public class GridDataRowControl : FrameworkElement
    {
        /// <summary>Writes the column's settings into the style of its cells (the row control has none of its own).</summary>
        public virtual void InitializeGridStyle(GridStyleInfo gridStyle)
        {
        }
    }

    /// <summary>
    /// Sizes the visible columns of a data grid: fitted ones to their text, star ones sharing the
    /// width left.
    /// </summary>
    public class GridDataControlColumnSizer : GridColumnAutoSizer
    {
        public GridDataControlColumnSizer(GridDataTableModel model)
            : base(model)
        {
            IsAutoOnLoad = true;
        }

        public new GridDataTableModel Model
        {
            get { return (GridDataTableModel)base.Model; }
        }

        /// <summary>Columns are fitted when the source is first loaded.</summary>
        public bool IsAutoOnLoad { get; set; }

        public override void RefreshAll()
        {
            base.RefreshAll();
            SetStarWidth();
        }

        /// <summary>Shares the width the other columns leave among the star columns.</summary>
        public void SetStarWidth()
        {
            GridDataVisibleColumns columns = Model.TableProperties.VisibleColumns;
            double stars = columns.Where(c => !c.IsHidden && c.Width.UnitType == GridControlLengthUnitType.Star).Sum(c => c.Width.Value);
            if (stars <= 0 || Model.Grid == null)
            {
                return;
            }
            int offset = GridDataTableModelHelper.ResolveDefaultColumnOffset(Model);
            double used = 0;
            for (int c = 0; c < Model.ColumnCount; c++)
            {
                int index = c - offset;
                if (index < 0 || index >= columns.Count || columns[index].Width.UnitType != GridControlLengthUnitType.Star)
                {
                    used += Model.ColumnWidths.GetVisibleSize(c);
                }
            }
            double left = Math.Max(0, Model.Grid.ActualWidth - used);
            for (int i = 0; i < columns.Count; i++)
            {
                if (!columns[i].IsHidden && columns[i].Width.UnitType == GridControlLengthUnitType.Star)
                {
                    columns[i].ActualWidth = left * columns[i].Width.Value / stars;
                    if (i + offset < Model.ColumnCount)
                    {
                        Model.ColumnWidths[i + offset] = columns[i].ActualWidth;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The cells of the filter bar row (drawn as text).
    /// </summary>
    public class GridDataFilterBarCellRenderer : GridCellRendererBase
    {
    }
}
