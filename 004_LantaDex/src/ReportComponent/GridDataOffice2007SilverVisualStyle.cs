/*
 * Supplies the brushes, pens, fonts, margins and thicknesses that a grid control reads to paint
 * its headers, rows, cells, group and summary areas, buttons and popups, through the two
 * visual-style interfaces the class implements. Each value is built inside a getter, mostly from
 * hex colour strings passed through GridUtil.GetXamlConvertedValue. Nearly every read returns a
 * newly allocated object; the exceptions are the two row background brushes, which are cached in
 * fields, and the shared static WPF brushes. Many properties forward to others, so
 * HeaderBackgroundBrush, HeaderInnerBorder, HeaderFont, ValueFont, ValueForegroundBrush,
 * ValueCellBorders and FilterButtonInnerBrush act as roots, and a change to any of them reaches
 * several members. No call order is needed, and the class keeps no state besides the two lazily
 * filled fields.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One set of properties satisfies both interfaces. There is no constructor, so a new instance
    /// starts with both cached row brushes null and fills each one on its first read.
    /// </summary>
    public class GridDataOffice2007SilverVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
       #region Param

        /// <summary>
        /// Cache for RowBackground. It stays null until the first get; after that, every caller of
        /// this instance receives the same brush object, so changing its Color through one caller
        /// changes every row painted with it.
        /// </summary>
        private Brush rowBackground;

        /// <summary>
        /// Lazy cache for AlternateRowBackground. It is filled independently of rowBackground, so
        /// reading one property never creates the other brush.
        /// </summary>
        private Brush alternateRowBackground;

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, which builds a new gradient on each read, so row
        /// headers and column headers look alike but never share an instance.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        /// <summary>
        /// Hovered record text reuses the value-cell foreground, so hovering changes only the
        /// background (HoveringRecordCellBackground) and not the text colour.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return ValueForegroundBrush; }
        }

        /// <summary>
        /// Builds a new solid black brush on every read, unlike the frozen shared Brushes statics
        /// used elsewhere. ColumnOptionsPopupForeground and ColumnOptionsCloseButtonBrush both read
        /// through here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Brushes.Transparent is a frozen shared instance, so every read returns the same object
        /// and callers cannot modify it.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// The expanded state forwards to PlusMinusButtonBackground, which in turn forwards to
        /// HeaderBackgroundBrush, so an expanded button is painted with the header gradient.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return PlusMinusButtonBackground;
            }
        }

        /// <summary>
        /// The expanded border goes through PlusMinusButtonBorderBrush to HeaderInnerBorder;
        /// PlusMinusHoverButtonBorderBrush takes the same route.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return PlusMinusButtonForeground;
            }
        }

        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Four stops with a jump between offsets 0.499 and 0.507. Only 0.008 of the
                // gradient length separates those two colours, so the fill changes almost abruptly
                // at mid-height.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1),
                        });
                // StartPoint and EndPoint are relative to the painted element's bounding box by
                // default, so the gradient runs vertically from 10.1% of the height down to the
                // bottom. Above y = 0.101 the default Pad spread repeats the first stop's colour;
                // on a 20-pixel button, for example, the top 2.02 pixels are flat.
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                // Built separately from PlusMinusButtonForeground, so hovering swaps the glyph
                // colour instead of keeping the normal one.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // Uses the same four-stop pattern as the hover background, but the sharp step sits
                // between 0.304 and 0.31, only 0.006 apart, which places the break near the upper
                // third.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1),
                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                // A two-stop border gradient. Because the second stop is at 0.996, the last 0.4%
                // of the gradient range is padded with the final colour.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996),
                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                // Uses the same colour string as PlusMinusHoverButtonForeground, but the brush is
                // built separately, so editing one does not change the other.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // The stops are listed with the larger offset first. WPF places each stop by its
                // Offset value, so the fill still runs from the 0.056 colour near the top to the
                // 0.888 colour near the bottom. HeaderHoverBackgroundBrush repeats these exact
                // values.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCDDE1"), 0.888),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF9FAFC"), 0.056),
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
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCDDE1"), 0),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF9FAFC"), 1),
                        });
                // Uses the same two colours as the hover brush, but at offsets 0 and 1 and along
                // an inset axis from 4.5% to 98.8% of the height. Both ends share x = 0.659, so
                // the direction is still purely vertical.
                brush.StartPoint = new Point(0.659, 0.045);
                brush.EndPoint = new Point(0.659, 0.988);

                return brush;
            }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                // Uses the same colour string as HeaderCellBorders and GridBorderBrush, but each
                // of those builds its own object.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173"));
            }
        }

        public Brush RowBackground
        {
            get
            {
                // The first read creates the brush and stores it; later reads skip this branch and
                // return the stored instance.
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
                if (alternateRowBackground == null)
                {
                    // Cached in the same way as RowBackground. These two are the only brushes in
                    // the class that are reused across reads.
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF5F6F8"));
                }

                return alternateRowBackground;
            }
        }

        /// <summary>
        /// Root of PlusMinusButtonBorderBrush, and through it of the expanded and hover button
        /// borders, so changing this colour moves all three.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6"));
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness arguments are in left, top, right, bottom order: half a unit on each
                // side, a quarter unit at the top and a full unit at the bottom.
                return new Thickness(0.5, 0.25, 0.5, 1);
            }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Root for RowHeaderBackground, RowHeaderSelectionBackground and
                // PlusMinusButtonBackground. As in HeaderOptionsHoverBackground, the stops are
                // listed high offset first, but here the axis starts at the very top (y = 0)
                // instead of at 0.101.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDDDEE2"), 0.874),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFAFBFD"), 0.082),
                        });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush HeaderForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF303E7B"));
            }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Repeats HeaderBackgroundBrush's stops and axis instead of forwarding to it, so
                // editing the header gradient does not change the filter popup.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDDDEE2"), 0.874),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFAFBFD"), 0.082),
                        });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                // Uses the same colour string as HeaderForegroundBrush, but builds its own brush.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF303E7B"));
            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Identical in stops and axis to HeaderOptionsHoverBackground; the two are built
                // independently.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCDDE1"), 0.888),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF9FAFC"), 0.056),
                        });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            // Forwarding keeps header text the same colour while the header is hovered.
            get { return HeaderForegroundBrush; }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Each of the four sides gets its own Pen and brush, all 0.18 wide. A new
                // CellBordersInfo is built on every read, so a caller can alter the returned pens
                // without affecting later reads.
                return new CellBordersInfo
                           {
                               Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.18),
                               Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.18),
                               Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.18),
                               Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.18)
                           };
            }
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // FontWeight is not assigned here, unlike ValueFont, so it keeps whatever value
                // GridFontInfo gives it. TextDecorations null and Orientation 0 are set
                // explicitly. GroupHeaderFont forwards here.
                return new GridFontInfo
                           {                              
                                FontStretch = default(FontStretch),
                                FontStyle = default(FontStyle),
                                TextDecorations = null,
                                Orientation = 0, FontFamily = new FontFamily("Segoe UI Semibold"), FontSize = 12
                           };
            }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left and Right are assigned; Top and Bottom keep the CellMarginsInfo
                // defaults.
                return new CellMarginsInfo { Left = 4, Right = 4 };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Built like HeaderCellBorders (four separate 0.18-wide pens) but with a different
                // colour string. NestedHeaderCellBorder forwards here.
                return new CellBordersInfo
                           {
                               Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6")), 0.18),
                               Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6")), 0.18),
                               Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6")), 0.18),
                               Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6")), 0.18)
                           };
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // Root for HoveringRecordCellForeground and SummaryRowForeground. SortWidgetBrush,
                // HighlightSelectionForeground and CurrentCellSelectionForeground use the same
                // string but build their own brushes.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }

        public Brush ValueBackgroundBrush
        {
            // Brushes.White is WPF's shared frozen brush, so the same object is returned every
            // time.
            get { return Brushes.White; }
        }

        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Sets only a left margin; the other sides stay at the CellMarginsInfo defaults.
                return new CellMarginsInfo { Left = 4 };
            }
        }

        public GridFontInfo ValueFont
        {
            get
            {
                // Root for SummaryRowFont. It differs from SummaryCaptionFont only in assigning
                // FontWeight explicitly.
                return new GridFontInfo
                           {                           
                               TextDecorations = null,
                               Orientation = 0,
                               FontFamily = new FontFamily("Segoe UI"),
                               FontSize = 12.0,
                               FontStretch = default(FontStretch),
                               FontStyle = default(FontStyle),
                               FontWeight = default(FontWeight)
                           };
            }
        }

        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue <Color>("#FF485565"));
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFBB83D"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // Half the width of the uniform GridBorderThickness of 1.
                return 0.5;
            }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // Uses the same stops as PlusMinusHoverButtonBackground, but the axis starts at y
                // = 0 instead of 0.101, so there is no flat band at the top.
                LinearGradientBrush brush = new LinearGradientBrush(
                    new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1),
                        });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                // Identical to HoveringRecordCellBackground in stops and axis, but built as a
                // separate object.
                LinearGradientBrush brush = new LinearGradientBrush(
                   new GradientStopCollection()
                        {
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507),
                            new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1),
                        });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Six stops. The main colour change falls between 0.413 and 0.524, and the last
                // three stops crowd into the final 7.1% of the height (0.929 to 1).
                LinearGradientBrush brush = new LinearGradientBrush(
                   new GradientStopCollection()
                       {
                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEE"), 0),
                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE7B1"), 0.413),
                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFDCF4C"), 0.524),
                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE496"), 0.929),
                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFEDAF"), 0.976),
                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFDD88"), 1),
                        });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);

                return brush;
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFCFD2DB"));
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
            }
        }

        public GridFontInfo GroupHeaderFont
        {
            // Group headers forward to HeaderFont, so they share its family, size and unassigned
            // FontWeight.
            get { return HeaderFont; }
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // Same shape as HeaderCellBorders, but with pens 0.2 wide instead of 0.18.
                return new CellBordersInfo
                           {
                               Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.2),
                               Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.2),
                               Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.2),
                               Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF707173")), 0.2)
                           };
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Uses the CellMarginsInfo constructor that takes a Thickness instead of setting
                // the sides one by one: left 1, top 1, right 2, bottom 2.
                return new CellMarginsInfo(new Thickness(1, 1, 2,2));
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEEEFF3"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFBE292"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                // Converts the string straight to a Brush instead of building a SolidColorBrush
                // from a Color. The string matches HeaderForegroundBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF303E7B");
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                // Matches ValueFont except that FontWeight is left unassigned.
                return new GridFontInfo
                {
                    TextDecorations = null,
                    Orientation = 0,
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12.0,
                    FontStretch = default(FontStretch),
                    FontStyle = default(FontStyle)
                };
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
        }

        /// <summary>
        /// Selected row headers reuse the header gradient, so selection does not change their
        /// background.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderSelectionBackground { get { return this.HeaderBackgroundBrush; } }



        public System.Windows.Media.Brush RowHeaderForeground { get { return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF6E6D8F") ); } }



        /// <summary>
        /// Root of the plus-minus background chain; PlusMinusExpandedButtonBackground forwards
        /// here.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBackground { get { return this.HeaderBackgroundBrush; } }


        /// <summary>
        /// PlusMinusExpandedButtonForeground forwards here, while the hover and caption-selected
        /// states build their own brushes.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonForeground { get { return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF304860")); } }

        /// <summary>
        /// Forwards to HeaderInnerBorder; the expanded and hover border properties reach
        /// HeaderInnerBorder through this one.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBorderBrush { get { return this.HeaderInnerBorder; } }



        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get
            {
                var brush = new System.Windows.Media.LinearGradientBrush(
                                new System.Windows.Media.GradientStopCollection()
                                    {
                                        new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF9F9FA"), 0),
                                        new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFDBDDE1"), 1),
                                    });
                // A vertical two-stop gradient whose ends sit just inside the top (1.6%) and
                // bottom (99.9%) of the popup.
                brush.StartPoint = new System.Windows.Point(0.5, 0.016);
                brush.EndPoint = new System.Windows.Point(0.5, 0.999);

                return brush;
            }
        }

        public System.Windows.Media.Brush ColumnOptionsPopupForeground { get { return this.InBuiltBlackBrush; } }



        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get
            {
                var brush = new System.Windows.Media.LinearGradientBrush(
                                new System.Windows.Media.GradientStopCollection()
                                {
                                    new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFFFFF"), 0),
                                    new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFD6D6D6"), 1),
                                });
                // StartPoint and EndPoint differ in both x and y, so this gradient runs diagonally
                // from the upper left toward the lower right. FilterButtonInnerBrush repeats these
                // values.
                brush.StartPoint = new System.Windows.Point(0.168, 0.081);
                brush.EndPoint = new System.Windows.Point(0.603, 0.712);

                return brush;
            }
        }

        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                var brush = new System.Windows.Media.LinearGradientBrush(
                                new System.Windows.Media.GradientStopCollection()
                                {
                                    new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF7E7E7E"), 0),
                                    new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF3B3B3B"), 1),
                                });
                // The axis is nearly vertical, with x shifting only from 0.388 to 0.394.
                // FilterButtonOuterBrush repeats these values.
                brush.StartPoint = new System.Windows.Point(0.388, 0.196);
                brush.EndPoint = new System.Windows.Point(0.394, 0.762);
                
                return brush;
            }
        }
        
        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                // Forwards to InBuiltBlackBrush, so each read yields a new black brush.
                return this.InBuiltBlackBrush;
            }
        }

        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get
            {
                // Same stops and diagonal axis as ColumnOptionsButtonBackground.
                // DragDropIndicatorBrush forwards here.
                var brush = new System.Windows.Media.LinearGradientBrush(
                                new System.Windows.Media.GradientStopCollection()
                                {
                                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0),
                                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1),
                                });
                brush.StartPoint = new System.Windows.Point(0.168, 0.081);
                brush.EndPoint = new System.Windows.Point(0.603, 0.712);
                
                return brush;
            }
        }

        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get
            {
                var brush = new System.Windows.Media.LinearGradientBrush(
                                new System.Windows.Media.GradientStopCollection()
                                {
                                    new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF7E7E7E"), 0),
                                    new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF3B3B3B"), 1),
                                });
                brush.StartPoint = new System.Windows.Point(0.388, 0.196);
                brush.EndPoint = new System.Windows.Point(0.394, 0.762);

                return brush;
            }
        }
        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                // Converts the string straight to a Brush, whereas the normal-state inner and
                // outer filter brushes are gradients.
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#6E6D8F");
            }
        }
        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#6F7074");
            }
        }
        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get
            {
                // SystemColors.ControlDarkBrush follows the Windows system colour scheme, so this
                // colour is not fixed by the style.
                return System.Windows.SystemColors.ControlDarkBrush;
            }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only Left is set, with a pen 1 wide instead of the 0.18 used by ordinary header
                // borders; the other three sides keep the CellBordersInfo defaults.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6")), 1)
                };
            }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            // Nested headers forward to ValueCellBorders, so they are bordered like value cells
            // rather than like headers.
            get { return this.ValueCellBorders; }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only a 1-wide Left pen is set; the other sides keep the CellBordersInfo
                // defaults.
                return new CellBordersInfo
                {
                    Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF3F3F3")), 1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Only a 1-wide Right pen is set; the other sides keep the CellBordersInfo
                // defaults.
                return new CellBordersInfo
                {
                    Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFC6C6C6")), 1)
                };
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            get
            {
                // The drag indicator forwards here, so it shares the filter button's diagonal
                // gradient.
                return this.FilterButtonInnerBrush;
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get
            {
                // Brushes.Gray is a frozen shared WPF instance.
                return Brushes.Gray;
            }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFBD69"));
            }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF303E7B"));
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                // Same offsets as HighlightSelectionBackground except that the fourth stop is at
                // 0.887 instead of 0.929; the colour strings differ.
                var brush = new System.Windows.Media.LinearGradientBrush(
                   new System.Windows.Media.GradientStopCollection()
                        {
                            new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFFBEE"), 0),
                            new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF3D58F"), 0.413),
                            new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF1B634"), 0.524),
                            new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF7D14A"), 0.887),
                            new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFBD88B"), 0.976),
                            new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFDD88"), 1),
                        });
                brush.StartPoint = new System.Windows.Point(0.5, 0);
                brush.EndPoint = new System.Windows.Point(0.5, 1);

                return brush;
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF485565"));
            }
        }

        public System.Windows.Media.Brush GridBorderBrush
        {
            get
            {
                // Converts the string directly to a Brush. The string matches the one used by
                // HeaderCellBorders and HeaderOptionsBorderBrush.
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#FF707173");
            }
        }

        public System.Windows.Thickness GridBorderThickness
        {
            get
            {
                // The single-argument Thickness sets all four sides to 1.
                return new System.Windows.Thickness(1);
            }
        }


       #endregion
    }
}
