/*
 * Supplies a fixed set of brushes, pens, fonts, margins and thicknesses that a grid can read
 * through IGridDataVisualStyle and IGridDataNestedVisualStyle. Every member is a getter-only
 * property. Most build a fresh brush or info object on each read, while many simply forward to
 * another property so related parts share one definition. RowBackground and AlternateRowBackground
 * are the only ones that cache their brush in a field on first read, and nothing else holds state,
 * so reads can happen in any order. Colors come from hex strings passed to
 * GridUtil.GetXamlConvertedValue, and every gradient runs vertically, since its start and end
 * points share x = 0.5 in the default relative coordinates.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// shiny blue visual style of the Grid control
    /// </summary>
    public class GridDataShinyBlueVisualStyle : IGridDataVisualStyle,IGridDataNestedVisualStyle
    {
        #region General styles properties

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers use the column header gradient, but
        /// each read still builds a separate instance; editing the stops in HeaderBackgroundBrush
        /// changes this too.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }

        }

        
        /// <summary>
        /// Resolves through ValueForegroundBrush to InBuiltBlackBrush, so hovering over a record
        /// leaves its text the same color as an ordinary value cell.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Builds a new SolidColorBrush on every read instead of returning the shared frozen
        /// Brushes.Black, so each caller gets its own modifiable instance. ValueForegroundBrush,
        /// ColumnOptionsPopupForeground and ColumnOptionsCloseButtonBrush all resolve here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }
        
        /// <summary>
        /// Brushes.Transparent is a shared frozen WPF brush, so a caller that tries to modify it
        /// gets an exception rather than a changed color.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// The three expanded-state properties forward to the plain plus/minus properties, which
        /// forward again: background resolves to HeaderBackgroundBrush, border to HeaderInnerBorder
        /// and foreground to SortWidgetBrush, so expanded and collapsed buttons look alike.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return PlusMinusButtonBackground;
            }
        }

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

        /// <summary>
        /// Six stops run from top center (0.5,0) to bottom center (0.5,1). The stops at 0.366 and
        /// 0.406 sit only 0.04 apart, so the color changes within 4% of the height, giving a sharp
        /// band. GroupCaptionSelectionBackground repeats this exact stop list, so both must be
        /// edited to keep them matching.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get 
            {
                LinearGradientBrush _LinearGradientBrush;
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9BCEF6"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4092DE"), 0.366), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1175D2"), 0.406), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C6"), 0.503), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.987), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF203F5A"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Reads PlusMinusHoverButtonBackground, so the hover border is stroked with the
                // same gradient as the hover fill, built as a separate instance.
                return PlusMinusHoverButtonBackground;
            }    
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                // This and the three caption-selected properties below each build their own brush
                // from the same color string rather than sharing one instance, so changing one
                // caller's brush never affects another.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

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
        /// Eight stops; it differs from HeaderHoverBackgroundBrush only in the fourth stop offset
        /// (0.401 here, 0.441 there), so the two hover gradients are separate definitions that must
        /// be edited one by one.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.343), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.392), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.401), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF035DB0"), 0.608), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF559ACB"), 0.804), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF93D5FA"), 0.951), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC5E9FE"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;
            }

        }

        /// <summary>
        /// Same five stops as HeaderBackgroundBrush and FilterPopupBackgroundBrush, but written out
        /// separately, so a change to the header gradient does not carry over here. The last stop
        /// sits at 0.973, so the bottom 2.7% of the height keeps that stop's color under the
        /// default pad spread.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.384), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.412), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.506), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.973)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;
            }

        }

        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A"));
            }
        }

        /// <summary>
        /// Cache for RowBackground; null until the first read.
        /// </summary>
        Brush rowBackground;
        public Brush RowBackground
        {
            get
            {
                // First read creates the brush; every later read returns that same instance,
                // unlike most properties here. A change a caller makes to it, such as its Color or
                // Opacity, therefore shows wherever it is used.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return rowBackground;
            }

        }

        /// <summary>
        /// Cache for AlternateRowBackground; null until the first read.
        /// </summary>
        Brush alternateRowBackground;
        public Brush AlternateRowBackground
        {
            get
            {
                // Same lazy, create-once pattern as RowBackground; only the color string differs.
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF8F8F8"));
                }
                return alternateRowBackground;
            }

        }

        /// <summary>
        /// Also reached through PlusMinusButtonBorderBrush and PlusMinusExpandedButtonBorderBrush.
        /// Each read builds a new brush.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332"));
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness(left, top, right, bottom): 0.25 on the left, top and right and 0.5 on
                // the bottom, so the bottom edge is twice as thick.
                return new Thickness(0.25, 0.25, 0.25, 0.5);
            }
        }

        /// <summary>
        /// Root of several forwarding chains: RowHeaderBackground, RowHeaderSelectionBackground,
        /// PlusMinusButtonBackground and PlusMinusExpandedButtonBackground all return a fresh copy
        /// of this gradient. The stops at 0.384 and 0.412 are 0.028 apart, giving an abrupt change
        /// near the middle.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.384), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.412), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.506), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.973)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;


            }
        }

        public Brush HeaderForegroundBrush
        {
            get
            {
                // A shared frozen WPF brush; HeaderHoverForegroundBrush forwards here, so header
                // text keeps its color on hover.
                return Brushes.White;
            }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                // Duplicates the HeaderBackgroundBrush stops in its own code, so the filter popup
                // and the header match only while both lists are kept the same.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.384), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.412), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.506), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.973)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;
            }

        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.Black;
            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                // Hover gradient for headers; its eight stops end at offset 1.0, so, unlike
                // HeaderBackgroundBrush, no part of the height is padded with the last color.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA4D5F9"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4193E0"), 0.343), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1276D4"), 0.392), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C8"), 0.441), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF035DB0"), 0.608), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF559ACB"), 0.804), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF93D5FA"), 0.951), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC5E9FE"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;

            }
        }


        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }

        }

        /// <summary>
        /// Builds a new brush each read. RowHeaderForeground, ColumnOptionsButtonBackground and
        /// FilterButtonInnerBrush forward here, and through them so do PlusMinusButtonForeground,
        /// PlusMinusExpandedButtonForeground and DragDropIndicatorBrush.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

            }
        }

        public GridFontInfo ValueFont
        {

            get
            {
                // Sets every font field explicitly; TextDecorations = null means no underline or
                // strike-through. SummaryCaptionFont and SummaryRowFont forward here, and each
                // read returns a new GridFontInfo, so a caller may alter its copy without
                // affecting others.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = System.Windows.FontStretches.Normal,
                    FontStyle = System.Windows.FontStyles.Normal,
                    FontWeight = System.Windows.FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                   
                };
            }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                // Same four stops as HighlightBrush, but with Opacity 0.415, so the whole gradient
                // is drawn at about 41.5% strength over whatever lies beneath. The first stop is
                // at 0.038, so the top 3.8% is padded with the first color.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9A9A9A"), 0.038), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6A6A6A"), 0.614), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF777777"), 0.633), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB6B6B6"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0), Opacity = 0.415 };
                return _LinearGradientBrush;

            }
        }

        public Brush HighlightBrush
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                // Full-opacity form of the HoveringRecordCellBackground gradient; the stops at
                // 0.614 and 0.633 are 0.019 apart, giving a near-step change just below the
                // middle.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9A9A9A"), 0.038), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6A6A6A"), 0.614), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF777777"), 0.633), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB6B6B6"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0)};
                return _LinearGradientBrush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the string straight to a Brush, instead of converting it to a Color and
                // wrapping that in a SolidColorBrush as most properties here do.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFD1D1D1");
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                // Uses the same color string as SummaryCaptionForeground.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF611716");
            }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Pen(brush, thickness): top and right 0.1, bottom 0.3. Left is not set, so what
                // an absent side means is up to CellBordersInfo and the code that draws it.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")), 0.1),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")), 0.1)
                };
            }
        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // Only family and size are set; the other font fields keep GridFontInfo's
                // defaults. GroupHeaderFont forwards here.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12
                };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // All four sides get width 0.18 in the same color string used by HeaderInnerBorder
                // and CurrentCellBorderBrush. NestedHeaderCellBorder returns this same definition.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // Forwards to InBuiltBlackBrush, so value text gets a new black brush on each
                // read.
                return InBuiltBlackBrush;
            }
        }

        public GridFontInfo GroupHeaderFont
        {
            get
            {
                return HeaderFont;
            }
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // Each side gets its own color and width (top 0.09, bottom 0.376, right 0.416,
                // left 0.991), so the four edges of a group cell are not symmetric.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9ACEF6")), 0.09),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4092DF")), 0.376),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1074D2")), 0.416),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF08477D")), 0.991)
                };
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            // Thickness(1, 1, 2, 2) means left 1, top 1, right 2, bottom 2, passed through the
            // CellMarginsInfo constructor rather than set side by side as the text margins below
            // are.
            get { return new CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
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
                // Left and right are 4 each; top and bottom are not set.
                return new CellMarginsInfo
                {
                    Left = 4,
                    Right = 4
                };
            }
        }

        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Only the left margin is set, to 4, so value text is inset from the left edge
                // alone.
                return new CellMarginsInfo
                {
                    Left = 4,
                };
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                // Each of the summary brushes builds a new SolidColorBrush per read.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                // Uses the same color string as GroupAreaForegroundBrush.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF611716"));
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return ValueFont;
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
        }

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Returns the normal header gradient, so selecting a row header doesn't change its
                // background in this style.
                return HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                // Forwards to SortWidgetBrush; PlusMinusButtonForeground in turn forwards here.
                return SortWidgetBrush;
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                // Paired with CurrentCellBorderWidth to outline the current cell.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // Half a unit wide, thinner than the 1-unit TopLeftCellHeaderCellBorder and
                // LastHeaderColumnBorder pens.
                return 0.5;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                // The first two stops are only 0.023 apart, giving a thin band at the top edge
                // before the longer fade toward 0.421.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBCBC"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAAAAAA"), 0.023), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF787875"), 0.421), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9FA1A0"), 0.966), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8C8C6"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };

                return _LinearGradientBrush;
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
                LinearGradientBrush _LinearGradientBrush;
                // Reversed direction: it starts at y = 0.984 and ends at y = 0.001, so offset 0
                // lies near the bottom and offset 1 near the top. A point at half height (y = 0.5)
                // lies (0.984 - 0.5) / (0.984 - 0.001) ≈ 0.492 along the gradient.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF143E68"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA1D5FC"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0.984), EndPoint = new Point(0.5, 0.001) };
                return _LinearGradientBrush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return SortWidgetBrush;
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                // Transparent, so the options button has no visible outline.
                return Brushes.Transparent;

            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                return SortWidgetBrush;
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                // Transparent outer ring in the resting state; FilterButtonHoverOuterBrush
                // supplies a visible ring on hover.
                return Brushes.Transparent;
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                // This and FilterButtonHoverOuterBrush pass six-digit strings converted straight
                // to Brush, unlike the eight-digit strings used elsewhere.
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
                // Forwards to HeaderBackgroundBrush; PlusMinusExpandedButtonBackground forwards
                // here.
                return HeaderBackgroundBrush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                // Resolves through RowHeaderForeground to SortWidgetBrush.
                return RowHeaderForeground;
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // Forwards to HeaderInnerBorder.
                return HeaderInnerBorder;
            }

        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only the left side gets a 1-unit pen; the other sides are left unset.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 1)
                };
            }

        }


        public CellBordersInfo NestedHeaderCellBorder
        {
            // Nested headers reuse the value cell borders, so they get four 0.18-wide sides.
            get { return ValueCellBorders; }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only the left side is set, with a 1-unit pen in a color not used elsewhere in
                // this style.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDAD8D8")), 1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Only the right side is set, a 1-unit pen in the same color string as the value
                // cell borders.
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 1)
                };

            }
        }

        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Resolves through FilterButtonInnerBrush to SortWidgetBrush.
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
                LinearGradientBrush _LinearGradientBrush;
                // Repeats the PlusMinusHoverButtonBackground stops in its own code; the two are
                // independent copies.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9BCEF6"), 0.0), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4092DE"), 0.366), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1175D2"), 0.406), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0168C6"), 0.503), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF08477D"), 0.987), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF203F5A"), 1.0)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };
                return _LinearGradientBrush;
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            // A shared frozen WPF brush, so it can't be modified.
            get { return Brushes.White; }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                LinearGradientBrush _LinearGradientBrush;
                // Stops at 0.410 and 0.448 share one color, so that band is flat. The first stop
                // is at 0.023 and the last at 0.938, so the top 2.3% and bottom 6.2% are padded
                // with the end colors.
                _LinearGradientBrush = new LinearGradientBrush(
                    new GradientStopCollection() 
                        {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAECEB"), 0.023), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBDBF"), 0.402), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), 0.410), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), 0.448), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF979CA0"), 0.456), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF74787B"), 0.938)
                        }
                    ) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1.0) };
                return _LinearGradientBrush;
            }
        }


        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return Brushes.White;

            }
        }

        public Brush GridBorderBrush
        {
            get
            {
                // Same color string as HeaderOptionsBorderBrush, converted straight to a Brush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF3A3A3A");
            }
        }

        public Thickness GridBorderThickness
        {
            // Thickness(1) sets all four sides to 1.
            get { return new Thickness(1); }
        }

        #endregion
    }
}
