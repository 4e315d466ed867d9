/*
 * Supplies the fixed look of a report grid: every member is a read-only property that returns a
 * brush, a set of border pens, a font description, a margin or a thickness for one grid part or
 * state. Those parts include headers, rows, hovered cells, selections, summaries, group captions,
 * and the filter and expand buttons. No property takes input and there is no setup call or
 * required order, so a renderer simply reads what it needs. Colors come from hex strings passed
 * through the GetXamlConvertedValue extension, and most getters build a new object on every read.
 * Several properties forward to others, so editing a base property such as HeaderBackgroundBrush
 * changes every property that returns it.
 */
using System.Windows.Media;
using System.Windows;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Implements the nested grid style contract with constant values; the only state is the two
    /// cached row brushes below.
    /// </summary>
    public class GridDataDeltaVisualStyle : IGridDataNestedVisualStyle
    {
        #region IGridDataVisualStyle Members

        /// <summary>
        /// Filled by RowBackground on its first read and returned on every later read, so all rows
        /// drawn with this style instance share one brush object.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Cached the same way as rowBackground and built from the same color string, so changing
        /// one row color means editing both strings.
        /// </summary>
        private Brush alternateRowBackground;
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get the column header gradient, and
        /// each read still builds a new gradient because that getter does.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Hovered record text reuses ValueForegroundBrush, which itself builds a new brush on each
        /// call.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return ValueForegroundBrush; }
        }

        public Brush InBuiltBlackBrush
        {
            get
            {
                // Builds a new, unfrozen SolidColorBrush on each call, unlike the shared static
                // Brushes.Black used by FilterPopupForegroundBrush, so a caller may modify this
                // instance without affecting other users.
                return new SolidColorBrush(Colors.Black);
            }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                // Brushes.Transparent is a shared, frozen WPF brush, so the hovered group caption
                // paints nothing behind its content.
                return Brushes.Transparent;
            }
        }



        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // Goes through PlusMinusButtonBackground to HeaderBackgroundBrush, so the expanded
                // button follows the header gradient.
                return PlusMinusButtonBackground;
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                // Goes through PlusMinusButtonBorderBrush to HeaderInnerBorder.
                return PlusMinusButtonBorderBrush;
            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                // Uses the same color as the collapsed button by reading
                // PlusMinusButtonForeground.
                return PlusMinusButtonForeground;
            }
        }



        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Vertical two-stop gradient: the first color fills the top 8 percent, blends
                // until 97 percent, then the second color fills the rest; on a 25-unit-high button
                // that is about 2 units solid, a blend to about 24.25, and a thin solid band at
                // the bottom.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FFF2860D".GetXamlConvertedValue<Color>(), 0.08), new GradientStop((Color)"#FFD9600F".GetXamlConvertedValue<Color>(), 0.97) });
                // With the default relative mapping, (0.5, 0) to (0.5, 1) runs from the top centre
                // to the bottom centre of the element, so the offsets scale with its height.
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Calls the background getter, so border and background are the same gradient but
                // separate instances.
                return PlusMinusHoverButtonBackground;
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                // The stops are a literal copy of PlusMinusHoverButtonBackground rather than a
                // call to it, so editing one gradient leaves the other unchanged.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FFF2860D".GetXamlConvertedValue<Color>(), 0.08), new GradientStop((Color)"#FFD9600F".GetXamlConvertedValue<Color>(), 0.97) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }



        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // The three caption-selected button properties share one color string, yet each
                // read creates its own brush.
                return new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }



        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Same stops as HeaderHoverBackgroundBrush, copied rather than shared; keep the
                // two in step by hand.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FF1F65A9".GetXamlConvertedValue<Color>(), 0.009), new GradientStop((Color)"#FF144691".GetXamlConvertedValue<Color>(), 0.991) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }



        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // Offsets 0.051 and 0.987 mean that on a 30-unit header the first color holds for
                // about 1.5 units and the blend ends near 29.6.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FF1F62A7".GetXamlConvertedValue<Color>(), 0.051), new GradientStop((Color)"#FF154792".GetXamlConvertedValue<Color>(), 0.987) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }



        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                // Uses the same color string as the HeaderCellBorders pens.
                return new SolidColorBrush((Color)"#FF628CB6".GetXamlConvertedValue<Color>());
            }
        }

        public Brush RowBackground
        {
            get
            {
                // The null check makes the first read create the brush and every later read return
                // that cached instance.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
                }
                return rowBackground;
            }
        }

        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // Same lazy creation as RowBackground, with its own field.
                    alternateRowBackground = new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
                }
                return alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder
        {
            get
            {
                // Also reaches PlusMinusButtonBorderBrush and PlusMinusExpandedButtonBorderBrush
                // through forwarding.
                return new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>());
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness arguments are left, top, right, bottom, so three sides get 0.5 and the
                // bottom gets 1.0.
                return new Thickness(0.5, 0.5, 0.5, 1.0);
            }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Base header gradient with stops at 0 and 1, so it blends over the full height
                // with no solid bands; RowHeaderBackground, RowHeaderSelectionBackground and both
                // plus/minus button backgrounds forward here.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FF2066AB".GetXamlConvertedValue<Color>(), 0), new GradientStop((Color)"#FF144591".GetXamlConvertedValue<Color>(), 1) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HeaderForegroundBrush
        {
            get
            {
                // Shared frozen brush; HeaderHoverForegroundBrush forwards here, so hover text
                // keeps the normal header text color.
                return Brushes.White;
            }
        }



        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Identical stops to HeaderBackgroundBrush, written out again instead of
                // forwarding.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FF2066AB".GetXamlConvertedValue<Color>(), 0), new GradientStop((Color)"#FF144591".GetXamlConvertedValue<Color>(), 1) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                // Shared static brush, so callers receive the same frozen instance each time.
                return Brushes.Black;
            }
        }



        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Copy of the HeaderOptionsHoverBackground stops; both must be edited together to
                // stay alike.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FF1F65A9".GetXamlConvertedValue<Color>(), 0.009), new GradientStop((Color)"#FF144691".GetXamlConvertedValue<Color>(), 0.991) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Forwarding keeps header text the same color whether hovered or not.
                return HeaderForegroundBrush;
            }
        }

        public Brush SortWidgetBrush
        {
            get
            {
                // New brush per read; it is not shared with the other properties that use the same
                // string.
                return new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public GridFontInfo ValueFont
        {
            get
            {
                // A new GridFontInfo on each read with every field set explicitly, including null
                // TextDecorations and default-constructed FontStretch and FontStyle;
                // SummaryCaptionFont and SummaryRowFont forward here, so edits also reach
                // summaries.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12.0,
                    FontStretch = new FontStretch(),
                    FontStyle = new FontStyle(),
                    FontWeight = FontWeights.Normal,
					TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // Three stops: on a 20-unit row the first color holds to about 1.1, blends to the
                // second by about 18.9, then blends again to the third color at the bottom edge.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FFEFF7FD".GetXamlConvertedValue<Color>(), 0.056), new GradientStop((Color)"#FFDEEEF9".GetXamlConvertedValue<Color>(), 0.944), new GradientStop((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>(), 1) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                // Same three stops as HoveringRecordCellBackground, duplicated rather than
                // forwarded.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FFEFF7FD".GetXamlConvertedValue<Color>(), 0.056), new GradientStop((Color)"#FFDEEEF9".GetXamlConvertedValue<Color>(), 0.944), new GradientStop((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>(), 1) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the string straight to a Brush instead of wrapping a Color in a new
                // SolidColorBrush; how that brush is made is left to GetXamlConvertedValue.
                return "#FFEEF6FD".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return "#FF2C367E".GetXamlConvertedValue<Brush>();
            }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Only Top, Bottom and Right pens are assigned, each 0.3 units wide with its own
                // brush; Left is not set here.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush((Color)"#FF628CB6".GetXamlConvertedValue<Color>()), 0.3),
                    Bottom = new Pen(new SolidColorBrush((Color)"#FF628CB6".GetXamlConvertedValue<Color>()), 0.3),
                    Right = new Pen(new SolidColorBrush((Color)"#FF628CB6".GetXamlConvertedValue<Color>()), 0.3)
                };
            }
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // The semibold look comes from the family name while the weight stays Normal;
                // unset fields keep the GridFontInfo defaults, and GroupHeaderFont forwards here.
                return new GridFontInfo()
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12.0,
                    FontWeight = FontWeights.Normal
                };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // All four sides get a 0.18-unit pen, thinner than the 0.3 header and group
                // borders; NestedHeaderCellBorder returns this same set.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.18),
                    Bottom = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.18),
                    Left = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.18),
                    Right = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.18)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // Also read by HoveringRecordCellForeground.
                return new SolidColorBrush((Color)"#FF2C367E".GetXamlConvertedValue<Color>());
            }
        }



        public GridFontInfo GroupHeaderFont
        {
            get
            {
                // Group headers reuse HeaderFont, so both change together.
                return HeaderFont;
            }
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // All four sides are set at 0.3, unlike HeaderCellBorders, which leaves Left
                // unset.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.3),
                    Bottom = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.3),
                    Right = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.3),
                    Left = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 0.3)
                };
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // The Thickness passed reads left 1, top 1, right 2, bottom 2.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        public Brush ValueBackgroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only horizontal padding of 4 on each side; top and bottom are not set.
                return new CellMarginsInfo()
                {
                    Left = 4.0,
                    Right = 4.0
                };
            }
        }

        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Values get 4 units of left padding only.
                return new CellMarginsInfo()
                {
                    Left = 4.0
                };
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                // Summary caption background differs from the summary row background below.
                return new SolidColorBrush((Color)"#FFDFEEF9".GetXamlConvertedValue<Color>());
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush((Color)"#FFFEECA6".GetXamlConvertedValue<Color>());
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return new SolidColorBrush((Color)"#FF2C367E".GetXamlConvertedValue<Color>());
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                // Summary captions use the value font through forwarding.
                return ValueFont;
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return new SolidColorBrush((Color)"#FF2C367E".GetXamlConvertedValue<Color>());
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                // Summary rows use the value font through forwarding as well.
                return ValueFont;
            }
        }

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Selected row headers look the same as unselected ones, since both read
                // HeaderBackgroundBrush.
                return HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush((Color)"#FFE1F3FC".GetXamlConvertedValue<Color>());
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                // Same color string as the first stop of HighlightSelectionBackground.
                return new SolidColorBrush((Color)"#FFF3870D".GetXamlConvertedValue<Color>());
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // Plain constant width, independent of the brush above.
                return 0.5;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Stops at 0.018, 0.996 and 1 mean almost the whole height blends between the
                // first two colors, and the third appears only in the last 0.4 percent.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FFF3870D".GetXamlConvertedValue<Color>(), 0.018), new GradientStop((Color)"#FFD05311".GetXamlConvertedValue<Color>(), 0.996), new GradientStop((Color)"#FFFF865D".GetXamlConvertedValue<Color>(), 1) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                return new SolidColorBrush((Color)"#FFEEF6FD".GetXamlConvertedValue<Color>());
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                // A new opaque brush per read rather than the shared Brushes.Black.
                return new SolidColorBrush((Color)"#FF000000".GetXamlConvertedValue<Color>());
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                // Alpha 255 is fully opaque; the byte values 225, 243, 252 match the
                // RowHeaderForeground hex string.
                return new SolidColorBrush(Color.FromArgb(255, 225, 243, 252));
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                // Read again by DragDropIndicatorBrush, so changing it moves both.
                return "#FFFFFFFF".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return "#FFFFFFFF".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                // Uses the six-digit form of the color string, unlike the eight-digit strings used
                // elsewhere.
                return "#FFFFFF".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Feeds PlusMinusExpandedButtonBackground too.
                return HeaderBackgroundBrush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                // Feeds PlusMinusExpandedButtonForeground too.
                return new SolidColorBrush((Color)"#FF000000".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // Feeds PlusMinusExpandedButtonBorderBrush too.
                return HeaderInnerBorder;
            }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only a 1-unit left pen; the other sides are not assigned.
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush((Color)"#FFC1DFF6".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Nested headers share value cell borders; each read builds new pens because
                // ValueCellBorders does.
                return ValueCellBorders;
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Left edge only, 1 unit wide.
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush((Color)"#FFF1F9FD".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Right edge only, 1 unit wide.
                return new CellBordersInfo()
                {
                    Right = new Pen(new SolidColorBrush((Color)"#FFC7C8CB".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }

        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Converts its color string again on each read through FilterButtonInnerBrush.
                return FilterButtonInnerBrush;
            }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // Copy of the plus/minus hover gradient stops, not a call to it.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop((Color)"#FFF2860D".GetXamlConvertedValue<Color>(), 0.08), new GradientStop((Color)"#FFD9600F".GetXamlConvertedValue<Color>(), 0.97) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Solid fill for the current cell, separate from the gradient used by
                // HighlightSelectionBackground.
                return new SolidColorBrush((Color)"#FF1F62A6".GetXamlConvertedValue<Color>());
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return new SolidColorBrush((Color)"#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public Brush GridBorderBrush
        {
            get
            {
                // Same color string as ValueCellBorders, converted straight to a Brush.
                return "#FFC1DFF6".GetXamlConvertedValue<Brush>();
            }
        }

        public Thickness GridBorderThickness
        {
            get
            {
                // A single-argument Thickness gives all four sides a width of 1.
                return new Thickness(1);
            }
        }

        #endregion
    }
}
