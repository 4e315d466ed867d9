/*
 * Supplies a fixed set of brushes, pens, fonts, margins and thicknesses for painting a grid:
 * column and row headers, value cells, the group area, summary rows, plus-minus buttons, column
 * option popups, filter buttons, hover and selection states and the outer border. Every member is
 * a read-only getter, and most build a new object from hard-coded color values on each read, so a
 * caller that changes a returned brush does not affect later reads. Many properties forward to
 * another one, so editing the source changes every property that forwards to it. The only stored
 * state is the pair of row background fields, filled on first read by RowBackground and
 * AlternateRowBackground. No call order is required.
 */
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One object serves both style interfaces, so a nested grid and its parent read identical
    /// values from the same getters. Hex color strings go through GridUtil.GetXamlConvertedValue. A
    /// few values come instead from Color.FromArgb, the Colors and Brushes tables, or SystemColors.
    /// </summary>
    public class GridDataLegacyOffice2007SilverVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region columnHeader propers

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get the same two-stop vertical
        /// gradient as column headers, built anew on each read.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return HeaderBackgroundBrush; }
        }
        /// <summary>
        /// Returns ValueForegroundBrush, so text in a hovered record cell keeps the normal value
        /// text color; only the background changes on hover, through HoveringRecordCellBackground.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return ValueForegroundBrush; }
        }

        /// <summary>
        /// Builds a new black SolidColorBrush on each read. CurrentCellBorderBrush,
        /// HighlightSelectionForeground, ColumnOptionsPopupForeground and
        /// ColumnOptionsCloseButtonBrush all return it, so one edit here changes all four.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // Of the four stops, the ones at 0.304 and 0.31 are only 0.006 apart, so the color
                // changes almost at once about a third of the way down. The result is a two-tone
                // face rather than a smooth blend.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD4A1"), 0.012),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFBA6B"), 0.304),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFEAE42"), 0.31),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFBA6B"), 1)
                                                                        });
                // Start and end share x = 0.5, so the gradient runs straight down. In WPF's
                // default relative coordinates, a start at y = 0.101 means the top tenth of the
                // button, above the gradient's start, is filled with the first stop's color by the
                // default pad spread.
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }
        /// <summary>
        /// Uses the same two stops and axis as PlusMinusHoverButtonBorderBrush and
        /// PlusMinusCaptionSelectedButtonBorderBrush. Each is a separate copy, so all three must be
        /// edited to stay matched.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                // The last stop sits at 0.996 rather than 1. Past it the pad spread holds the
                // final color, so the last 0.4 percent of the gradient span is a flat band.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD4A1"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFA48D62"), 0.996)
                                                                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }
        /// <summary>
        /// Same hex string as the hover and caption-selected plus-minus foregrounds. Each is
        /// written out on its own and builds a new brush per read.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        /// <summary>
        /// Paints the plus-minus button while the pointer is over it. It uses its own four stops,
        /// but the same axis as the expanded and caption-selected backgrounds.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // The stops at 0.499 and 0.507 split the face near its middle. Above, the color
                // blends between the first two stops; below, between the last two. Only 0.008 of
                // the span blends across the split.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFFBDA"), 0.022),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFE8A8"), 0.499),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD767"), 0.507),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFE59C"), 1)
                                                                        });
                // Same axis as the other plus-minus brushes: vertical, starting a tenth of the way
                // down. This keeps the hover state's split aligned with the other states' bands.
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }
        /// <summary>
        /// Identical stops and axis to PlusMinusExpandedButtonBorderBrush, so hovering does not
        /// change the button outline.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD4A1"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFA48D62"), 0.996)
                                                                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }
        /// <summary>
        /// Same hex as PlusMinusExpandedButtonForeground, so the glyph color does not change on
        /// hover.
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        /// <summary>
        /// Builds the same four-stop gradient as PlusMinusExpandedButtonBackground, so a
        /// caption-selected button looks like an expanded one. The two are independent copies that
        /// must both be edited to stay matched.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD4A1"), 0.012),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFBA6B"), 0.304),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFEAE42"), 0.31),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFBA6B"), 1)
                                                                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }
        /// <summary>
        /// Third copy of the shared plus-minus border gradient. It goes from offset 0 to 0.996
        /// along the vertical axis that starts at y = 0.101.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD4A1"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFA48D62"), 0.996)
                                                                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }
        /// <summary>
        /// Same glyph color as the expanded and hover states, so the plus-minus sign reads the same
        /// in every state.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }
        /// <summary>
        /// The hex string repeats the 6F7074 digits of the header border pens, but opens with 00
        /// where those open with FF. A new brush is built on each read.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#006F7074"));
            }
        }
        /// <summary>
        /// A uniform Thickness(0.5) applies half a device-independent unit to all four sides of the
        /// header's inner border.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get { return new Thickness(0.5); }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // The stops are listed with offset 1 first, but WPF places stops by offset, not by
                // list order. So the top (y = 0) gets RGB 241,243,243 and the bottom (y = 1) gets
                // RGB 200,201,202, and the header darkens downward.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                Color.FromArgb(255, 200, 201, 202), 1),
                                                                            new GradientStop(
                                                                                Color.FromArgb(255, 241, 243,
                                                                                               243), 0)
                                                                        })
                                         {
                                             // The object initializer sets the axis after
                                             // construction. With x = 0.5 at both ends the blend
                                             // is purely vertical and spans the full height,
                                             // unlike the plus-minus brushes that start at y =
                                             // 0.101.
                                             StartPoint = new Point(0.5, 0),
                                             EndPoint = new Point(0.5, 1)
                                         };
                return brush;
            }
        }
        /// <summary>
        /// Returns a new black brush on each read. HeaderHoverForegroundBrush forwards here, so
        /// header text keeps this color while hovered.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return
                    new SolidColorBrush(Colors.Black);
            }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Repeats HeaderBackgroundBrush's two stops and vertical axis as its own copy. The
                // filter popup matches the header only while both definitions are kept in step.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                Color.FromArgb(255, 200, 201, 202), 1),
                                                                            new GradientStop(
                                                                                Color.FromArgb(255, 241, 243,
                                                                                               243), 0)
                                                                        })
                {
                    StartPoint = new Point(0.5, 0),
                    EndPoint = new Point(0.5, 1)
                };
                return brush;
            }
        }

        /// <summary>
        /// Same color as InBuiltBlackBrush, but built here directly rather than forwarded. Changing
        /// InBuiltBlackBrush leaves popup text unchanged.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return
                    new SolidColorBrush(Colors.Black);
            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The stops at 0.518 and 0.522 are only 0.004 apart. This gives a near-hard edge
                // between the upper pair of colors and the lower pair.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFFEE4"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFE9A8"), 0.518),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFD767"), 0.522),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFE69F"), 1)
                                                                        })
                                         {
                                             // The axis runs from y = -0.0511562 to y = 1.00518, a
                                             // span of about 1.0563, slightly larger than the
                                             // header. About 4.8 percent of the gradient lies
                                             // above the top edge and 0.5 percent below the
                                             // bottom. The hard edge at offset 0.518 maps to y =
                                             // -0.0512 + 0.518 × 1.0563 ≈ 0.496, just above the
                                             // middle.
                                             StartPoint = new Point(0.5, -0.0511562),
                                             EndPoint = new Point(0.5, 1.00518)
                                         };
                return brush;

            }

        }
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Forwards to HeaderForegroundBrush, so hovering a header changes only its
                // background, not its text.
                return HeaderForegroundBrush;
            }
        }

        public GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Sets 0.2-wide pens for Top, Bottom and Right only; Left is not assigned.
                // FirstHeaderColumnBorder and TopLeftCellHeaderCellBorder are the properties here
                // that carry a Left pen. All three pens are built separately from the same hex
                // string.
                return new GridControl.CellBordersInfo
                           {
                               Top =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")),
                                           0.200),
                               Bottom =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200),
                               Right =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200)
                           };
            }
        }

        public GridControl.GridFontInfo HeaderFont
        {
            get
            {
                // Calibri at size 14, laid out horizontally. FontWeight is not assigned here,
                // unlike in ValueFont. GroupHeaderFont forwards here, so group headers share these
                // settings. default(TextDecorationCollection) is null, because the type is a
                // class.
                return new GridControl.GridFontInfo
                           {
                               FontFamily = new FontFamily("Calibri"),
                               FontSize = 14,
                               FontStretch = default(FontStretch),
                               FontStyle = default(FontStyle),
                               TextDecorations = default(TextDecorationCollection),
                               Orientation = System.Windows.Controls.Orientation.Horizontal,
                           };
            }
        }

        public GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Pads header text by 4 units on both left and right. Top and Bottom are not set
                // here.
                return new GridControl.CellMarginsInfo { Left = 4, Right = 4 };
            }
        }

        #endregion

        #region Value propers

        public GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                // Top and bottom pens are 0.25 wide and the right pen is 0.5, twice as wide, so
                // vertical lines between value cells are heavier than horizontal ones. No Left pen
                // is given.
                return new GridControl.CellBordersInfo
                           {
                               Top =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")),
                                           0.250),
                               Bottom =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.250),
                               Right =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.500)
                           };
            }
        }

        /// <summary>
        /// HoveringRecordCellForeground and SummaryRowForeground both forward here. Value text,
        /// hovered text and summary row text therefore share this one color definition.
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF383838"));
            }
        }

        public Brush ValueBackgroundBrush
        {
            get
            {
                // Returns the static Brushes.White instead of building a brush. WPF freezes the
                // brushes in that table, so it is shared by every caller and cannot be modified.
                return
                    Brushes.White;
            }
        }

        public GridControl.CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Only Left = 4 is set, unlike HeaderTextMargins, which pads both sides. Value
                // text therefore has no right padding from this object.
                return new GridControl.CellMarginsInfo
                           {
                               Left = 4
                           };
            }
        }

        public GridControl.GridFontInfo ValueFont
        {
            get
            {
                // Calibri at size 12, two points smaller than HeaderFont. SummaryRowFont forwards
                // here. Unlike the header and summary caption fonts, FontWeight is assigned
                // explicitly, as default(FontWeight).
                return new GridControl.GridFontInfo
                           {
                               FontFamily = new FontFamily("Calibri"),
                               FontSize = 12,
                               FontStretch = default(FontStretch),
                               FontStyle = default(FontStyle),
                               FontWeight = default(FontWeight),
                               TextDecorations = default(TextDecorationCollection),
                               Orientation = System.Windows.Controls.Orientation.Horizontal,
                           };
            }
        }

        public Brush SortWidgetBrush
        {
            // Same hex as RowHeaderForeground and ColumnOptionsButtonBackground. Each is written
            // out on its own, so changing one leaves the others as they are.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6E6D8F")); }
        }

        public Brush CurrentCellBorderBrush
        {
            // Forwards to InBuiltBlackBrush, so the current cell outline follows any change made
            // there.
            get { return InBuiltBlackBrush; }
        }

        public double CurrentCellBorderWidth
        {
            // Width 0.2 matches the 0.2-wide header border pens rather than the 0.25 and 0.5 value
            // cell pens.
            get { return 0.2; }
        }

        public Brush HighlightBrush
        {
            get
            {
                // An eight-digit hex string built into a fresh brush per read.
                // HighlightSelectionBackground below is a separate color.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7FC0D8F1"));
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Only six hex digits, where most colors here use eight. How the missing digits
                // are read is up to GridUtil.GetXamlConvertedValue.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A7CDF0"));
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                // Selected text uses InBuiltBlackBrush, so it stays black over the highlight
                // background.
                return
                    InBuiltBlackBrush;
            }
        }
        #endregion

        #region GroupArea Propers


        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Background of the area above the headers where columns are grouped; a new brush
                // is built each read.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF0F1F2"));
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                // Written as its own hex literal rather than through InBuiltBlackBrush, so edits
                // to that property leave this one unchanged.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
            }
        }

        public GridControl.GridFontInfo GroupHeaderFont
        {
            get
            {
                // Forwards to HeaderFont, so group headers use Calibri 14 and follow any change
                // made there.
                return HeaderFont;
            }
        }

        public GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                // Unlike HeaderCellBorders, all four sides get a 0.2-wide pen of the header border
                // hex, Left included, so each group cell is outlined on every side.
                return new GridControl.CellBordersInfo
                           {
                               Top =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")),
                                           0.200),
                               Bottom =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200),
                               Right =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200),
                               Left =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200)
                           };

            }
        }

        public GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness(1, 1, 2, 2) takes left, top, right, bottom, so the right and bottom
                // margins are twice the left and top.
                return new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                // Six hex digits, like HighlightSelectionBackground; the result depends on how
                // GridUtil.GetXamlConvertedValue reads the short form.
                return
                   new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                // Background for summary rows, built as a new SolidColorBrush on each read from a
                // six-digit hex string.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE7A2"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                // Converts the hex string straight to a Brush instead of wrapping a converted
                // Color in a SolidColorBrush. The filter button brushes use the same pattern.
                return
                    GridUtil.GetXamlConvertedValue<Brush>("#706F91");
            }
        }

        public GridControl.GridFontInfo SummaryCaptionFont
        {
            get
            {
                // Size 13, between ValueFont's 12 and HeaderFont's 14. Like HeaderFont, it leaves
                // FontWeight unassigned.
                return new GridControl.GridFontInfo
                           {
                               FontFamily = new FontFamily("Calibri"),
                               FontSize = 13,
                               FontStretch = default(FontStretch),
                               FontStyle = default(FontStyle),
                               TextDecorations = default(TextDecorationCollection),
                               Orientation = System.Windows.Controls.Orientation.Horizontal,
                           };
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                // Forwards to ValueForegroundBrush, so summary values are drawn in the same text
                // color as ordinary cells.
                return
                    ValueForegroundBrush;
            }
        }

        public GridControl.GridFontInfo SummaryRowFont
        {
            get
            {
                // Forwards to ValueFont, so summary values keep Calibri 12 and follow any change
                // made there.
                return ValueFont;
            }
        }
        #endregion

        #region RowHeader Propers

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Returns HeaderBackgroundBrush, as RowHeaderBackground does, so a selected row
                // header looks the same as an unselected one.
                return HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                // Shares its hex with SortWidgetBrush and ColumnOptionsButtonBackground, each
                // written out separately.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6E6D8F"));
            }
        }

        public Brush PlusMinusButtonBackground
        {

            get
            {
                // Two stops fill the row header's plus-minus button; the button hover, expanded
                // and caption-selected states use their own brushes above.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFF8FF"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFC0C8F0"), 1)
                                                                        });
                // x = 0.570556 at both ends keeps the gradient vertical, since x has no effect
                // when start and end share it. y runs from 0.0000258505 to 0.99999, nearly the
                // full 0 to 1 height.
                brush.StartPoint = new Point(0.570556, 0.0000258505);
                brush.EndPoint = new Point(0.570556, 0.99999);
                return brush;

            }

        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                // The glyph color for the row header plus-minus button, which is separate from the
                // #FF3F576F used by the other plus-minus states.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF304860"));
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // A solid border brush, unlike the gradient borders used by the expanded, hover
                // and caption-selected plus-minus states.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF90A8C0"));
            }
        }

        #endregion

        #region ColumnOptions Propers

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Two stops over nearly the full popup height. The axis runs from y = 0.016 to
                // 0.999, so thin bands at the top and bottom take the end colors through pad
                // spread.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFF9F9FA"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFDBDDE1"), 1)
                                                                        });
                brush.StartPoint = new Point(0.5, 0.016);
                brush.EndPoint = new Point(0.5, 0.999);
                return brush;

            }

        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                // Forwards to InBuiltBlackBrush, so popup text turns with that property.
                return InBuiltBlackBrush;
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                // Same hex as SortWidgetBrush and RowHeaderForeground, built into a new brush per
                // read.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6E6D8F"));
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                // The close button glyph also uses InBuiltBlackBrush.
                return
                    InBuiltBlackBrush;
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                // DragDropIndicatorBrush forwards here, so changing this hex also recolors the
                // drag-and-drop indicator.
                return
                    GridUtil.GetXamlConvertedValue<Brush>("#6E6D8F");
            }
        }
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                // Same hex as FilterButtonOuterBrush and FilterButtonHoverOuterBrush, each
                // converted separately.
                return
                    GridUtil.GetXamlConvertedValue<Brush>("#6F7074");
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return
                    GridUtil.GetXamlConvertedValue<Brush>("#6F7074");
            }
        }

        /// <summary>
        /// Uses the same hex string as FilterButtonInnerBrush, so the inner part of the filter
        /// button does not change on hover.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return
                    GridUtil.GetXamlConvertedValue<Brush>("#6E6D8F");
            }
        }
        /// <summary>
        /// Matches FilterButtonOuterBrush, so together with the inner brush the hovered filter
        /// button looks the same as the idle one.
        /// </summary>
        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return
                    GridUtil.GetXamlConvertedValue<Brush>("#6F7074");
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            // SystemColors.ControlDarkBrush follows the operating system's color settings, so this
            // is the one filter brush not fixed by a literal here.
            get { return SystemColors.ControlDarkBrush; }
        }

        #endregion

        #region Border Section Proper

        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only Top and Left pens, both 0.2 wide, for the corner header cell; Bottom and
                // Right are not set.
                return new GridControl.CellBordersInfo
                           {
                               Top =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")),
                                           0.200),
                               Left =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200),
                           };
            }
        }
        public GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Only a Top pen is given, so a nested header gets a single 0.2-wide line along
                // its upper edge.
                return new GridControl.CellBordersInfo
                           {
                               Top =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")),
                                           0.200),
                           };
            }
        }

        public GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Carries only a Left pen, the side HeaderCellBorders leaves unassigned.
                return new GridControl.CellBordersInfo
                           {
                               Left =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200),
                           };
            }
        }

        public GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Carries only a Right pen, the same side HeaderCellBorders already sets, with the
                // same hex and width.
                return new GridControl.CellBordersInfo
                           {
                               Right =
                                   new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7074")), 0.200),
                           };
            }
        }

        #endregion

        #region DragDrop Propers

        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Forwards to FilterButtonInnerBrush, so the indicator tracks any change to the
                // filter button's inner color.
                return
                     FilterButtonInnerBrush;

            }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                // Returns the static, frozen Brushes.Gray, shared by every caller.
                return
                   Brushes.Gray;
            }
        }

        #endregion

        #region Hovering

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // A fresh brush from the Colors table on each read, used behind a hovered record
                // cell. The text color stays ValueForegroundBrush.
                return
                    new SolidColorBrush(Colors.Chocolate);
            }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                // Hovered group caption cells get their own solid color, separate from the record
                // cell hover color.
                return
                    new SolidColorBrush(Colors.Yellow);
            }
        }

        #endregion

        #region OptionsMenu Proper

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Vertical two-stop gradient with the same y = 0.101 start as the plus-minus
                // brushes, so the top tenth is a flat band of the first color.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFF6FBFE"), 0),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFC3D8FE"), 1)
                                                                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stops are listed with 0.996 first, but placement follows offset, so the
                // offset 0 color is at the start of the axis.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFF7FBFD"), 0.996),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFC3D8FD"), 0)
                                                                        });
                // The axis runs from y = 0.155 to y = 1.328, a span of 1.173, and much of it lies
                // below the element. The bottom edge (y = 1) falls at (1 − 0.155) / 1.173 ≈ 0.72
                // of the gradient, so only about the first 72 percent of the blend is visible.
                brush.StartPoint = new Point(0.823, 0.155);
                brush.EndPoint = new Point(0.823, 1.328);
                return brush;

            }

        }

        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                // A solid outline shared by the hover and checked states of the options menu
                // entries.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));
            }
        }

        #endregion

        #region GroupCaption Proper

        public Brush RowBackground
        {
            get
            {
                // Creates the brush only on first read and returns that same stored instance
                // afterwards, unlike most getters here, which build a new brush per read. A caller
                // that modifies it changes it for every later reader, AlternateRowBackground
                // included.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return rowBackground;
            }
        }
        public Brush AlternateRowBackground
        {
            get
            {
                // On first read, this stores the instance returned by RowBackground, so both
                // fields then hold one brush and alternate rows match ordinary rows. Reading this
                // first also fills rowBackground through that call.
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = RowBackground;
                }

                return alternateRowBackground;

            }

        }

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // Background for a selected group caption, built anew from an eight-digit hex
                // string per read.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFBD69"));
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                // Text color paired with GroupCaptionSelectionBackground for a selected group
                // caption.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B"));
            }
        }
        #endregion

        #region CurrentCellSelection Propers

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Five stops. The ones at 0.298 and 0.304 are only 0.006 apart, making a sharp
                // step under a third of the way down. A short blend between 0.963 and 1 softens
                // the bottom edge.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                                                                        {
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFE8A567"), 0.006),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFA83D"), 0.298),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFF8D00"), 0.304),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFC551"), 0.963),
                                                                            new GradientStop(
                                                                                GridUtil.GetXamlConvertedValue<Color>
                                                                                    ("#FFFFBC35"), 1)
                                                                        });
                // The full-height vertical axis from y = 0 to 1 places every stop at its listed
                // offset within the cell.
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }

        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                // Text color for the current cell while it shows the gradient selection background
                // above.
                return
                    new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }

        #endregion

        #region Grid Proper

        public Brush GridBorderBrush
        {
            // Converts straight to a Brush from the hex string, with no separate SolidColorBrush
            // wrapper.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF707173"); }
        }

        public Thickness GridBorderThickness
        {
            // A uniform Thickness(1) sets the grid's outer border to one unit on all sides.
            get { return new Thickness(1); }
        }

        #endregion

        #region privates

        /// <summary>
        /// Holds the brush RowBackground creates on its first read; it stays null until then.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// After AlternateRowBackground's first read, this holds the same object as rowBackground.
        /// </summary>
        private Brush alternateRowBackground;
        #endregion

    }
}
