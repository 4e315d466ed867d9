/*
 * Declares the read-only style contract that the grid reads from. IGridDataNestedVisualStyle
 * covers header and value-cell borders, fonts, margins and brushes, while IGridDataVisualStyle
 * covers group, summary, row-header, selection, popup, button, row and grid-border styling. Every
 * member is a get-only property, so consumers can only read values, and the implementation decides
 * whether each read yields a new or a reused object. GridDataMetroVisualStyle implements both
 * interfaces.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    public partial interface IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Per-side pens for header cells; an implementation may leave sides unset, as
        /// GridDataMetroVisualStyle sets only Left and Right.
        /// </summary>
        CellBordersInfo HeaderCellBorders { get; }
        Brush HeaderInnerBorder { get; }
        Thickness HeaderInnerBorderThickness { get; }
        GridFontInfo HeaderFont { get; }
        /// <summary>
        /// Text inset for header cells; GridDataMetroVisualStyle gives it the same left value as
        /// ValueTextMargins.
        /// </summary>
        CellMarginsInfo HeaderTextMargins { get; }
        CellBordersInfo ValueCellBorders { get; }
        Brush ValueForegroundBrush { get; }
        Brush ValueBackgroundBrush { get; }
        CellMarginsInfo ValueTextMargins { get; }
        /// <summary>
        /// GridDataMetroVisualStyle also returns this font for SummaryRowFont, so the two stay in
        /// step there.
        /// </summary>
        GridFontInfo ValueFont { get; }
        Brush SortWidgetBrush { get; }
    }
    public partial interface IGridDataVisualStyle
    {
        Brush GroupAreaBackgroundBrush { get; }
        Brush GroupAreaForegroundBrush { get; }
        GridFontInfo GroupHeaderFont { get; }
        CellBordersInfo GroupCellBorders { get; }
        /// <summary>
        /// Given as a CellMarginsInfo rather than a Thickness, although the implementation builds
        /// it from a Thickness.
        /// </summary>
        CellMarginsInfo GroupCellBorderMargins { get; }
        Brush SummaryCaptionBackground { get; }
        Brush SummaryCaptionForeground { get; }
        GridFontInfo SummaryCaptionFont { get; }
        Brush SummaryRowBackground { get; }
        Brush SummaryRowForeground { get; }
        GridFontInfo SummaryRowFont { get; }
        Brush HeaderBackgroundBrush { get; }
        Brush HeaderForegroundBrush { get; }
        Brush RowHeaderBackground { get; }
        Brush RowHeaderSelectionBackground { get; }
        Brush RowHeaderForeground { get; }
        Brush HighlightBrush { get; }
        Brush CurrentCellBorderBrush { get; }
        /// <summary>
        /// A plain double, not a Pen, so the current-cell border takes its color from
        /// CurrentCellBorderBrush and only its width from here.
        /// </summary>
        double CurrentCellBorderWidth { get; }
        Brush HighlightSelectionBackground { get; }
        Brush HighlightSelectionForeground { get; }
        Brush FilterPopupBackgroundBrush { get; }
        Brush FilterPopupForegroundBrush { get; }
        Brush ColumnOptionsPopupBackground { get; }
        Brush ColumnOptionsPopupForeground { get; }
        Brush ColumnOptionsButtonBackground { get; }
        Brush ColumnOptionsButtonBorderBrush { get; }
        Brush ColumnOptionsCloseButtonBrush { get; }
        Brush HeaderHoverBackgroundBrush { get; }
        Brush HeaderHoverForegroundBrush { get; }
        Brush FilterButtonInnerBrush { get; }
        Brush FilterButtonOuterBrush { get; }
        Brush FilterButtonHoverInnerBrush { get; }
        Brush FilterButtonHoverOuterBrush { get; }
        Brush FilterButtonAppliedBrush { get; }
        Brush PlusMinusButtonBackground { get; }
        Brush PlusMinusButtonBorderBrush { get; }
        Brush PlusMinusButtonForeground { get; }
        Brush PlusMinusExpandedButtonBackground { get; }
        Brush PlusMinusExpandedButtonBorderBrush { get; }
        Brush PlusMinusExpandedButtonForeground { get; }
        Brush PlusMinusHoverButtonBackground { get; }
        Brush PlusMinusHoverButtonBorderBrush { get; }
        Brush PlusMinusHoverButtonForeground { get; }
        Brush PlusMinusCaptionSelectedButtonBackground { get; }
        Brush PlusMinusCaptionSelectedButtonBorderBrush { get; }
        Brush PlusMinusCaptionSelectedButtonForeground { get; }
        Brush DragDropIndicatorBrush { get; }
        Brush DragDropIndicatorOuterBrush { get; }
        Brush RowBackground { get; }
        /// <summary>
        /// GridDataMetroVisualStyle returns the same cached instance on every read here, unlike
        /// most members, which build a new object.
        /// </summary>
        Brush AlternateRowBackground { get; }
        Brush HoveringRecordCellBackground { get; }
        Brush HoveringRecordCellForeground { get; }
        Brush GroupCaptionSelectionBackground { get; }
        Brush GroupCaptionSelectionForeground { get; }
        Brush CurrentCellSelectionBackground { get; }
        Brush CurrentCellSelectionForeground { get; }
        Brush GridBorderBrush { get; }
        Thickness GridBorderThickness { get; }
        Brush HoveringGroupCaptionCellBackground { get; }
        CellBordersInfo TopLeftCellHeaderCellBorder { get; }
        /// <summary>
        /// GridDataMetroVisualStyle returns ValueCellBorders here, so nested headers use the
        /// value-cell pens.
        /// </summary>
        CellBordersInfo NestedHeaderCellBorder { get; }
        CellBordersInfo FirstHeaderColumnBorder { get; }
        CellBordersInfo LastHeaderColumnBorder { get; }

        /// <summary>
        /// GridDataMetroVisualStyle gives the hover and border brushes one color and the checked
        /// background the header hover color.
        /// </summary>
        Brush HeaderOptionsHoverBackground { get; }
        Brush HeaderOptionsCheckedBackground { get; }
        Brush HeaderOptionsBorderBrush { get; }

    }
}
