using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Represents the legacy bureau black visual style.
    /// </summary>
    public class GridDataLegacyBureauBlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region Properties

        /// <summary>
        /// Row headers reuse the column-header gradient, and each read builds a new brush through
        /// HeaderBackgroundBrush. RowHeaderSelectionBackground and PlusMinusButtonBackground
        /// resolve the same way, so a selected row header looks the same as an unselected one.
        /// </summary>
        public Brush RowHeaderBackground => this.HeaderBackgroundBrush;

      

        /// <summary>
        /// Gets the hovering record cell foreground.
        /// </summary>
        /// <value>The hovering record cell foreground.</value>
        public Brush HoveringRecordCellForeground
        {
            // Hovered record text keeps the normal white value text. Only the background changes
            // on hover, through HoveringRecordCellBackground.
            get { return this.ValueForegroundBrush; }
        }

        /// <summary>
        /// Gets the in built black brush.
        /// </summary>
        /// <value>The in built black brush.</value>
        public Brush InBuiltBlackBrush => new SolidColorBrush( Colors.Black);

        /// <summary>
        /// Gets the plus minus expanded button background.
        /// </summary>
        /// <value>The plus minus expanded button background.</value>
        public Brush PlusMinusExpandedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the plus minus expanded button border brush.
        /// </summary>
        /// <value>The plus minus expanded button border brush.</value>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the plus minus expanded button foreground.
        /// </summary>
        /// <value>The plus minus expanded button foreground.</value>
        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the plus minus hover button background.
        /// </summary>
        /// <value>The plus minus hover button background.</value>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Stops at 0.015 and 0.029 give a thin light band at the top. The body fades to
                // #FFFE6800 by 0.985, then darkens over the last 1.5%.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEBA50"), 0.015), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE9A05"), 0.029), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE6800"), 0.985), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD85800"), 1.000) });
                // A vertical gradient from top (y = 0) to bottom (y = 1), centred horizontally.
                linearGradientBrush.StartPoint = new Point(0.500000, 0.000000);
                linearGradientBrush.EndPoint = new Point(0.500000, 1.000000);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus hover button border brush.
        /// </summary>
        /// <value>The plus minus hover button border brush.</value>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF90DCF7")); }
        }

        /// <summary>
        /// Gets the plus minus hover button foreground.
        /// </summary>
        /// <value>The plus minus hover button foreground.</value>
        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the plus minus caption selected button background.
        /// </summary>
        /// <value>The plus minus caption selected button background.</value>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the plus minus caption selected button border brush.
        /// </summary>
        /// <value>The plus minus caption selected button border brush.</value>
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the plus minus caption selected button foreground.
        /// </summary>
        /// <value>The plus minus caption selected button foreground.</value>
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the header options hover background.
        /// </summary>
        /// <value>The header options hover background.</value>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Below offset 0.230 the first colour is held flat. From 0.991 to 1.0 it drops
                // sharply to #FFBCBCBC, drawing a bottom edge line.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7F7F7"), 0.230), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE8E8E8"), 0.991), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBCBC"), 1.000) });
                linearGradientBrush.StartPoint = new Point(0.500000, 0.000000);
                linearGradientBrush.EndPoint = new Point(0.500000, 1.000000);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the header options checked background.
        /// </summary>
        /// <value>The header options checked background.</value>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stops at 0.956 and 0.961 sit 0.005 apart, which makes an almost hard edge.
                // Past 0.961 the last colour is padded to the bottom.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBEBEBE"), 0.022), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDEDEDE"), 0.249), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD5D5D5"), 0.956), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6"), 0.961) });
                linearGradientBrush.StartPoint = new Point(0.500000, 0.000000);
                linearGradientBrush.EndPoint = new Point(0.500000, 1.000000);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the header options border brush.
        /// </summary>
        /// <value>The header options border brush.</value>
        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")); }
        }

        /// <summary>
        /// Caches the row background brush.
        ///</summary>
        private Brush rowBackground;

        /// <summary>
        /// Gets the row background.
        /// </summary>
        /// <value>The row background.</value>
        public Brush RowBackground
        {
            
            get
            {
                // Lazily created on first read and then reused, so every caller gets the same
                // instance. An unfrozen brush can only be used on the thread that created it, so
                // the first read should come from the UI thread.
                if (this.rowBackground == null)
                {
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"));
                }
                return this.rowBackground;
               
            }
        }

        /// <summary>
        /// Caches the alternate row background brush.
        /// </summary>
        private Brush alternateRowBackground;

        /// <summary>
        /// Gets the alternate row background.
        /// </summary>
        /// <value>The alternate row background.</value>
        public Brush AlternateRowBackground
        {
            
            get
            {
                if (this.alternateRowBackground == null)
                {
                    // This stores the same object as RowBackground, not a copy, so alternate rows
                    // render identically. Changing the brush through either property changes both.
                    this.alternateRowBackground = this.RowBackground;
                }
                return this.alternateRowBackground;
            }
        }

        /// <summary>
        /// Gets the header inner border.
        /// </summary>
        /// <value>The header inner border.</value>
        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDCDFE5")); }
        }

        /// <summary>
        /// Gets the header inner border thickness.
        /// </summary>
        /// <value>The header inner border thickness.</value>
        public Thickness HeaderInnerBorderThickness
        {
            // Half a device-independent pixel, so the inner border renders as a faint anti-aliased
            // line.
            get { return new Thickness(0.5); }
        }

        /// <summary>
        /// Gets the column header background brush.
        /// </summary>
        ///<value>The column header background brush.</value>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // The stops are written in descending order, but WPF places them by Offset, so the
                // order in the collection does not matter. The 0.518 and 0.522 stops are 0.004
                // apart and produce an almost hard split near mid-height.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC9CED5"), 1.000), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9FA8B8"), 0.522), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBDC7D5"), 0.518), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1E7EE"), 0.000) });
                // StartPoint is slightly above the top (y = -0.043). EndPoint at y = 0.929 ends
                // about 7% short of the bottom, where the default Pad spread holds #FFC9CED5 flat.
                linearGradientBrush.StartPoint = new Point(0.500000, -0.0430693);
                linearGradientBrush.EndPoint = new Point(0.500000, 0.928826);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the column header foreground brush.
        /// </summary>
        ///<value>The column header foreground brush.</value>
        public Brush HeaderForegroundBrush
        {
            // This is a static, frozen WPF brush shared by every caller, so it cannot be modified
            // or animated in place. The hover, group-area and column-options foregrounds all
            // resolve to this property.
            get { return Brushes.MidnightBlue; }
        }

        /// <summary>
        /// Gets the group filter popup background brush.
        /// </summary>
        ///<value>The group filter popup background brush.</value>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // This duplicates the HeaderBackgroundBrush gradient inline rather than calling
                // it, so a change to the header colours will not reach the filter popup.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC9CED5"), 1.000), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9FA8B8"), 0.522), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBDC7D5"), 0.518), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1E7EE"), 0.000) });
                linearGradientBrush.StartPoint = new Point(0.500000, -0.0430693);
                linearGradientBrush.EndPoint = new Point(0.500000, 0.928826);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the group filter popup foreground brush.
        /// </summary>
        ///<value>The group filter popup foreground brush.</value>
        public Brush FilterPopupForegroundBrush
        {
            // This uses MidnightBlue directly rather than HeaderForegroundBrush, so it will not
            // follow a change to the header foreground.
            get { return Brushes.MidnightBlue; }
        }

        /// <summary>
        /// Gets the header hover background brush.
        /// </summary>
        ///<value>The header hover background brush.</value>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The hover gradient splits at the same 0.518/0.522 offsets as the header
                // background, so both have the same two-tone shape.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAE7"), 0.000), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFDEFA2"), 0.518), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFECA24"), 0.522), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEE14F"), 1.000) });
                linearGradientBrush.StartPoint = new Point(0.500000, -0.0511562);
                linearGradientBrush.EndPoint = new Point(0.500000, 1.005180);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the header hover foreground brush.
        /// </summary>
        ///<value>The header hover foreground brush.</value>
        public Brush HeaderHoverForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        /// <summary>
        /// Gets the sort widget brush.
        /// </summary>
        ///<value>The sort widget brush.</value>
        public Brush SortWidgetBrush
        {
            // Row headers, plus/minus buttons, column-options buttons, filter button insides and
            // drag-drop indicators all resolve to this brush. Changing it recolours all of them.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF475476")); }
        }

        /// <summary>
        /// Gets the value font.
        /// </summary>
        ///<value>The value font.</value>
        public GridFontInfo ValueFont
        {
            get
            {
                // A new GridFontInfo is built on every read. Summary caption and summary row fonts
                // delegate here, so editing a returned instance does not affect later reads.
                var gridFontInfo = new GridFontInfo();
                gridFontInfo.FontFamily = new FontFamily("Segoe UI");
                gridFontInfo.FontSize = 12;
                // FontStretch and FontStyle are set to their default struct values.
                gridFontInfo.FontStretch = new FontStretch();
                gridFontInfo.FontStyle = new FontStyle();
                gridFontInfo.FontWeight = FontWeights.Normal;
                // Null text decorations means no underline or strike-through is applied.
                gridFontInfo.TextDecorations = null;
                gridFontInfo.Orientation = System.Windows.Controls.Orientation.Horizontal;
                return gridFontInfo;
            }
        }

        /// <summary>
        /// Gets the highlight brush.
        /// </summary>
        ///<value>The highlight brush.</value>
        public Brush HighlightBrush
        {
            get
            {
                // An alpha of 0x78 (120/255, about 47% opacity) lets the cell underneath show
                // through the highlight.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F6CB72"), 0.000), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F89937"), 0.549451), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78F18634"), 1.000) });
                // The gradient ends at y = 0.825, so the bottom 17.5% is padded with #78F18634.
                linearGradientBrush.StartPoint = new Point(0.500000, -0.00285119);
                linearGradientBrush.EndPoint = new Point(0.500000, 0.825156);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the group area background brush.
        /// </summary>
        /// <value>The group area background brush.</value>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // The string is converted straight to a Brush instead of a Color. The same
                // "#858584" appears in FilterButtonHoverInnerBrush and is not shared with it.
                return GridUtil.GetXamlConvertedValue<Brush>("#858584");
            }
        }

        /// <summary>
        /// Gets the group area foreground brush.
        /// </summary>
        /// <value>The group area foreground brush.</value>
        public Brush GroupAreaForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        /// <summary>
        /// Gets the header cell borders.
        /// </summary>
        ///<value>The header cell borders.</value>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // No Left pen is set, so each header cell has top, bottom and right edges only.
                // FirstHeaderColumnBorder supplies a left edge in the same #FFA2A2A2.
                var cellBordersInfo = new CellBordersInfo();
                // Widths of 0.1 and 0.3 are below one device-independent pixel and draw as thin
                // anti-aliased lines. The bottom edge is three times the top.
                cellBordersInfo.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")), 0.100);
                cellBordersInfo.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF808080")), 0.300);
                cellBordersInfo.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")), 0.100);
                return cellBordersInfo;
            }
        }

        /// <summary>
        /// Gets the header font.
        /// </summary>
        ///<value>The header font.</value>
        public GridFontInfo HeaderFont
        {
            get
            {
                // Only family, size and weight are set here. Stretch, style, decorations and
                // orientation keep whatever GridFontInfo defaults to, unlike ValueFont.
                var gridFontInfo = new GridFontInfo();
                gridFontInfo.FontFamily = new FontFamily("Segoe UI");
                gridFontInfo.FontSize = 14;
                gridFontInfo.FontWeight = FontWeights.Normal;
                return gridFontInfo;
            }
        }

        /// <summary>
        /// Gets the value cell borders.
        /// </summary>
        ///<value>The value cell borders.</value>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                var cellBordersInfo = new CellBordersInfo();
                // A six-digit hex string has no alpha, so the XAML converter treats it as fully
                // opaque (#FF2E2E2E).
                cellBordersInfo.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.15);
                cellBordersInfo.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.15);
                return cellBordersInfo;
            }
        }

        /// <summary>
        /// Gets the value foreground brush.
        /// </summary>
        ///<value>The value foreground brush.</value>
        public Brush ValueForegroundBrush
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Gets the group header font.
        /// </summary>
        ///<value>The group header font.</value>
        public GridFontInfo GroupHeaderFont
        {
            // This returns a fresh copy of the header font on every read, so group headers follow
            // HeaderFont changes automatically.
            get { return this.HeaderFont; }
        }

        /// <summary>
        /// Gets the group cell borders.
        /// </summary>
        ///<value>The group cell borders.</value>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // These are the same pens as HeaderCellBorders plus a Left pen, so group cells are
                // boxed on all four sides.
                var cellBordersInfo = new CellBordersInfo();
                cellBordersInfo.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")), 0.100);
                cellBordersInfo.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF808080")), 0.300);
                cellBordersInfo.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")), 0.100);
                cellBordersInfo.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")), 0.100);
                return cellBordersInfo;
            }
        }

        /// <summary>
        /// Gets the group cell border margins.
        /// </summary>
        ///<value>The group cell border margins.</value>
        public CellMarginsInfo GroupCellBorderMargins
        {
            // Thickness order is left, top, right, bottom, so the right and bottom margins (2) are
            // twice the left and top margins (1).
            get { return new CellMarginsInfo(new Thickness(1.000, 1.000, 2.000, 2.000)); }
        }

        /// <summary>
        /// Gets the value background brush.
        /// </summary>
        ///<value>The value background brush.</value>
        public Brush ValueBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3A3939")); }
        }

        /// <summary>
        /// Gets the header text margins.
        /// </summary>
        ///<value>The header text margins.</value>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left is set, giving header text a 12-unit indent. The other sides keep the
                // CellMarginsInfo defaults.
                var cellMarginsInfo = new CellMarginsInfo();
                cellMarginsInfo.Left = 12;
                return cellMarginsInfo;
            }
        }

        /// <summary>
        /// Gets the value text margins.
        /// </summary>
        ///<value>The value text margins.</value>
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                var cellMarginsInfo = new CellMarginsInfo();
                cellMarginsInfo.Left = 4;
                return cellMarginsInfo;
            }
        }

        /// <summary>
        /// Gets the summary caption background.
        /// </summary>
        ///<value>The summary caption background.</value>
        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#CBCFD5")); }
        }

        /// <summary>
        /// Gets the summary row background.
        /// </summary>
        ///<value>The summary row background.</value>
        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E9E9E9")); }
        }

        /// <summary>
        /// Gets the summary caption foreground.
        /// </summary>
        ///<value>The summary caption foreground.</value>
        public Brush SummaryCaptionForeground
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Gets the summary caption font.
        /// </summary>
        ///<value>The summary caption font.</value>
        public GridFontInfo SummaryCaptionFont
        {
            get { return ValueFont; }
        }

        /// <summary>
        /// Gets the summary row foreground.
        /// </summary>
        ///<value>The summary row foreground.</value>
        public Brush SummaryRowForeground
        {
            get { return this.InBuiltBlackBrush; }
        }

        /// <summary>
        /// Gets the summary row font.
        /// </summary>
        ///<value>The summary row font.</value>
        public GridFontInfo SummaryRowFont
        {
            get { return ValueFont; }
        }

        /// <summary>
        /// Gets the row header selection background.
        /// </summary>
        /// <value>The row header selection background.</value>
        public Brush RowHeaderSelectionBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        /// <summary>
        /// Gets the row header foreground.
        /// </summary>
        /// <value>The row header foreground.</value>
        public Brush RowHeaderForeground
        {
            get { return this.SortWidgetBrush; }
        }

        /// <summary>
        /// Gets the current cell border brush.
        /// </summary>
        /// <value>The current cell border brush.</value>
        public Brush CurrentCellBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F6AC65")); }
        }

        /// <summary>
        /// Gets the width of the current cell border.
        /// </summary>
        /// <value>The width of the current cell border.</value>
        public double CurrentCellBorderWidth
        {
            get { return 0.2; }
        }

        /// <summary>
        /// Gets the highlight selection background.
        /// </summary>
        /// <value>The highlight selection background.</value>
        public Brush HighlightSelectionBackground
        {
            // Selection highlight uses the ordinary value-cell background.
            get { return this.ValueBackgroundBrush; }
        }

        /// <summary>
        /// Gets the highlight selection foreground.
        /// </summary>
        /// <value>The highlight selection foreground.</value>
        public Brush HighlightSelectionForeground
        {
            get { return Brushes.White; }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Listed as a top-to-bottom pair, but StartPoint and EndPoint below reverse the
                // direction.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1E7EE"), 0.000), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC9CED5"), 1.000) });
                // The gradient runs from y = 0.984 up to y = 0.001, so #FFE1E7EE sits at the
                // bottom and #FFC9CED5 at the top. This is the inverse of the header background.
                linearGradientBrush.StartPoint = new Point(0.500000, 0.984);
                linearGradientBrush.EndPoint = new Point(0.500000, 0.001);
                return linearGradientBrush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get { return HeaderForegroundBrush; }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get { return SortWidgetBrush; }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            // This uses MidnightBlue directly rather than HeaderForegroundBrush, so it will not
            // follow a change to the header foreground.
            get { return Brushes.MidnightBlue; }
        }

        public Brush FilterButtonInnerBrush
        {
            get { return SortWidgetBrush; }
        }

        public Brush FilterButtonOuterBrush
        {
            // The same "#3E6398" is parsed separately in ColumnOptionsButtonBorderBrush. Changing
            // one does not change the other.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#3E6398"); }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#3E6398"); }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#858584"); }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#ACB2BD"); }
        }

        public Brush FilterButtonAppliedBrush
        {
            get { return Brushes.WhiteSmoke; }
        }

        public Brush PlusMinusButtonBackground
        {
            get { return this.HeaderBackgroundBrush; }
        }

        public Brush PlusMinusButtonForeground
        {
            // This goes through RowHeaderForeground to SortWidgetBrush, so a plus/minus glyph
            // matches the row-header text.
            get { return this.RowHeaderForeground; }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get { return this.HeaderInnerBorder; }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only Top and Left are set, so the corner cell's right and bottom edges come from
                // neighbouring cells or stay undrawn. The left pen reuses the 0.3-wide #FF808080
                // used for header bottoms.
                CellBordersInfo cellBordersInfo = new CellBordersInfo();
                cellBordersInfo.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")), 0.100);
                cellBordersInfo.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF808080")), 0.300);
                return cellBordersInfo;
            }
        }

        /// <summary>
        /// Gets the nested header cell border.
        /// </summary>
        /// <value>The nested header cell border.</value>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                CellBordersInfo cellBordersInfo = new CellBordersInfo();
                cellBordersInfo.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")), 0.100);
                return cellBordersInfo;
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                CellBordersInfo cellBordersInfo = new CellBordersInfo();
                // This is the left edge that HeaderCellBorders omits, in the same colour and width
                // as the header top pen.
                cellBordersInfo.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA2A2A2")), 0.100);
                return cellBordersInfo;
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                CellBordersInfo cellBordersInfo = new CellBordersInfo();
                // This matches the Right pen of HeaderCellBorders.
                cellBordersInfo.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8D8D8D")), 0.100);
                return cellBordersInfo;
            }
        }

        public Brush DragDropIndicatorBrush
        {
            // The drag-drop indicator resolves through FilterButtonInnerBrush to SortWidgetBrush.
            get { return this.FilterButtonInnerBrush; }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        public Brush HoveringRecordCellBackground
        {
            // New brush on every read, unlike the shared static brushes used for selection below.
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
            // This system brush tracks the Windows colour settings at the time it is read, so the
            // grid border ignores this dark scheme.
            get { return SystemColors.WindowFrameBrush; }
        }

        public Thickness GridBorderThickness
        {
            get { return new Thickness(1); }
        }

        #endregion Properties 
    }
}
