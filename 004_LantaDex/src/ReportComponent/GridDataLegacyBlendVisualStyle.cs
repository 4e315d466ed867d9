/*
 * Supplies a fixed dark palette, fonts, cell borders and text margins to the grid control through
 * property getters. Most getters build a new brush, pen, font info or margin object on every read,
 * so a caller can change what it gets without touching other cells. The exceptions are the shared,
 * frozen brushes from the WPF Brushes class and the one lazily created row brush, which
 * RowBackground and AlternateRowBackground hand out as the same instance. Many properties forward
 * to others, so changing a base property such as ValueBackgroundBrush or HeaderFont also changes
 * every property that reads from it. No call order is needed.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One set of public members serves both interfaces, so a single instance can be passed
    /// wherever either style is expected.
    /// </summary>
    public class GridDataLegacyBlendVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get a fresh copy of the column header
        /// gradient on each read.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        public Brush HoveringRecordCellForeground
        {
            get { return ValueForegroundBrush; }
        }

        /// <summary>
        /// Builds a new, unfrozen black brush each time, unlike the shared frozen Brushes.Black.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        /// <summary>
        /// Background, border and foreground of the expanded button all use the same color, so
        /// changing only one of the three changes the glyph's contrast against its fill.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        /// <summary>
        /// The hover state also uses one color for all three parts.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// The caption-selected state repeats the expanded-state color for all three parts.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF676767")); }
        }

        public Brush HeaderOptionsHoverBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF525252")); }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2B2B2B")); }
        }

        /// <summary>
        /// Backing field filled on the first read of RowBackground. Nothing in the class clears it,
        /// so every later caller gets this one instance. Because it is created unfrozen, a change
        /// to it shows in every row that uses it, and it stays tied to the thread that first read
        /// it.
        /// </summary>
        Brush rowBackground;
        public Brush RowBackground
        {
            get
            {
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF424242")); ;
                }
                return rowBackground;
            }
        }

        Brush alternateRowBackground;
        public Brush AlternateRowBackground
        {
            get
            {
                // On first read, copies the RowBackground instance into its own field. Alternate
                // rows therefore paint with the very same brush as ordinary rows, and no two-tone
                // striping results.
                return alternateRowBackground ?? (alternateRowBackground = ((IGridDataNestedVisualStyle)this).RowBackground);
            }
        }

        public Brush GroupCaptionSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAAAAA")); }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000")); }
        }

        /// <summary>
        /// Goes through HighlightSelectionBackground to ValueBackgroundBrush, so the current cell
        /// is filled like any other value cell.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get { return HighlightSelectionBackground; }
        }

        public Brush CurrentCellSelectionForeground
        {
            // Brushes.White is a shared frozen brush, so a caller that tries to modify it gets an
            // InvalidOperationException.
            get { return Brushes.White; }
        }

        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E8E8E8")); }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get { return new Thickness(0.5); }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Both x coordinates are 0.5 in the default relative mapping, so the blend runs
                // straight down. The end point lies past the bottom edge, so the bottom pixel
                // reaches only (1 - 0.0732399) / (1.02406 - 0.0732399) ≈ 0.975 of the way to the
                // second stop. Above y = 0.0732 the first color is padded.
                var linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                                           {
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 0),
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF424242"), 1)
                                           });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0732399);
                linearGradientBrush.EndPoint = new Point(0.5, 1.02406);

                return linearGradientBrush;
            }
        }

        public Brush HeaderForegroundBrush
        {
            get { return Brushes.White; }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Builds the same gradient as HeaderBackgroundBrush as a separate object, so
                // editing one getter does not change the other.
                var linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                                           {
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 0),
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF424242"), 1)
                                           });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0732399);
                linearGradientBrush.EndPoint = new Point(0.5, 1.02406);

                return linearGradientBrush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get { return Brushes.White; }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD7D7D7")); }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get { return HeaderForegroundBrush; }
        }

        public Brush SortWidgetBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8B8584")); }
        }

        public GridFontInfo ValueFont
        {
            get
            {
                // Sets every font member explicitly. TextDecorations is null, so no underline or
                // strike-through is applied, and a new FontFamily is made on each read.
                return new GridFontInfo { FontFamily = new FontFamily("Segoe UI"), FontSize = 12, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Normal, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };
            }
        }

        public Brush HighlightBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#78D7D7D7")); }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#282828"); }
        }

        public Brush GroupAreaForegroundBrush
        {
            get { return HeaderForegroundBrush; }
        }

        public CellBordersInfo HeaderCellBorders
        {
            // All applies one 0.3-wide pen to every side of a header cell.
            get { return new CellBordersInfo { All = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#424242")), 0.3) }; }
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // Sets only family, size and weight, leaving the other members at whatever
                // GridFontInfo starts them with.
                return new GridFontInfo { FontFamily = new FontFamily("Segoe UI"), FontSize = 14, FontWeight = FontWeights.Normal };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Only Top and Bottom are set, so value cells get horizontal rules but no vertical
                // lines between columns. Each side gets its own brush and pen.
                return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.1), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.1) };
            }
        }

        public Brush ValueForegroundBrush
        {
            get { return Brushes.White; }
        }

        public GridFontInfo GroupHeaderFont
        {
            // Forwards to HeaderFont, so group headers get a fresh copy of the header font and
            // follow any change made to it.
            get { return HeaderFont; }
        }

        public CellBordersInfo GroupCellBorders
        {
            get { return HeaderCellBorders; }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            // Thickness takes left, top, right, bottom, so the right and bottom margins are twice
            // the left and top.
            get { return new CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
        }

        public Brush ValueBackgroundBrush
        {
            // Root of the selection chain: HighlightSelectionBackground and, through it,
            // CurrentCellSelectionBackground read this value.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#424242"); }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            // Headers are padded 3 on both sides, while value text further down gets only a left
            // margin of 4.
            get { return new CellMarginsInfo { Left = 3, Right = 3 }; }
        }

        public CellMarginsInfo ValueTextMargins
        {
            get { return new CellMarginsInfo { Left = 4 }; }
        }

        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#AAAAAA")); }
        }

        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6A6D70")); }
        }

        public Brush SummaryCaptionForeground
        {
            get { return ValueForegroundBrush; }
        }

        public GridFontInfo SummaryCaptionFont
        {
            // Summary captions and summary rows both reuse ValueFont, so they match ordinary cell
            // text.
            get { return ValueFont; }
        }

        public Brush SummaryRowForeground
        {
            get { return ValueForegroundBrush; }
        }

        public GridFontInfo SummaryRowFont
        {
            get { return ValueFont; }
        }

        public Brush RowHeaderSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF282828")); }
        }

        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD7D7D7")); }
        }

        public Brush CurrentCellBorderBrush
        {
            get { return (new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D7D7D7"))); }
        }

        /// <summary>
        /// Width of the pen paired with CurrentCellBorderBrush around the current cell.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get { return 0.2; }
        }

        public Brush HighlightSelectionBackground
        {
            // Highlighted cells use the plain value background and foreground, so selection does
            // not change their colors.
            get { return ValueBackgroundBrush; }
        }

        public Brush HighlightSelectionForeground
        {
            get { return ValueForegroundBrush; }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Both stops share one color, so despite being a gradient the popup fills as a
                // flat color.
                var linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                                           {
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A"), 0),
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A"), 1)
                                           });
                linearGradientBrush.StartPoint = new Point(0.5, 0.016);
                linearGradientBrush.EndPoint = new Point(0.5, 0.999);

                return linearGradientBrush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get { return new SolidColorBrush(Colors.WhiteSmoke); }
        }

        public Brush ColumnOptionsButtonBackground
        {
            // Fully opaque white built from ARGB components, as a new brush rather than a shared
            // one.
            get { return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)); }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get { return new SolidColorBrush(Color.FromArgb(255, 215, 215, 215)); }
        }

        public Brush FilterButtonInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#D7D7D7"); }
        }

        public Brush FilterButtonOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#282828"); }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#282828"); }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#22282F"); }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#E2E2E2"); }
        }

        public Brush FilterButtonAppliedBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Uses the header's two stops but a shorter span. Past y ≈ 0.912 the second color
                // is padded, so the lower edge of the button is solid, unlike the header gradient.
                var linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                                           {
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 0),
                                               new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF424242"), 1)
                                           });
                linearGradientBrush.StartPoint = new Point(0.5, 0.059718);
                linearGradientBrush.EndPoint = new Point(0.5, 0.911629);

                return linearGradientBrush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE8E8E8")); }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            // Together with the nested, first-column and last-column borders that follow, these
            // single-side pens close off the outer edges of the header block. Each uses the same
            // color and width as HeaderCellBorders.
            get { return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#424242")), 0.3), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#424242")), 0.3) }; }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get { return new CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#424242")), 0.3) }; }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get { return new CellBordersInfo { Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#424242")), 0.3) }; }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get { return new CellBordersInfo { Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#424242")), 0.3) }; }
        }

        public Brush DragDropIndicatorBrush
        {
            // Forwards to FilterButtonInnerBrush, so the drop indicator follows the filter
            // button's inner color.
            get { return FilterButtonInnerBrush; }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        public Brush HoveringRecordCellBackground
        {
            // A new background brush is made on each read, while the matching foreground is the
            // shared frozen white from ValueForegroundBrush.
            get { return new SolidColorBrush(Colors.Chocolate); }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(Colors.Yellow); }
        }

        public Brush GridBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF333333")); }
        }

        public Thickness GridBorderThickness
        {
            // A uniform width of 1, paired with GridBorderBrush for the outer frame.
            get { return new Thickness(1); }
        }
    }
}
