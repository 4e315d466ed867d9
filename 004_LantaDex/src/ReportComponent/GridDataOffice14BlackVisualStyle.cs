/*
 * Supplies a grid's look as read-only properties: brushes, pens, fonts, thicknesses and margins,
 * read through IGridDataVisualStyle and IGridDataNestedVisualStyle. Most getters build a fresh
 * SolidColorBrush, LinearGradientBrush, Pen or GridFontInfo on every read from hex colour strings
 * passed to GridUtil.GetXamlConvertedValue, so each caller gets its own object. A few return
 * shared static Brushes members instead. Many properties call other getters, so editing a base
 * property such as HeaderBackgroundBrush or HeaderInnerBorder also restyles everything that
 * forwards to it. Only RowBackground and AlternateRowBackground keep state, and no call order is
 * needed.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One object serves both interfaces; no getter branches on which interface it is read through.
    /// </summary>
    public class GridDataOffice14BlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, which builds a new gradient per read, so the row
        /// header gets its own instance rather than the one the column headers hold.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        /// <summary>
        /// Hovered record text reuses the selection foreground, so changing
        /// HighlightSelectionForeground recolours both.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return HighlightSelectionForeground; }
        }

        /// <summary>
        /// Creates a new black brush on each read instead of returning the shared Brushes.Black;
        /// ColumnOptionsPopupForeground and ColumnOptionsCloseButtonBrush both go through here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        /// <summary>
        /// Brushes.Transparent is a shared frozen brush, so a caller that tries to modify it gets
        /// an exception rather than changing it for every other user.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get { return Brushes.Transparent; }
        }

        /// <summary>
        /// The three expanded-state getters forward to the plain button properties, so expanded and
        /// collapsed buttons look the same unless these getters change.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get { return PlusMinusButtonBackground; }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return PlusMinusButtonBorderBrush; }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get { return PlusMinusButtonForeground; }
        }

        /// <summary>
        /// The same colour string appears here and in PlusMinusHoverButtonForeground; editing one
        /// leaves the other unchanged.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A")); }
        }

        /// <summary>
        /// Calls the hover background getter, so border and fill share a colour but are separate
        /// brush objects.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return PlusMinusHoverButtonBackground; }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A")); }
        }

        /// <summary>
        /// Selected caption background and foreground use one colour string; the border uses a
        /// different one.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525")); }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // The gradient pads outside its stops, so everything before offset 0.134 takes the
                // first colour and everything after 0.768 takes the second.
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"), 0.134),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE0E0E0"), 0.768)
                }))
                {
                    // Both points share x = 0.5, so the axis runs straight down from 10.1% of the
                    // height; offset 0.134 lands at y ≈ 0.101 + 0.134 × 0.899 ≈ 0.221 and offset
                    // 0.768 at ≈ 0.791.
                    StartPoint = new Point(0.5, 0.101),
                    EndPoint = new Point(0.5, 1)
                };
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDEDEDE"), 0.096),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9E9E9"), 0.892)
                }))
                {
                    // Start and end differ in both x and y, from (0.814, 0.101) to (0.794, 0.813),
                    // so the axis leans slightly instead of running straight down.
                    StartPoint = new Point(0.814, 0.101),
                    EndPoint = new Point(0.794, 0.813)
                };
            }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")); }
        }

        /// <summary>
        /// Cached brushes for RowBackground and AlternateRowBackground; each stays null until its
        /// getter first runs.
        /// </summary>
        private Brush alternateRowBackground;
        private Brush rowBackground;

        public Brush RowBackground
        {
            get
            {
                // default(Brush) is null for a reference type, so the brush is created on the
                // first read only; later reads return that same instance, and any change a caller
                // makes to it is seen by every later reader.
                if (rowBackground == default(Brush))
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
                // Same lazy pattern and same colour string as RowBackground, so alternating rows
                // look identical unless one string changes; the two fields still hold distinct
                // objects.
                if (alternateRowBackground == default(Brush))
                {
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")); }
        }

        /// <summary>
        /// Thickness takes left, top, right, bottom, so the bottom edge at 0.5 is twice as thick as
        /// the other three at 0.25.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get { return new Thickness(0.25, 0.25, 0.25, 0.5); }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Each side gets its own Pen and brush, all 0.18 wide, so changing one side's pen
                // later leaves the others alone.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.18),
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.18),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.18),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.18)
                };
            }
        }

        /// <summary>
        /// Base gradient that RowHeaderBackground, RowHeaderSelectionBackground and
        /// PlusMinusButtonBackground forward to, and through the last one
        /// PlusMinusExpandedButtonBackground too; edits here restyle all of them.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0.08),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 0.936)
                }))
                {
                    // Start and end share x = 0.032, so the axis is vertical; offset 0.08 lands at
                    // y ≈ 0.066 + 0.08 × 0.891 ≈ 0.137 of the height.
                    StartPoint = new Point(0.032, 0.066),
                    EndPoint = new Point(0.032, 0.957)
                };
            }
        }

        public Brush HeaderForegroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF363636")); }
        }

        /// <summary>
        /// Same stops and points as HeaderBackgroundBrush, but written out rather than forwarded,
        /// so the two must be edited separately to stay alike.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0.08),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 0.936)
                }))
                {
                    StartPoint = new Point(0.032, 0.066),
                    EndPoint = new Point(0.032, 0.957)
                };
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF363636")); }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 0.069),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0.931)
                }))
                {
                    // The stop colours are those of HeaderBackgroundBrush swapped, so hover draws
                    // the header gradient reversed along an axis leaning slightly from x 0.789 to
                    // 0.779.
                    StartPoint = new Point(0.789, 0.014),
                    EndPoint = new Point(0.779, 0.987)
                };
            }
        }

        /// <summary>
        /// Forwards to HeaderForegroundBrush, so header text keeps its colour while hovered.
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get { return HeaderForegroundBrush; }
        }

        public Brush SortWidgetBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")); }
        }

        public Brush CurrentCellBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF313131")); }
        }

        public double CurrentCellBorderWidth
        {
            get { return 0.5; }
        }

        /// <summary>
        /// FontWeight is assigned here, unlike HeaderFont and SummaryCaptionFont; SummaryRowFont
        /// forwards to this getter.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontWeight = FontWeights.Normal,
                    FontSize = 12,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// The axis runs from y 0 to 1 at fixed x 0.5, so offsets map straight to height: the
        /// second stop sits 59.8% of the way down.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7D7D7D"), 0.04),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4F4F4F"), 0.598),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF555555"), 0.879),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6B6B6B"), 0.984)
                }))
                {
                    StartPoint = new Point(0.5, 0),
                    EndPoint = new Point(0.5, 1)
                };
            }
        }

        /// <summary>
        /// Same stops and points as HoveringRecordCellBackground but written out separately, so
        /// editing only one lets them drift apart.
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7D7D7D"), 0.04),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4F4F4F"), 0.598),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF555555"), 0.879),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6B6B6B"), 0.984)
                }))
                {
                    StartPoint = new Point(0.5, 0),
                    EndPoint = new Point(0.5, 1)
                };
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF5B5B5B"), 0.043),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF484848"), 0.399),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF505050"), 0.745),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6B6B6B"), 0.973)
                }))
                {
                    // The axis starts at y 0.052, so the first stop lands at about 0.052 + 0.043 ×
                    // 0.948 ≈ 0.093, and the top 9.3% of the area is flat first-stop colour.
                    StartPoint = new Point(0.5, 0.052),
                    EndPoint = new Point(0.5, 1)
                };
            }
        }

        /// <summary>
        /// New brush per read; HoveringRecordCellForeground forwards here.
        /// </summary>
        public Brush HighlightSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Group area colours come from shared static Brushes members, unlike most getters here,
        /// which build new brushes.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get { return Brushes.Gray; }
        }

        public Brush GroupAreaForegroundBrush
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// No FontWeight is assigned, so the weight stays at whatever GridFontInfo holds by
        /// default; GroupHeaderFont forwards here.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontSize = 12,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Pens are 0.2 wide, slightly above the 0.18 of HeaderCellBorders; NestedHeaderCellBorder
        /// forwards here, so nested headers draw value-cell borders.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.2),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.2),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.2),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 0.2)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C6D6F")); }
        }

        public GridFontInfo GroupHeaderFont
        {
            get { return HeaderFont; }
        }

        /// <summary>
        /// Width 1 on all four sides, five times the 0.2 value-cell pen width.
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1)
                };
            }
        }

        /// <summary>
        /// Passes left 1, top 1, right 2, bottom 2 to the CellMarginsInfo constructor, so the right
        /// and bottom margins are double the left and top.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get { return new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0)); }
        }

        public Brush ValueBackgroundBrush
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// The object initializer sets only Left and Right to 4; the other sides keep
        /// CellMarginsInfo's defaults.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get { return new CellMarginsInfo { Left = 4, Right = 4 }; }
        }

        /// <summary>
        /// Only Left is set, so value text gets a left inset of 4 and no right inset assigned,
        /// unlike header text.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get { return new CellMarginsInfo { Left = 4 }; }
        }

        public Brush SummaryCaptionBackground
        {
            get { return Brushes.Gray; }
        }

        /// <summary>
        /// Converts the string straight to a Brush instead of building a SolidColorBrush from a
        /// Color; SummaryCaptionForeground and GridBorderBrush do the same.
        /// </summary>
        public Brush SummaryRowBackground
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF3B3B3B"); }
        }

        public Brush SummaryCaptionForeground
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFFFF"); }
        }

        /// <summary>
        /// Same settings as ValueFont except that FontWeight is not assigned.
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontSize = 12,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        public Brush SummaryRowForeground
        {
            get { return Brushes.White; }
        }

        public GridFontInfo SummaryRowFont
        {
            get { return ValueFont; }
        }

        public Brush RowHeaderSelectionBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")); }
        }

        public Brush PlusMinusButtonBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Forwards to HeaderInnerBorder, so the plus/minus border matches the header inner border
        /// and follows any change to it.
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get { return HeaderInnerBorder; }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDFDFDF"), 1)
                }))
                {
                    // Offsets 0 and 1 with the axis running from y 0.016 to 0.999, so the blend
                    // covers almost the whole height.
                    StartPoint = new Point(0.5, 0.016),
                    EndPoint = new Point(0.5, 0.999)
                };
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get { return InBuiltBlackBrush; }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1)
                }))
                {
                    // Same stops and points as FilterButtonInnerBrush; the axis from (0.168,
                    // 0.081) to (0.603, 0.712) runs down and to the right.
                    StartPoint = new Point(0.168, 0.081),
                    EndPoint = new Point(0.603, 0.712)
                };
            }
        }

        /// <summary>
        /// Matches FilterButtonOuterBrush value for value; each gets its own instance.
        /// </summary>
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7E7E7E"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"), 1)
                }))
                {
                    StartPoint = new Point(0.388, 0.196),
                    EndPoint = new Point(0.394, 0.762)
                };
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get { return InBuiltBlackBrush; }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1)
                }))
                {
                    StartPoint = new Point(0.168, 0.081),
                    EndPoint = new Point(0.603, 0.712)
                };
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7E7E7E"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"), 1)
                }))
                {
                    StartPoint = new Point(0.388, 0.196),
                    EndPoint = new Point(0.394, 0.762)
                };
            }
        }

        /// <summary>
        /// Unlike most strings here, these two are six digits long with no leading alpha pair.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#B2B2B2"); }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#000000"); }
        }

        public Brush FilterButtonAppliedBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        /// <summary>
        /// Only the Left pen is assigned; the other sides keep whatever CellBordersInfo defaults
        /// to.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1)
                };
            }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get { return ValueCellBorders; }
        }

        /// <summary>
        /// Uses a colour string found nowhere else in the class, while LastHeaderColumnBorder uses
        /// the #FF3B3B3B shared by most borders.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE0E1E2")), 1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B")), 1)
                };
            }
        }

        /// <summary>
        /// Forwards to FilterButtonInnerBrush, so the drop indicator gets a fresh copy of the
        /// filter button's inner gradient.
        /// </summary>
        public Brush DragDropIndicatorBrush
        {
            get { return FilterButtonInnerBrush; }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        /// <summary>
        /// New solid brushes per read, separate from the gray group-area colours.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA9C1DE")); }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF21272D")); }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Stops at 0 and 0.026 make a thin band at the top: on a 20-unit-high cell the
                // first blend spans about 0.5 units before the long run to offset 1.
                return new LinearGradientBrush(new GradientStopCollection(new[]
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF434343"), 0.026),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF424242"), 1)
                }))
                {
                    StartPoint = new Point(0.5, 0),
                    EndPoint = new Point(0.5, 1)
                };
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Converted straight to a Brush, like SummaryRowBackground, using the colour string shared
        /// by most borders here.
        /// </summary>
        public Brush GridBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF3B3B3B"); }
        }

        /// <summary>
        /// Thickness(1) sets all four sides to 1.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get { return new Thickness(1); }
        }
    }
}
