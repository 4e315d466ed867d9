/*
 * Supplies a fixed set of brushes, fonts, border pens, margins and thicknesses that a grid reads
 * through the two style interfaces this class implements. Most getters build a new object on each
 * read, either from hard-coded color strings converted by GridUtil.GetXamlConvertedValue or from
 * WPF's Brushes and Colors. Many members simply forward to another member, so changing a base
 * member such as HeaderBackgroundBrush, SortWidgetBrush or InBuiltBlackBrush also changes every
 * member that returns it. The only state is a lazily created row brush that RowBackground and
 * AlternateRowBackground end up sharing, and no call order is required.
 */
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    public class GridDataLegacyShinyBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Created on the first read of RowBackground and returned on every later read. Because it
        /// is an unfrozen WPF brush, it belongs to the thread that first read it.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Filled on the first read of AlternateRowBackground with the very instance held in
        /// rowBackground, not a copy, so both fields point at one brush.
        /// </summary>
        private Brush alternateRowBackground;
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so each read gets a new gradient and the row header
        /// always matches the column header.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Resolves through ValueForegroundBrush to InBuiltBlackBrush, so a hovered record cell's
        /// text keeps the same color as ordinary value text.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Builds a new SolidColorBrush from Colors.Black on every read, unlike Brushes.Black,
        /// which WPF hands out as one frozen shared instance. A caller may change the returned
        /// brush without affecting later reads of this member or of the several members that
        /// forward here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// The three expanded-button members build separate brushes from one identical color
        /// string. They are not linked, so editing one leaves the other two unchanged.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Vertical gradient from top (0) to bottom (1) in relative coordinates. The stops at 0.366
        /// and 0.406 are close together, so the color changes over only 4% of the height; on a
        /// 20-unit button that is 0.8 units, which reads as an edge rather than a blend.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9BCEF6"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4092DE"), 0.366),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1175D2"), 0.406),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C6"), 0.503),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.987), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF203F5A"), 1)
                }) { StartPoint = new System.Windows.Point(0.5, 0), EndPoint = new System.Windows.Point(0.5, 1) };
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF4D4C7"));
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Uses the same color string as the three expanded-button members, written out again
        /// rather than forwarded, so a change here does not carry over to them.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Eight-stop vertical gradient from top to bottom. The stops at 0.392 and 0.401 are only
        /// 0.009 apart, giving a near-hard break, and the lower half blends through three more
        /// stops before reaching the last one at 1.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.343),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.392),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.401),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF035DB0"), 0.608), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF559ACB"), 0.804),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF93D5FA"), 0.951),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC5E9FE"), 1)
                }) { StartPoint = new System.Windows.Point(0.5, 0), EndPoint = new System.Windows.Point(0.5, 1) };
            }
        }

        /// <summary>
        /// The last stop is at 0.973, not 1, so the bottom 2.7% of the area is padded with that
        /// stop's color, which is the default spread for a LinearGradientBrush.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.384),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.412),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.506),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.973),
                }) { StartPoint = new System.Windows.Point(0.5, 0), EndPoint = new System.Windows.Point(0.5, 1) };
            }
        }

        /// <summary>
        /// Uses the same color string as GridBorderBrush but wraps a converted Color in a
        /// SolidColorBrush instead of converting straight to a Brush, so the two are separate
        /// objects.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A"));
            }
        }

        /// <summary>
        /// Built once and then cached, unlike most members here. Every caller receives the same
        /// instance, so a change a caller makes to it, such as setting Color, shows up wherever
        /// RowBackground or AlternateRowBackground is used.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }

                return this.rowBackground;
            }
        }

        /// <summary>
        /// When the field is empty, it takes the RowBackground instance itself, creating that first
        /// if needed. The two properties therefore return one object, and alternate rows paint
        /// identically.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                {
                    this.alternateRowBackground = this.RowBackground;
                }

                return this.alternateRowBackground;
            }
        }

        /// <summary>
        /// PlusMinusButtonBorderBrush forwards here. The same color string also appears as a
        /// separate literal in the second stop of HeaderHoverBackgroundBrush.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5AA4E6"));
            }
        }

        /// <summary>
        /// One uniform Thickness of 0.5 device-independent units on all four sides.
        /// </summary>
        public System.Windows.Thickness HeaderInnerBorderThickness
        {
            get
            {
                return new System.Windows.Thickness(0.5);
            }
        }

        /// <summary>
        /// The gradient axis runs from y = -0.0430693 to y = 0.928826, so it starts slightly above
        /// the top and ends before the bottom; roughly the last 7% is padded with the final stop.
        /// The stops at 0.510964 and 0.511014 differ by 0.00005, which makes a hard step. On a
        /// 30-unit header the axis is about 30 / 0.9719 ≈ 30.9 units long, so the step spans about
        /// 0.0015 units. Three members forward here, and each gets its own new instance.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA1D5FC"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF61A5E4"), 0.357143), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2180DA"), 0.510964), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0260B8"), 0.511014), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF064B86"), 0.604396), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF143E68"), 1), 
                }) { StartPoint = new System.Windows.Point(0.5, -0.0430693), EndPoint = new System.Windows.Point(0.5, 0.928826) };
            }
        }

        /// <summary>
        /// Returns the shared, frozen Brushes.White, so a caller that tries to modify it gets an
        /// InvalidOperationException. HeaderHoverForegroundBrush and ColumnOptionsPopupForeground
        /// forward here, so header text keeps one color on hover.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Same stops and axis as HeaderBackgroundBrush, repeated as literals rather than
        /// forwarded, so editing only the header gradient does not change the filter popup.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA1D5FC"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF61A5E4"), 0.357143), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2180DA"), 0.510964), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0260B8"), 0.511014), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF064B86"), 0.604396), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF143E68"), 1), 
                }) { StartPoint = new System.Windows.Point(0.5, -0.0430693), EndPoint = new System.Windows.Point(0.5, 0.928826) };
            }
        }

        /// <summary>
        /// Shared, frozen Brushes.Black, not the per-read brush from InBuiltBlackBrush.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// The axis from y = -0.0511562 to y = 1.00518 slightly overshoots both edges, so the first
        /// and last stops fall just outside the area. The near-equal pair at 0.510964 and 0.511014
        /// gives the same hard step as the normal header background.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF94CBF5"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF5AA4E6"), 0.357143), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF016ACD"), 0.510964), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF035FB3"), 0.511014), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF599ECE"), 0.804396), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8CCDF4"), 1), 
                }) { StartPoint = new System.Windows.Point(0.5, -0.0511562), EndPoint = new System.Windows.Point(0.5, 1.00518) };
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Source for RowHeaderForeground, ColumnOptionsButtonBackground and
        /// FilterButtonInnerBrush, and through them for PlusMinusButtonForeground and
        /// DragDropIndicatorBrush. Changing this color string changes all five.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFDFA"));
            }
        }

        /// <summary>
        /// Builds a new GridFontInfo on each read, with every property set explicitly and
        /// TextDecorations left null. SummaryCaptionFont and SummaryRowFont forward here.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                return new GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = System.Windows.FontStretches.Normal,
                    FontStyle = System.Windows.FontStyles.Normal,
                    FontWeight = System.Windows.FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Four stops along an axis that ends at y = 0.825156, so roughly the bottom 17% is padded
        /// with the last stop's color.
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#509F9F9F"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#506B6B6B"), 0.249451), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#50A5A5A5"), 0.549451),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#50ABABAB"), 1), 
                }) { StartPoint = new System.Windows.Point(0.5, -0.00285119), EndPoint = new System.Windows.Point(0.5, 0.825156) };
            }
        }

        /// <summary>
        /// Converts a six-digit color string straight to a Brush through GridUtil instead of
        /// wrapping a converted Color. The same string is used for the value cell border pens.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#CBCFD2");
            }
        }

        /// <summary>
        /// Forwards to InBuiltBlackBrush, so it gets a fresh brush on each read.
        /// </summary>
        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Top and Right are 0.1 wide and Bottom is 0.3, while Left stays unset.
        /// FirstHeaderColumnBorder supplies a Left pen with the same color string and width.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA9AEB1")), 0.1),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5D5A51")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA8AB")), 0.1),
                };
            }
        }

        /// <summary>
        /// Sets only the family, a size of 14 and the weight; stretch, style, decorations and
        /// orientation keep whatever defaults GridFontInfo has. GroupHeaderFont forwards here.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
                    FontSize = 14,
                    FontWeight = System.Windows.FontWeights.Normal
                };
            }
        }

        /// <summary>
        /// Only Top and Bottom pens, each 0.15 wide, so this style gives value cells horizontal
        /// lines and no vertical separators.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#CBCFD2")), 0.15),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#CBCFD2")), 0.15)
                };
            }
        }

        /// <summary>
        /// The single source of the value text color: HoveringRecordCellForeground,
        /// SummaryCaptionForeground and SummaryRowForeground all forward here.
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public GridFontInfo GroupHeaderFont
        {
            get
            {
                return this.HeaderFont;
            }
        }

        /// <summary>
        /// Like HeaderCellBorders but with a Left pen as well, so each group cell draws all four
        /// edges.
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA9AEB1")), 0.1),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5D5A51")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA8AB")), 0.1),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA8AB")), 0.1)
                };
            }
        }

        /// <summary>
        /// System.Windows.Thickness takes left, top, right and bottom in that order, so this is 1
        /// on the left and top and 2 on the right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                return new CellMarginsInfo(new System.Windows.Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Shared, frozen Brushes.White. HighlightSelectionBackground forwards here, so a
        /// highlighted selection keeps the normal cell background.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Pads header text 4 units from both the left and right edges; Top and Bottom keep
        /// CellMarginsInfo's defaults.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                return new CellMarginsInfo
                {
                    Left = 4,
                    Right = 4
                };
            }
        }

        /// <summary>
        /// Only Left is set, so value text gets 4 units of left padding and this style forces none
        /// on the right.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new CellMarginsInfo
                {
                    Left = 4
                };
            }
        }

        /// <summary>
        /// The six-digit string is converted to a Color first and then wrapped, unlike
        /// GroupAreaBackgroundBrush, which converts straight to a Brush.
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#6A6A6A"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A1D5FC"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Forwards to SortWidgetBrush, and PlusMinusButtonForeground forwards here in turn.
        /// </summary>
        public Brush RowHeaderForeground
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9F9F9F"));
            }
        }

        /// <summary>
        /// A width in device-independent units, returned separately from CurrentCellBorderBrush.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                return 0.2;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                return this.ValueBackgroundBrush;
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// The axis runs upward, from y = 0.984 to y = 0.001, so offset 0 sits near the bottom and
        /// offset 1 near the top. The thin strips beyond each end are padded with the nearest stop.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF143E68"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA1D5FC"), 1), 
                }) { StartPoint = new System.Windows.Point(0.5, 0.984), EndPoint = new System.Windows.Point(0.5, 0.001) };
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }

        /// <summary>
        /// FilterButtonOuterBrush, ColumnOptionsButtonBorderBrush and FilterButtonHoverOuterBrush
        /// each convert the same string on their own, so the outer ring looks the same on hover
        /// unless one of them is edited.
        /// </summary>
        public Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#1564AF");
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#1564AF");
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#1564AF");
            }
        }

        /// <summary>
        /// Frozen, shared Brushes.White, so callers cannot modify it.
        /// </summary>
        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// The three PlusMinusButton members forward to the header background, the row header
        /// foreground and the header inner border, so the button follows those members.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                return this.RowHeaderForeground;
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return this.HeaderInnerBorder;
            }
        }

        /// <summary>
        /// Top and Left only, using the same color strings and widths as the header top pen and the
        /// first-column left pen.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA9AEB1")), 0.1),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA8AB")), 0.1)
                };
            }
        }

        /// <summary>
        /// A Top pen only, so nested headers get just the upper line from this style.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA9AEB1")), 0.1)
                };
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA8AB")), 0.1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA8AB")), 0.1)
                };
            }
        }

        /// <summary>
        /// Resolves through FilterButtonInnerBrush to SortWidgetBrush.
        /// </summary>
        public Brush DragDropIndicatorBrush
        {
            get
            {
                return this.FilterButtonInnerBrush;
            }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        /// <summary>
        /// Named WPF colors, each wrapped in a new, unfrozen brush on every read.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                return new SolidColorBrush(Colors.Chocolate);
            }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return new SolidColorBrush(Colors.Yellow);
            }
        }

        /// <summary>
        /// Same stops and axis as PlusMinusHoverButtonBackground, written out again rather than
        /// forwarded.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9BCEF6"), 0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4092DE"), 0.366), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1175D2"), 0.406),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C6"), 0.503),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.987), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF203F5A"), 1), 
                }) { StartPoint = new System.Windows.Point(0.5, 0), EndPoint = new System.Windows.Point(0.5, 1) };

            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// The first stop is at 0.023, so the top 2.3% is padded with its color. The stops at 0.41
        /// and 0.448 share one color string, giving a flat band between them, and the last stop at
        /// 0.938 leaves the bottom 6.2% padded.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAECEB"), 0.023), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBDBF"), 0.402),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), 0.41),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), 0.448), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF979CA0"), 0.456), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF74787B"), 0.938), 
                }) { StartPoint = new System.Windows.Point(0.5, 0), EndPoint = new System.Windows.Point(0.5, 1) };
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Converted straight to a Brush, so it is a different object from HeaderOptionsBorderBrush
        /// even though both use the same string.
        /// </summary>
        public Brush GridBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF3A3A3A");
            }
        }

        /// <summary>
        /// A uniform border of 1 unit on all sides, twice the HeaderInnerBorderThickness.
        /// </summary>
        public System.Windows.Thickness GridBorderThickness
        {
            get
            {
                return new System.Windows.Thickness(1);
            }
        }
    }
}
