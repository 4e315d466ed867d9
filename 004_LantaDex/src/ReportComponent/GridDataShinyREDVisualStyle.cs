using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// A red "shiny" theme for the grid. Most members build a new brush, pen set or font on every
    /// access, and many members return another member's result. Changing one getter can therefore
    /// recolour several grid parts, and callers should not expect identity between two reads except
    /// for the two cached row brushes.
    /// </summary>
    public class GridDataShinyRedVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Shares the header gradient; a new gradient brush is built on each call.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }

        public System.Windows.Media.Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        public System.Windows.Media.Brush InBuiltBlackBrush
        {
            get
            {
                // Each call returns a new, unfrozen SolidColorBrush, unlike Brushes.Black, which
                // is one shared frozen instance. ValueForegroundBrush, GroupAreaForegroundBrush,
                // ColumnOptionsPopupForeground and HoveringRecordCellForeground all come through
                // here, so each caller gets its own black brush.
                return new System.Windows.Media.SolidColorBrush(Colors.Black);
            }
        }


        public System.Windows.Media.Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                // Brushes.Transparent is a shared frozen instance; trying to modify it throws
                // InvalidOperationException.
                return System.Windows.Media.Brushes.Transparent;
            }
        }

        /// <summary>
        /// Expanded plus/minus buttons reuse the normal button brushes, so changing
        /// PlusMinusButtonBackground changes both states.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return this.PlusMinusButtonBackground;
            }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return this.PlusMinusButtonBorderBrush;
            }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return this.PlusMinusButtonForeground;
            }
        }




        /// <summary>
        /// Gets the brush to used as background for plus/minus hover button.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // StartPoint (0.5, 0) and EndPoint (0.5, 1) in relative coordinates run the
                // gradient straight down the element. Stops at 0.469 and 0.513 sit 0.044 apart,
                // giving a narrow, near-abrupt band close to the middle.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFDD9493"), (double)0.018), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFB83C36"), (double)0.469), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFA2241E"), (double)0.513), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFBC5B53"), (double)0.783), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF4D4C7"), (double)1.0) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as border for plus/minus hover button.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Reuses the hover background gradient, so the border and fill have identical
                // colours. A new gradient is built on each call.
                return this.PlusMinusHoverButtonBackground;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for plus/minus hover button.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for plus/minus caption selected button.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }



        /// <summary>
        /// Gets the brush to used as border for plus/minus caption selected button.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for plus/minus caption selected button.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets the brush to be used as mouse Hover background of column options button.
        /// </summary>
        public System.Windows.Media.Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Stops are listed out of offset order (1.0 before 0.769). Rendering places each
                // stop by its Offset, so the 0.769 stop still falls between 0.501 and 1.0. Stops
                // at 0.496 and 0.501 are only 0.005 apart and give a near-hard edge just below the
                // middle.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE3A0A0"), (double)0.030), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB73832"), (double)0.496), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2221C"), (double)0.501), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE9DB"), (double)1.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBD5C54"), (double)0.769) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to used as background for after checked in column options
        /// </summary>
        public System.Windows.Media.Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The last stop ends at 0.997; the final 0.3 % of height is padded with #FF701A19.
                // Unlike HeaderOptionsHoverBackground, there is no light stop at the bottom, so
                // the checked state ends dark.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE3A0A0"), (double)0.030), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB73832"), (double)0.498), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2221C"), (double)0.506), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF701A19"), (double)0.997) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as border for column options button.
        /// </summary>
        public System.Windows.Media.Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A"));
            }
        }


        /// <summary>
        /// Gets the brush to be used as background for rows in grid control.
        /// </summary>
        private System.Windows.Media.Brush rowBackground;
        public System.Windows.Media.Brush RowBackground
        {
            get
            {
                // Created on the first call and cached, so every later call returns the same
                // instance. Any change a caller makes to it is seen by every other user of this
                // style object. Most other getters here build a new brush on each call instead.
                if (rowBackground == null)
                {

                    rowBackground = new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

                }
                return rowBackground;
            }
        }

        /// <summary>
        /// Gets the brush to be used as alternate background for rows in grid control.
        /// </summary>
        private System.Windows.Media.Brush alternaterowBackground;
        public System.Windows.Media.Brush AlternateRowBackground
        {
            get
            {
                // Cached like RowBackground: built once on first access and then shared across all
                // callers of this style object.
                if (alternaterowBackground == null)
                {

                    alternaterowBackground = new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF8F8F8"));

                }
                return alternaterowBackground;
            }
        }



        /// <summary>
        /// Gets the brush to be used for row/column header inner border.
        /// </summary>
        public System.Windows.Media.Brush HeaderInnerBorder
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332"));
            }
        }

        /// <summary>
        /// Gets the indent thickness for header inner border.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            // Thickness order is left, top, right, bottom, so the bottom edge (0.5) is twice as
            // thick as the other three (0.25).
            get { return new Thickness(0.25, 0.25, 0.25, 0.5); }
        }

        /// <summary>
        /// Gets the brush to be used as background for row/column header.
        /// </summary>
        public System.Windows.Media.Brush HeaderBackgroundBrush
        {
            get
            {
                // Two stops share offset 0.5 with different colours, so the gradient breaks
                // sharply at the vertical midpoint instead of blending. That hard edge is the
                // glossy split between a lighter upper half and a darker lower half. Moving either
                // stop off 0.5 turns the edge into a short blend.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6A6A7"), (double)0.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB83731"), (double)0.5), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3221C"), (double)0.5), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6D1919"), (double)1.0) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for row/column header.
        /// </summary>
        public System.Windows.Media.Brush HeaderForegroundBrush
        {
            get { return System.Windows.Media.Brushes.White; }
        }

        /// <summary>
        /// Gets the brush to be used as background for filter popup window in grid control.
        /// </summary>
        public System.Windows.Media.Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Same stops as HeaderBackgroundBrush, written out separately. Editing one
                // gradient does not change the other.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6A6A7"), (double)0.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB83731"), (double)0.5), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3221C"), (double)0.5), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6D1919"), (double)1.0) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for filter popup window in grid control.
        /// </summary>
        public System.Windows.Media.Brush FilterPopupForegroundBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for row/column header, when the mouse is hovering it.
        /// </summary>
        public System.Windows.Media.Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Same stops as HeaderOptionsHoverBackground except the first starts at 0.003
                // instead of 0.030. The 0.769 stop listed last still renders between 0.501 and
                // 1.0, because placement follows Offset, not list position.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE3A0A0"), (double)0.003), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB73832"), (double)0.496), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2221C"), (double)0.501), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE9DB"), (double)1.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBD5C54"), (double)0.769) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for row/column header, when the mouse is hovering it.
        /// </summary>
        public System.Windows.Media.Brush HeaderHoverForegroundBrush
        {
            // Follows HeaderForegroundBrush, which returns the shared frozen Brushes.White.
            get { return HeaderForegroundBrush; }
        }

        /// <summary>
        /// Gets the brush to be used for filter, sort, plus minus widgets.
        /// </summary>
        public System.Windows.Media.Brush SortWidgetBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets the cell value font object.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                // A new GridFontInfo is built on each call. SummaryCaptionFont and SummaryRowFont
                // both return this.
                return new GridFontInfo {
                    FontFamily=new System.Windows.Media.FontFamily("Segoe UI"),
                    FontSize=12,
                    FontStretch=FontStretches.Normal,
                    FontStyle=FontStyles.Normal,
                    FontWeight=FontWeights.Normal,
                    TextDecorations=null,
                    Orientation=System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Gets the cell value background brush for hovering mouse.
        /// </summary>
        public System.Windows.Media.Brush HoveringRecordCellBackground
        {
            get
            {
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9A9A9A"), (double)0.038), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6A6A6A"), (double)0.614), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF777777"), (double)0.633), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB6B6B6"), (double)1.0) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                // At 0.415 opacity the row background shows through the gradient. Drawn over a
                // white row, the top stop #9A9A9A appears about #D5D5D5 (0.415 × 154 + 0.585 × 255
                // ≈ 213).
                brush.Opacity = 0.415;
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as background when grid control is not in focus.
        /// </summary>
        public System.Windows.Media.Brush HighlightBrush
        {
            get
            {
                // Same stops as HoveringRecordCellBackground but without the reduced opacity, so
                // this one is fully opaque.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9A9A9A"), (double)0.038), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6A6A6A"), (double)0.614), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF777777"), (double)0.633), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB6B6B6"), (double)1.0) });
                brush.StartPoint = new Point(0.5, 0.0);
                brush.EndPoint = new Point(0.5, 1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for group area in grid control.
        /// </summary>
        public System.Windows.Media.Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#FFD1D1D1");
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for group area in grid control.
        /// </summary>
        public System.Windows.Media.Brush GroupAreaForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for row header.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFDFA"));
            }
        }

        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for header cells in grid control.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Only Top, Bottom and Right pens are set, each 0.25 wide; no Left pen is given
                // for header cells.
                return new CellBordersInfo
                {
                    Top = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBECACA")), 0.25),
                    Bottom = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5D5A51")), 0.25),
                    Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB6ABA9")), 0.25)
                };
            }
        }

        /// <summary>
        /// Gets the font to be used in header in grid control.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                // The weight comes from the "Segoe UI Semibold" family face itself, so FontWeight
                // stays Normal; setting it to Bold as well could make the text heavier than
                // intended. Properties not set here keep whatever defaults GridFontInfo gives
                // them, unlike ValueFont, which sets every one.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12,
                    FontWeight = FontWeights.Normal
                };

            }
        }

        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for value cells in grid control.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // All four sides use the same colour at width 0.18, thinner than the 0.25 header
                // borders.
                return new CellBordersInfo
                {
                    Top = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Bottom = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18),
                    Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 0.18)
                };
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for value cells in grid control.
        /// </summary>
        public System.Windows.Media.Brush ValueForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the font to be used in group header in grid control.
        /// </summary>
        public GridFontInfo GroupHeaderFont
        {
            get
            {
                // Group headers use the same face and size as column headers.
                return HeaderFont;
            }
        }

        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for group header cells in grid control.
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // All four sides are set, unlike HeaderCellBorders, which has no Left pen.
                return new CellBordersInfo
                {
                    Top = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")), 0.25),
                    Bottom = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")), 0.25),
                    Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")), 0.25),
                    Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3A3A")), 0.25)
                };
            }
        }

        /// <summary>
        /// Gets the <b>CellMarginsInfo</b> to be used for group header cells in grid control..
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Left 1, top 1, right 2, bottom 2: the right and bottom margins are double the
                // left and top.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for value cells in grid control.
        /// </summary>
        public System.Windows.Media.Brush ValueBackgroundBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets the <b>CellMarginsInfo</b> to be used for header cells in grid control.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only horizontal padding is set; top and bottom stay at CellMarginsInfo defaults.
                return new CellMarginsInfo
                {
                    Left = 4,
                    Right = 4
                };
            }
        }


        /// <summary>
        /// Gets the <b>CellMarginsInfo</b> to be used for value cells in grid control.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Only a left margin is set, so value text has no right padding from this style.
                return new CellMarginsInfo
                {
                    Left = 4
                };
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for summary caption.
        /// </summary>
        public System.Windows.Media.Brush SummaryCaptionBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"));
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for summary records.
        /// </summary>
        public System.Windows.Media.Brush SummaryRowBackground
        {
            get
            {
                // A mid-grey fill; summary text over it is white (SummaryRowForeground).
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7F7F7F"));
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for summary caption.
        /// </summary>
        public System.Windows.Media.Brush SummaryCaptionForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF611716"));
            }
        }

        /// <summary>
        /// Gets the font to be used for summary caption.
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return ValueFont;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for summary records.
        /// </summary>
        public System.Windows.Media.Brush SummaryRowForeground
        {
            get
            {

                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the summary fonts text.
        /// </summary>
        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for row header when any of the cell in row or header in current row is selected.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderSelectionBackground
        {
            get
            {
                // Same gradient as RowHeaderBackground, so a row header looks the same whether or
                // not its row is selected.
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the brush to be used for the current cell border.
        /// </summary>
        public System.Windows.Media.Brush CurrentCellBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332"));
            }
        }
        /// <summary>
        /// Gets the width of the current cell border.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                // Half the width of the 1.0 outer header edges.
                return 0.5;
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for selected cells, rows, or columns when grid control has focus.
        /// </summary>
        public System.Windows.Media.Brush HighlightSelectionBackground
        {
            get
            {
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBCBC"), (double)0.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAAAAAA"), (double)0.023), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF787875"), (double)0.421), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9FA1A0"), (double)0.966), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8C8C6"), (double)1.0) });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for cells, rows, or columns are selected once when the grid control has focus.
        /// </summary>
        public System.Windows.Media.Brush HighlightSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the column options popup background.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get
            {
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAB6B8"), (double)0.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF651B1C"), (double)1.0) });
                // The start and end points are reversed relative to the other gradients, so offset
                // 0 (the light colour) sits near the bottom and offset 1 (the dark colour) near
                // the top. With the default pad spread, the thin strips below y 0.984 and above y
                // 0.001 are filled with the end colours.
                brush.StartPoint = new Point(0.5, 0.984);
                brush.EndPoint = new Point(0.5, 0.001);
                return brush;
            }
        }

        /// <summary>
        /// Gets the column options popup foreground.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsPopupForeground
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the column options button background.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get
            {
                // SortWidgetBrush also feeds FilterButtonInnerBrush and, through it,
                // DragDropIndicatorBrush. Changing it recolours all of these.
                return SortWidgetBrush;
            }
        }

        /// <summary>
        /// Gets the column options button border brush.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Transparent;
            }
        }

        /// <summary>
        /// Gets the column options close button foreground.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// Gets the 3D filter button inner foreground.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get
            {
                return this.SortWidgetBrush;
            }
        }

        /// <summary>
        /// Gets the 3D filter button outer brush.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Transparent;
            }
        }


        /// <summary>
        /// Gets the 3D filter button inner brush when filter is hovered.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// Gets the 3D filter button outer brush when filter is hovered.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#6A0100");
            }
        }

        /// <summary>
        /// Gets the 3D filter button brush when filter is applied.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Gray;
            }
        }

        /// <summary>
        /// Gets the brush to be used as background for plus/minus image.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBackground
        {
            get
            {
                // Plus/minus buttons take the header gradient; PlusMinusExpandedButtonBackground
                // follows this too.
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the brush to be used as foreground for plus/minus image.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonForeground
        {
            get
            {
                // Also used by PlusMinusExpandedButtonForeground.
                return this.RowHeaderForeground;
            }
        }

        /// <summary>
        /// Gets the brush to be used as border for plus/minus image.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // Also used by PlusMinusExpandedButtonBorderBrush.
                return this.HeaderInnerBorder;
            }
        }

        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for the top left header cell.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only the Left pen is set, at width 1.0, four times the 0.25 header border width.
                return new CellBordersInfo
                {
                    Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 1.0),
                };
            }
        }


        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for header cells of nesteds in grid control.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Nested header cells use the value-cell borders rather than HeaderCellBorders; a
                // new set is built on each call.
                return ValueCellBorders;
            }
        }

        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for first header column's left.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // A lighter left edge at width 1.0 for the first header column.
                return new CellBordersInfo
                {
                    Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDAD8D8")), 1.0),
                };
            }
        }

        /// <summary>
        /// Gets the <b>CellBorderInfo</b> to be used for last header column's right.
        /// </summary>
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // A dark right edge at width 1.0 for the last header column, matching the colour
                // of TopLeftCellHeaderCellBorder.
                return new CellBordersInfo
                {
                    Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF353332")), 1.0),
                };
            }
        }

        /// <summary>
        /// Gets the brush to be used for the header drag drop indicator.
        /// </summary>
        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            get
            {
                // Resolves through FilterButtonInnerBrush to SortWidgetBrush, so the indicator is
                // always the same colour as the sort and filter widgets.
                return this.FilterButtonInnerBrush;
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Gray;
            }
        }

        /// <summary>
        /// Gets the brush to be used for selection background in group header row.
        /// </summary>
        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                // The last stop is at 0.5, so with the default pad spread the whole lower half is
                // a flat #FFAE231E. Only the upper half carries the gradient.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDB7B7"), (double)0.0), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFCF6967"), (double).40), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB83B37"), (double).45), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAE231E"), (double).50) });
                brush.StartPoint = new Point(0.5, (double)0.0);
                brush.EndPoint = new Point(0.5, (double)1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used for selection foreground in group header row.
        /// </summary>
        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the brush to be used for current cell selection background.
        /// </summary>
        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                // The stops at 0.410 and 0.448 share one colour and form a flat band. Outside
                // 0.023 to 0.938 the end colours are padded out to the edges.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush(new System.Windows.Media.GradientStopCollection() { new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAECEB"), (double).023), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBDBF"), (double).402), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), (double).410), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA3A7AA"), (double).448), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF979CA0"), (double).456), new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF74787B"), (double).938) });
                brush.StartPoint = new Point(0.5, (double)0.0);
                brush.EndPoint = new Point(0.5, (double)1.0);
                return brush;
            }
        }

        /// <summary>
        /// Gets the brush to be used for current cell selection foreground.
        /// </summary>
        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the brush to be used for grid control outer border.
        /// </summary>
        public System.Windows.Media.Brush GridBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF3A3A3A");
            }
        }


        public Thickness GridBorderThickness
        {
            get
            {
                // A uniform thickness of 1 on all four sides.
                return new Thickness(1);
            }
        }
    }
}
