using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Class for custom visual style
    /// </summary>
    public class GridDataOffice2007BlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region IVisualStyle Members
        /// <summary>
        /// Only rowBackground and alternateRowBackground are cached. Every other getter in this
        /// class builds a new brush, pen or font on each read, so a caller may modify what it
        /// receives without affecting any other caller's copy.
        /// </summary>
        Brush rowBackground;
        Brush alternateRowBackground;
        /// <summary>
        /// Returns the header background
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                // Built fresh from HeaderBackgroundBrush on every read. A change to the header
                // gradient also changes RowHeaderSelectionBackground, PlusMinusButtonBackground
                // and PlusMinusExpandedButtonBackground.
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the hovering cell foreground.
        /// </summary>
        /// <value>The hovering cell foreground.</value>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                // Hover changes only a record cell's background, and the text keeps
                // ValueForegroundBrush's colour. HighlightSelectionForeground and
                // CurrentCellSelectionForeground use the same colour, #FF485565.
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the in builtblack brush.
        /// </summary>
        /// <value>The in builtblack brush.</value>
        public Brush InBuiltBlackBrush
        {
            get
            {
                // Returns a new, modifiable black brush on every read.
                // ColumnOptionsPopupForeground and ColumnOptionsCloseButtonBrush both come from
                // here.
                return new SolidColorBrush(Colors.Black);
            }
        }
        /// <summary>
        /// Gets the hovering group caption cell background.
        /// </summary>
        /// <value>The hovering group caption cell background.</value>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                // Brushes.Transparent is a shared frozen WPF brush that callers cannot modify,
                // unlike the SolidColorBrush objects built elsewhere here. The same holds for
                // Brushes.White, WhiteSmoke and Gray returned by other members.
                return Brushes.Transparent;

            }
        }

        /// <summary>
        /// Returns the plus minus expanded button background.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return PlusMinusButtonBackground;
            }
        }

        /// <summary>
        /// Returns the plus minus expanded button border brush
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
        }

        /// <summary>
        /// Returns the plus minus expanded button foreground.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return PlusMinusButtonForeground;
            }
        }

        /// <summary>
        /// Returns the plus minus hover button background
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Stops 0.499 and 0.507 are almost equal, which gives a hard colour step instead
                // of a blend. The axis starts at y = 0.101, so an offset t lands at 0.101 + 0.899
                // * t of the height. The step therefore falls near 0.55 (0.499 → 0.549, 0.507 →
                // 0.557). Above y = 0.101 the brush pads with the first stop's colour.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"),0.022),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"),0.499),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"),0.507),                    
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0.101);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);

                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the plus minus hover button border brush
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
        }

        /// <summary>
        /// Returns the plus minus hover button foreground
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Returns the plus minus caption selected button background
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // Stops 0.304 and 0.31 form a hard step. With the axis starting at y = 0.101 it
                // lands near 0.37 of the height (0.101 + 0.899 * 0.304 ≈ 0.374). The last stop
                // repeats the second colour, so the lower part fades back to it.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"),0.012),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"),0.304),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"),0.31),                    
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0.101);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);

                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the plus minus caption selected button border brush
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"),0.00),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"),0.996)});
                // The end stop 0.996 maps to 0.101 + 0.899 * 0.996 ≈ 0.996 of the height, so the
                // second colour is reached only at the bottom edge.
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0.101);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the plus minus caption selected button foreground
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Returns the header option hover background
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFCFD"),0.046),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6E0"),0.904)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0.101);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);

                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the header option checked background
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stops are listed out of order, but WPF places them by Offset. The darker
                // #FFD6D6E0 therefore sits at the top and #FFFBFCFD near the bottom, which is the
                // reverse of HeaderOptionsHoverBackground.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFCFD"),0.975),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6E0"),0)});
                linearBrush.StartPoint = new System.Windows.Point(0.659, 0.045);
                linearBrush.EndPoint = new System.Windows.Point(0.659, 0.988);

                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the header option border brush
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051"));
            }
        }

        /// <summary>
        /// Returns the row background
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                // Created on first read and then handed out as the same unfrozen instance every
                // time, so changing its Color through any reference changes it for every holder.
                // WPF ties an unfrozen brush to the thread that created it, so the first read
                // belongs on the thread that draws the grid.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return rowBackground;
            }
        }

        /// <summary>
        /// Returns the alternate row background
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                // Follows the same caching rule as RowBackground. Every caller shares this one
                // instance.
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF5F6F8"));
                }
                return alternateRowBackground;
            }
        }

        /// <summary>
        /// Returns the header inner border
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD"));
            }
        }

        /// <summary>
        /// Returns the header inner border thickness
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness order is left, top, right, bottom. The top edge is half as thick as
                // the other three (0.25 against 0.5).
                return new Thickness(0.5, 0.25, 0.5, 0.5);
            }
        }

        /// <summary>
        /// Returns the header background brush
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFCFDFE"),0.061),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD7D7E1"),0.896)});
                // This axis runs the full height (0 to 1), whereas the header hover gradients
                // start at 0.101.
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);

                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the header foreground brush
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF00080E"));
            }
        }

        /// <summary>
        /// Returns the filter popup background brush
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Uses the same stops and axis as HeaderBackgroundBrush but is written out
                // separately, so a change to the header gradient does not carry over to the filter
                // popup.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFCFDFE"),0.061),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD7D7E1"),0.896)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);

                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the filter popup foreground brush
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF00080E"));
            }
        }

        /// <summary>
        /// Returns the header hover background
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Duplicates HeaderOptionsHoverBackground stop for stop and point for point. Keep
                // the two in step by hand.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFCFD"),0.046),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6E0"),0.904)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0.101);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }

        /// <summary>
        /// Gets the header hover foreground brush.
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Hover keeps the header text colour, and only the background changes, through
                // HeaderHoverBackgroundBrush.
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Returns the sort widget background
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF00080E"));
            }
        }

        /// <summary>
        /// Returns the current cell border background
        /// </summary>
        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFBB83D"));
            }
        }

        /// <summary>
        /// Returns the current cell border width
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                // WPF measures this in device-independent pixels (1/96 inch). At 96 DPI, 0.5 is
                // half a device pixel.
                return 0.5;
            }
        }

        /// <summary>
        /// Returns the value font
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Returns the hovering record cell background
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"),0.022),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"),0.499),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"),0.507),                    
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"),1)});
                // Uses the same stops as PlusMinusHoverButtonBackground, but the axis starts at y
                // = 0. The hard step therefore sits at half the height (0.499 to 0.507) instead of
                // near 0.55.
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the highlight brush.
        /// </summary>
        /// <value>The highlight brush.</value>
        public Brush HighlightBrush
        {
            get
            {
                // Identical to HoveringRecordCellBackground but built separately, so an edit to
                // one leaves the other unchanged.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"),0.022),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"),0.499),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"),0.507),                    
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the hovering cell background
        /// </summary>
        public Brush HoveringCellBackground
        {
            get
            {
                // Shares its first three stops with PlusMinusCaptionSelectedButtonBackground, with
                // two differences. The axis starts at y = 0, which puts the step at about 0.30 of
                // the height. The last stop is #FFFEE89A, not #FFFFBA6B.
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"),0.012),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"),0.304),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"),0.31),                    
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEE89A"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the highlight selection background.
        /// </summary>
        /// <value>The highlight selection background.</value>
        public Brush HighlightSelectionBackground
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEE"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE7B1"),0.413),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFDCF4C"),0.524),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE496"),0.929),              
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFEDAF"),0.976),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFDD88"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the highlight foreground.
        /// </summary>
        /// <value>The highlight foreground.</value>
        public Brush HighlightSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }
        /// <summary>
        /// Returns the group area background brush
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF535353");
            }
        }
        /// <summary>
        /// Returns the group area forgeround brush
        /// </summary>
        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFFFF");
            }
        }

        /// <summary>
        /// Returns the header cell Borders
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // No Left pen is set, so a header cell draws only its top, bottom and right edges.
                // The line between two neighbouring header cells therefore comes from one cell's
                // Right pen. Each side gets its own brush, so changing one side's brush leaves the
                // others alone.
                return new CellBordersInfo {Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2) };
            }
        }

        /// <summary>
        /// Returns the header text font
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                // FontWeight is not set here, so the semibold look comes only from the family name
                // and FontWeight keeps GridFontInfo's default. GroupHeaderFont returns this
                // property, so a change here also changes group headers.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };

            }
        }

        /// <summary>
        /// Returns the value cell borders
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // All four sides are set at 0.18. NestedHeaderCellBorder returns this same set, so
                // a change here also restyles nested headers.
                return new CellBordersInfo {Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD")), 0.18), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD")), 0.18), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD")), 0.18), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD")), 0.18) };
            }
        }

        /// <summary>
        /// Returns the value foreground brush
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }

        /// <summary>
        /// Returns the group header font
        /// </summary>
        public GridFontInfo GroupHeaderFont
        {
            get
            {
                return HeaderFont;
            }
        }

        /// <summary>
        /// Returns the group cell borders
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // Unlike HeaderCellBorders, all four sides are set here, in the same #FF4C5051 at
                // 0.2.
                return new CellBordersInfo {Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2), Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2), Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2), Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C5051")), 0.2) };
            }
        }

        /// <summary>
        /// Returns the group cell border margins
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness order is left, top, right, bottom: 1 on the left and top, 2 on the
                // right and bottom.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Returns the value background brush
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Returns the header text margins
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left and Right are set, and Top and Bottom keep their defaults.
                // ValueTextMargins sets Left alone.
                return new CellMarginsInfo { Left = 4, Right = 4 };
            }
        }

        /// <summary>
        /// Returns the value text margins
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new CellMarginsInfo { Left = 4 };
            }
        }

        /// <summary>
        /// Returns the summary caption background
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE6E7E9"));
            }
        }

        /// <summary>
        /// Returns the summary row background
        /// </summary>
        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFBE292"));
            }
        }

        /// <summary>
        /// Returns the summary caption foreground
        /// </summary>
        public Brush SummaryCaptionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000802"));
            }
        }

        /// <summary>
        /// Returns the summary caption font
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                // Like HeaderFont, this leaves FontWeight unset, whereas ValueFont sets it to
                // Normal explicitly.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily ("Segoe UI") ,
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Returns the summary row foreground
        /// </summary>
        public Brush SummaryRowForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000B05"));
            }
        }

        /// <summary>
        /// Gets the summary row font.
        /// </summary>
        public GridFontInfo SummaryRowFont
        {
            get
            {
                // Returns ValueFont, so summary rows always use the value cell font.
                return ValueFont;
            }
        }

        /// <summary>
        /// Returns the row header selction background
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Returns the same gradient as RowHeaderBackground, so a selected row header is
                // drawn like an unselected one.
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Returns the row header foreground
        /// </summary>
        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9199A4"));
            }
        }

        /// <summary>
        /// Returns the plus minus button background
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                // PlusMinusExpandedButtonBackground also reads this, so the plain and expanded
                // button backgrounds are both the header gradient.
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Returns the plus minus button foreground
        /// </summary>
        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF304860"));
            }
        }

        /// <summary>
        /// Returns the plus minus button border brush
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // PlusMinusExpandedButtonBorderBrush and PlusMinusHoverButtonBorderBrush both read
                // this property, so all three button borders follow HeaderInnerBorder.
                return HeaderInnerBorder;
            }
        }

        /// <summary>
        /// Returns the column option popup background
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF9F9FA"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D9DE"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0.016);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 0.999);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the column option popup foreground
        /// </summary>
        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Returns the column option button background
        /// </summary>
        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"),1)});
                // The axis runs diagonally from (0.168, 0.081) to (0.603, 0.712), and beyond the
                // end point the last colour is held. FilterButtonInnerBrush repeats these stops
                // and points.
                linearBrush.StartPoint = new System.Windows.Point(0.168, 0.081);
                linearBrush.EndPoint = new System.Windows.Point(0.603, 0.712);
                return linearBrush;
            }
        }
        /// <summary>
        /// Returns the column option button border brush
        /// </summary>
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7E7E7E"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"),1)});
                // The axis is almost vertical, drifting 0.006 to the right over 0.566 of the
                // height. FilterButtonOuterBrush repeats the same stops and points.
                linearBrush.StartPoint = new System.Windows.Point(0.388, 0.196);
                linearBrush.EndPoint = new System.Windows.Point(0.394, 0.762);
                return linearBrush;
            }
        }

        /// <summary>
        /// Returns the close button brush of column option popup.
        /// </summary>
        public Brush ColumnOptionsCloseButtonBrush
        { get { return InBuiltBlackBrush; } }

        /// <summary>
        /// Returns the filter button inner brush
        /// </summary>
        public Brush FilterButtonInnerBrush
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.168, 0.081);
                linearBrush.EndPoint = new System.Windows.Point(0.603, 0.712);
                return linearBrush;
            }
        }
        /// <summary>
        /// Returns the filter button outer brush
        /// </summary>
        public Brush FilterButtonOuterBrush
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF7E7E7E"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B3B3B"),1)});
                linearBrush.StartPoint = new System.Windows.Point(0.388, 0.196);
                linearBrush.EndPoint = new System.Windows.Point(0.394, 0.762);
                return linearBrush;
            }
        }


        /// <summary>
        /// Returns the filter button hover inner brush
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                // This string has no alpha pair, unlike the eight-digit strings elsewhere. Its RGB
                // matches RowHeaderForeground (#FF9199A4).
                return GridUtil.GetXamlConvertedValue<Brush>("#9199A4");
            }
        }

        /// <summary>
        /// Returns the filter button hover outer brush
        /// </summary>
        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                // Also written without an alpha pair, like FilterButtonHoverInnerBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#4C535C");
            }
        }

        /// <summary>
        /// Return filter button applied brush
        /// </summary>
        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.WhiteSmoke;
            }
        }

        /// <summary>
        /// Returns the top-left cell header cell border
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Sets one side only at width 1, five times the 0.2 pen of HeaderCellBorders.
                return new CellBordersInfo {Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD")), 1) };
            }
        }


        /// <summary>
        /// Returns the nested header cell border
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return ValueCellBorders;
            }
        }

        /// <summary>
        /// Returns the first header cell border
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Sets only the Left side, at 1, in a lighter grey than the #FFBDBDBD used by
                // TopLeftCellHeaderCellBorder and LastHeaderColumnBorder.
                return new CellBordersInfo {Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF3F3F3")), 1) };
            }
        }

        /// <summary>
        /// Returns the last header column border
        /// </summary>
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo { Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBDBDBD")), 1) };
            }
        }

        /// <summary>
        /// Returns the drag drop indicator brush
        /// </summary>
        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Reads FilterButtonInnerBrush, so the drag-drop indicator follows any change to
                // the filter button inner gradient.
                return FilterButtonInnerBrush;
            }
        }

        /// <summary>
        /// Returns the drag drop indicator outer brush.
        /// </summary>
        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }
        /// <summary>
        /// Returns the group caption selection background.
        /// </summary>
        /// <value>The group caption selection background.</value>
        public Brush GroupCaptionSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFBD69")); }
        }
        /// <summary>
        /// Returns the group caption selection foreground.
        /// </summary>
        /// <value>The group caption selection foreground.</value>
        public Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000802")); }
        }
        /// <summary>
        /// Returns the current cell selection background.
        /// </summary>
        /// <value>The current cell selection background.</value>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                LinearGradientBrush linearBrush = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEE"),0.000),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF3D58F"),0.413),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF1B634"),0.524),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7D14A"),0.887),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBD88B"),0.976),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFDD88"),1)});
                // Uses the same six offsets as HighlightSelectionBackground, except 0.887 in place
                // of 0.929, with its own colour at each stop.
                linearBrush.StartPoint = new System.Windows.Point(0.5, 0);
                linearBrush.EndPoint = new System.Windows.Point(0.5, 1);
                return linearBrush;
            }
        }
        /// <summary>
        /// Returns the current cell selection foreground.
        /// </summary>
        /// <value>The current cell selection foreground.</value>
        public Brush CurrentCellSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565")); }
        }

        /// <summary>
        /// Gets the grid border brush.
        /// </summary>
        /// <value>The grid border brush.</value>
        public Brush GridBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF4C5051");
            }
        }
        /// <summary>
        /// Gets the grid border thickness.
        /// </summary>
        /// <value>The grid border thickness.</value>
        public Thickness GridBorderThickness
        {
            get
            {
                // One unit on all four sides. GridBorderBrush uses the same #FF4C5051 as the
                // header cell borders.
                return new Thickness(1);
            }
        }
        #endregion

    }
}
