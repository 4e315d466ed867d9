/*
 * Supplies a fixed dark color scheme for a data grid through read-only properties that return
 * brushes, pens, fonts, margins and thicknesses. Most getters build a new object on every read, so
 * callers get independent instances and two reads of one property never compare equal by
 * reference. The two row background properties keep one instance, and the Brushes and SystemColors
 * members return shared framework brushes. Many properties simply forward to others, so editing a
 * source property changes every member that reads it. No call order is required.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Implements both visual style interfaces, so one instance can be passed wherever either
    /// interface is expected and both read the same property values.
    /// </summary>
    public class GridDataLegacyBlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Stays null until RowBackground is first read, then holds the brush that every later read
        /// returns.
        /// </summary>
        private Brush rowBackground;

        /// <summary>
        /// Filled on the first read of AlternateRowBackground with the object RowBackground holds,
        /// so both properties end up returning one shared brush instance.
        /// </summary>
        private Brush alternateRowBackground;

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, which builds a fresh gradient on each read, so row
        /// headers match column headers and follow any change made there.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        /// <summary>
        /// Resolves through ValueForegroundBrush to InBuiltBlackBrush, giving a new black
        /// SolidColorBrush on every read.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        /// <summary>
        /// Creates a new SolidColorBrush on each read instead of returning the shared, frozen
        /// Brushes.Black, so a caller may change the returned brush without affecting other users
        /// of this style.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // The offsets 0.304 and 0.31 are only 0.006 apart, which gives an almost hard edge
                // between the second and third colors at about 30 percent along the gradient axis.
                // The first stop at 0.012 leaves a thin band at the start in its flat color.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 
                                0.012), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 
                                0.304), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 
                                0.31), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 
                                1)
                        });
                // With the default relative mapping mode these points are fractions of the painted
                // element's bounding box, so the gradient runs straight down from 10.1 percent of
                // the height to the bottom edge. The strip above the start is padded with the
                // first color. For a 20-pixel-high button the gradient begins about 2 pixels below
                // the top.
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                // The same two-stop vertical blend appears unchanged in
                // PlusMinusHoverButtonBorderBrush and PlusMinusCaptionSelectedButtonBorderBrush,
                // and each of the three getters builds its own copy.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 
                                0.996)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            // Same color as the hover and caption-selected foregrounds, but each property creates
            // a separate brush.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Stops at 0.499 and 0.507 sit 0.008 apart, which splits the button into upper and
                // lower halves with a near-sharp color change at the middle.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 
                                0.022), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 
                                0.499), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 
                                0.507), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 
                                1)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 
                                0.996)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // Identical stops and points to PlusMinusExpandedButtonBackground, so a selected
                // caption button looks the same as an expanded one. Editing one getter does not
                // change the other.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 
                                0.012), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 
                                0.304), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 
                                0.31), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 
                                1)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 
                                0.996)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Two-stop vertical blend with the same 0.101 start point as the plus-minus
                // buttons, so the top tenth of the area shows the first color flat.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 
                                1)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.101);
                brush.EndPoint = new System.Windows.Point(  0.5, 1);
                return brush;
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // Stops are placed by their Offset values, not by list order. The color at the
                // start point is therefore the second entry, at offset 0, and the first entry sits
                // at 0.996.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 
                                0.996), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 
                                0)
                        });
                // The end point lies below the bottom of the box, so only part of the gradient is
                // visible. The bottom edge falls at (1 − 0.155) / (1.328 − 0.155) ≈ 0.72 along the
                // axis, and the color at 0.996 is never fully reached inside the element.
                brush.StartPoint = new System.Windows.Point(  0.823, 0.155);
                brush.EndPoint = new System.Windows.Point(  0.823, 1.328);
                return brush;
            }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")); }
        }

        public Brush RowBackground
        {
            get
            {
                // Lazy creation: the first read allocates the brush and every later read returns
                // that same object. Any change a caller makes to it therefore shows up wherever
                // RowBackground or AlternateRowBackground is used.
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA39D99"));
                }

                return this.rowBackground;
            }
        }

        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                {
                    // Takes the reference held by RowBackground, creating that brush first if
                    // needed. Alternate rows therefore receive the very same instance as ordinary
                    // rows.
                    this.alternateRowBackground = this.RowBackground;
                }

                return this.alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder
        {
            // In the XAML color syntax a six-digit value carries no alpha byte and is read as
            // fully opaque.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#55371F")); }
        }

        public Thickness HeaderInnerBorderThickness
        {
            // Uniform half-unit thickness on all four sides.
            get { return new Thickness(0.5); }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // RowHeaderBackground and RowHeaderSelectionBackground forward here.
                // FilterPopupBackgroundBrush and PlusMinusButtonBackground repeat the same two
                // stops.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF2A2A2A"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 
                                1)
                        });
                // Start and end sit just inside the top and bottom edges, at about 2.8 and 95.1
                // percent of the height, so thin bands at both edges take the flat end colors.
                brush.StartPoint = new System.Windows.Point(  0.5, 0.0280268);
                brush.EndPoint = new System.Windows.Point(  0.5, 0.951414);
                return brush;
            }
        }

        public Brush HeaderForegroundBrush
        {
            // Returns the framework's shared predefined brush, which is frozen and cannot be
            // modified by callers. HeaderHoverForegroundBrush and GroupAreaForegroundBrush forward
            // here.
            get { return Brushes.WhiteSmoke; }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Same stops and points as HeaderBackgroundBrush, kept as a separate copy so the
                // popup can be restyled independently.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF2A2A2A"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 
                                1)
                        });
                brush.StartPoint = new System.Windows.Point(  0.5, 0.0280268);
                brush.EndPoint = new System.Windows.Point(  0.5, 0.951414);
                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF343434"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 
                                1)
                        });
                // The end point lies above the start, so the gradient runs upward. Offset 0 sits
                // at about 23.9 percent of the height, and offset 1 sits just above the top edge.
                // Everything below the start point is padded with the offset-0 color, and the top
                // edge falls at 0.239 / (0.239 + 0.0187) ≈ 0.93 along the axis.
                brush.StartPoint = new System.Windows.Point(  0.5, 0.238967);
                brush.EndPoint = new System.Windows.Point(  0.5, -0.0186828);
                return brush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        public Brush SortWidgetBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA0571D")); }
        }

        public GridControl.GridFontInfo ValueFont
        {
            // Body text font at size 12 in Segoe UI. SummaryCaptionFont and SummaryRowFont forward
            // here, and each read creates a new instance.
            get { return new GridControl.GridFontInfo { FontFamily = new System.Windows.Media.FontFamily("Segoe UI"), FontSize = 12, FontWeight = FontWeights.Normal }; }
        }

        public Brush HighlightBrush
        {
            get
            {
                // The leading byte 0x78 in each color is alpha, 120 of 255 (about 47 percent), so
                // the highlight is translucent and the cell content beneath stays visible. The
                // lighter middle stop at 0.5 makes the band brightest in the center.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#78FCFCFC"), 
                                0.5), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 
                                1)
                        });
                // Start and end extend slightly beyond the top and bottom edges, so a few percent
                // of the blend is trimmed at each end.
                brush.StartPoint = new System.Windows.Point(  0.5, -0.0606109);
                brush.EndPoint = new System.Windows.Point(  0.5, 1.03035);
                return brush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            // Converted directly to a Brush rather than a Color. The same RGB value appears in
            // ColumnOptionsPopupForeground, written there as 202, 202, 216.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#CACAD8"); }
        }

        public Brush GroupAreaForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        public GridControl.CellBordersInfo HeaderCellBorders
        {
            // A single Pen of width 0.3 applies to all sides. GroupCellBorders forwards here, so
            // group cells share this outline.
            get { return new GridControl.CellBordersInfo { All = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3) }; }
        }

        public GridControl.GridFontInfo HeaderFont
        {
            // Size 14 against 12 for values. GroupHeaderFont forwards here.
            get { return new GridControl.GridFontInfo { FontFamily = new System.Windows.Media.FontFamily("Segoe UI"), FontSize = 14, FontWeight = FontWeights.Normal }; }
        }

        public GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                // Only the top and bottom pens are set, and left and right stay unset.
                return new GridControl.CellBordersInfo
                           {
                               Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.15), 
                               Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.15)
                           };
            }
        }

        public Brush ValueForegroundBrush
        {
            get { return this.InBuiltBlackBrush; }
        }

        public GridControl.GridFontInfo GroupHeaderFont
        {
            get { return HeaderFont; }
        }

        public GridControl.CellBordersInfo GroupCellBorders
        {
            get { return this.HeaderCellBorders; }
        }

        public GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            // Thickness arguments run left, top, right, bottom, so the margin is 1 on the left and
            // top and 2 on the right and bottom.
            get { return new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
        }

        public Brush ValueBackgroundBrush
        {
            // Six-digit form of the RowBackground color, so it renders identically but as a
            // separate, uncached brush. HighlightSelectionBackground builds the same value.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A39D99")); }
        }

        public GridControl.CellMarginsInfo HeaderTextMargins
        {
            // Only Left is set, so header text is indented 12 units against 4 for value text.
            get { return new GridControl.CellMarginsInfo { Left = 12 }; }
        }

        public GridControl.CellMarginsInfo ValueTextMargins
        {
            get { return new GridControl.CellMarginsInfo { Left = 4 }; }
        }

        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")); }
        }

        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A0571D")); }
        }

        public Brush SummaryCaptionForeground
        {
            get { return Brushes.WhiteSmoke; }
        }

        public GridControl.GridFontInfo SummaryCaptionFont
        {
            get { return this.ValueFont; }
        }

        public Brush SummaryRowForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        public GridControl.GridFontInfo SummaryRowFont
        {
            get { return this.ValueFont; }
        }

        public Brush RowHeaderSelectionBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA0571D")); }
        }

        public Brush CurrentCellBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")); }
        }

        public double CurrentCellBorderWidth
        {
            // Thinner than the 0.3 pens used for header borders.
            get { return 0.2; }
        }

        public Brush HighlightSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A39D99")); }
        }

        public Brush HighlightSelectionForeground
        {
            get { return this.InBuiltBlackBrush; }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF1A1A1A"), 
                                0), 
                            new GradientStop(
                                GridUtil.GetXamlConvertedValue<Color>("#FF1A1A1A"), 
                                1)
                        });
                // Both stops share one color, so the popup paints as a single flat color despite
                // using a gradient, and the start and end points have no visible effect.
                brush.StartPoint = new System.Windows.Point(  0.5, 0.016);
                brush.EndPoint = new System.Windows.Point(  0.5, 0.999);
                return brush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            // The channel values 202, 202, 216 are hex CA, CA, D8, the color used by
            // GroupAreaBackgroundBrush.
            get { return new SolidColorBrush(Color.FromArgb(255, 202, 202, 216)); }
        }

        public Brush ColumnOptionsButtonBackground
        {
            // The channel values 160, 87, 29 are hex A0, 57, 1D. SortWidgetBrush,
            // SummaryRowBackground, RowHeaderForeground and the filter button brushes use the same
            // accent color.
            get { return new SolidColorBrush(Color.FromArgb(255, 160, 87, 29)); }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get { return new SolidColorBrush(Color.FromArgb(255, 160, 87, 29)); }
        }

        public Brush FilterButtonInnerBrush
        {
            // DragDropIndicatorBrush forwards here, so changing this color also changes the
            // drag-drop indicator.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#A0571D"); }
        }

        public Brush FilterButtonOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#A0571D"); }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#A0571D"); }
        }

        /// <summary>
        /// On hover the filter button switches from the accent color to the row background color.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#A39D99"); }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#A39D99"); }
        }

        public Brush FilterButtonAppliedBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Same dark stops as HeaderBackgroundBrush, but the blend spans about 6 to 91
                // percent of the height.
                LinearGradientBrush brush =
                    new LinearGradientBrush(
                        new GradientStopCollection
                            {
                                new GradientStop(
                                    GridUtil.GetXamlConvertedValue<Color>("#FF2A2A2A"), 
                                    0), 
                                new GradientStop(
                                    GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 
                                    1)
                            });
                brush.StartPoint = new System.Windows.Point(  0.500001, 0.0597219);
                brush.EndPoint = new System.Windows.Point(  0.500001, 0.911631);
                return brush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA0571D")); }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF454545")); }
        }

        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only the top and left pens are set. NestedHeaderCellBorder,
                // FirstHeaderColumnBorder and LastHeaderColumnBorder each set a single side, with
                // the same color and width.
                return new GridControl.CellBordersInfo
                           {
                               Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3), 
                               Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3)
                           };
            }
        }

        public GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new GridControl.CellBordersInfo { Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3) };
            }
        }

        public GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo
                           {
                               Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3)
                           };
            }
        }

        public GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo
                           {
                               Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3)
                           };
            }
        }

        public Brush DragDropIndicatorBrush
        {
            get { return this.FilterButtonInnerBrush; }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        /// <summary>
        /// Returns a new SolidColorBrush per read, while the selection brushes below return shared,
        /// frozen framework brushes.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get { return new SolidColorBrush(Colors.Chocolate); }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(Colors.Yellow); }
        }

        public Brush GroupCaptionSelectionBackground
        {
            get { return Brushes.BlanchedAlmond; }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return Brushes.Green; }
        }

        public Brush CurrentCellSelectionBackground
        {
            get { return Brushes.Yellow; }
        }

        public Brush CurrentCellSelectionForeground
        {
            get { return Brushes.Brown; }
        }

        public Brush GridBorderBrush
        {
            // Reads the system window frame color through SystemColors instead of a fixed value,
            // so it follows the operating system theme.
            get { return SystemColors.WindowFrameBrush; }
        }

        public Thickness GridBorderThickness
        {
            // One unit on every side.
            get { return new Thickness(1); }
        }
    }
}
