/*
 * Supplies the fixed colours, gradients, fonts, cell borders and text margins that a grid control
 * reads to paint headers, rows, group captions, summaries, popups and plus/minus buttons. It does
 * this through two style interfaces. Nearly every member is a getter that builds a new brush, pen
 * or font object on each read. RowBackground and AlternateRowBackground instead create their brush
 * once and keep it. Many members simply forward to another member, so a few base values feed
 * several parts of the grid. HeaderBackgroundBrush, InBuiltBlackBrush, ValueBackgroundBrush,
 * HeaderForegroundBrush, ValueFont and HeaderFont are examples. No call order is needed, and the
 * only state is the two cached brush fields.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One object serves both interfaces. Members that several surfaces share are written once and
    /// reached by forwarding properties, so editing a base member changes every surface that
    /// forwards to it.
    /// </summary>
    public class GridDataSyncBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so the row header gets a freshly built copy of the
        /// header gradient on every read.
        /// </summary>
        public Brush RowHeaderBackground => HeaderBackgroundBrush;
        public Brush HoveringRecordCellForeground => ValueForegroundBrush;
        /// <summary>
        /// A new SolidColorBrush is created on each read. ValueForegroundBrush forwards here, and
        /// so do HoveringRecordCellForeground and the summary foregrounds through it, as well as
        /// HighlightSelectionForeground. Changing this one brush recolours all of that text.
        /// </summary>
        public Brush InBuiltBlackBrush => new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Brushes.Transparent is a shared, frozen WPF brush, unlike the newly constructed brushes
        /// elsewhere in this class.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground => Brushes.Transparent;
        /// <summary>
        /// The three expanded-button members reuse the plain plus/minus button values. The chain
        /// ends in HeaderBackgroundBrush, HeaderInnerBorder and a fixed foreground, so expanded and
        /// collapsed buttons look alike.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground => PlusMinusButtonBackground;
        public Brush PlusMinusExpandedButtonBorderBrush => PlusMinusButtonBorderBrush;
        public Brush PlusMinusExpandedButtonForeground => PlusMinusButtonForeground;
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // The stops at 0.499 and 0.507 lie only 0.008 apart, which gives a near-hard
                // colour change across the middle of the button.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1) });
                // Both points share x = 0.5, so the gradient runs straight down. Starting at y =
                // 0.101 means the band above that line is filled with the first stop's colour.
                brush.StartPoint = new global::System.Windows.Point(0.5, 0.101);
                brush.EndPoint = new global::System.Windows.Point(0.5, 1);
                return brush;
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Same stops and points as PlusMinusCaptionSelectedButtonBorderBrush, but built
                // separately, so editing one leaves the other unchanged.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) }); ;
                brush.StartPoint = new global::System.Windows.Point(0.5, 0.101);
                brush.EndPoint = new global::System.Windows.Point(0.5, 1);
                return brush;
            }
        }
        public Brush PlusMinusHoverButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // The stops at 0.304 and 0.31 are close together, giving a sharp edge about a
                // third of the way down.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1) });
                brush.StartPoint = new global::System.Windows.Point(0.5, 0.101);
                brush.EndPoint = new global::System.Windows.Point(0.5, 1);
                return brush;
            } 
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) }); ;
                brush.StartPoint = new global::System.Windows.Point(0.5, 0.101);
                brush.EndPoint = new global::System.Windows.Point(0.5, 1);
                return brush;
            }
        }
        /// <summary>
        /// Same colour text as PlusMinusHoverButtonForeground, but a separate literal, so the two
        /// must be kept in step by hand.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // A vertical two-stop gradient. Its start point at y = 0.101 leaves the top tenth
                // filled with the offset-0 colour.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1) });
                brush.StartPoint = new global::System.Windows.Point(0.5, 0.101);
                brush.EndPoint = new global::System.Windows.Point(0.5, 1);
                return brush;
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stop at offset 0.996 is listed before the stop at offset 0, so position
                // comes from the offset values and not from list order.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 0) });
                // The gradient runs from y = 0.155 to y = 1.328, a length of 1.173. The element's
                // bottom edge therefore sits at offset (1 − 0.155) / 1.173 ≈ 0.72, and the 0.996
                // stop is never fully reached inside the element. The top edge falls at about
                // −0.13, so it shows the offset-0 colour.
                brush.StartPoint = new global::System.Windows.Point(0.823, 0.155);
                brush.EndPoint = new global::System.Windows.Point(0.823, 1.328);
                return brush;
            }
        }
        public Brush HeaderOptionsBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));

        /// <summary>
        /// Backing field for RowBackground. It stays null until the first read, which assigns it;
        /// later reads return that same instance.
        /// </summary>
        private Brush rowBackground;
        public Brush RowBackground
        {
            get
            {
                // Lazy creation: the SolidColorBrush is built on the first read only, so every
                // caller shares one object for the normal row background.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return rowBackground;
            }
        }
        /// <summary>
        /// Backing field for AlternateRowBackground, filled on first read just like rowBackground.
        /// </summary>
        private Brush alternateRowBackground;
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // Uses the same colour text as RowBackground, so alternating rows draw the
                    // same as normal rows, yet it is a separate cached object.
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return alternateRowBackground;
            }
        }
        public Brush HeaderInnerBorder => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5"));

        /// <summary>
        /// A uniform 0.18 on all four sides. This is thinner than the 0.2 and 0.3 pen widths used
        /// for cell borders below.
        /// </summary>
        public Thickness HeaderInnerBorderThickness => new Thickness(0.18);
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Base gradient for the header. RowHeaderBackground, RowHeaderSelectionBackground
                // and PlusMinusButtonBackground forward here, so a change here recolours all of
                // them.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF578FD4"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF538ACF"), 0.318681), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3360A2"), 0.604396), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF305C9E"), 1) });
                // The start lies above the box (y ≈ −0.043) and the end is short of its bottom (y
                // ≈ 0.929). The top edge maps to offset ≈ 0.043 / 0.972 ≈ 0.044 and the bottom
                // edge to ≈ 1.043 / 0.972 ≈ 1.07. The lowest strip of the element therefore shows
                // the last stop colour.
                brush.StartPoint = new global::System.Windows.Point(0.5, -0.0430693);
                brush.EndPoint = new global::System.Windows.Point(0.5, 0.928826);
                return brush;
            }
        }
        public Brush HeaderForegroundBrush => Brushes.White;
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Repeats HeaderBackgroundBrush's stops and points as separate literals rather
                // than forwarding, so the two change independently.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF578FD4"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF538ACF"), 0.318681), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3360A2"), 0.604396), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF305C9E"), 1) });
                brush.StartPoint = new global::System.Windows.Point(0.5, -0.0430693);
                brush.EndPoint = new global::System.Windows.Point(0.5, 0.928826);
                return brush;
            
            }
        }
        public Brush FilterPopupForegroundBrush => Brushes.Black;

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The stops at 0.510964 and 0.511014 are only 0.00005 apart, which draws a hard
                // colour edge just below the middle of the hovered header.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF84EDF7"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF42B3DE"), 0.357143), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF429CC2"), 0.510964), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2B8FBA"), 0.511014), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0085AA"), 0.604396), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49B9E4"), 1) });
                brush.StartPoint = new global::System.Windows.Point(0.5, -0.0511562);
                brush.EndPoint = new global::System.Windows.Point(0.5, 1.00518);
                return brush;
            }
        }
        public Brush HeaderHoverForegroundBrush => HeaderForegroundBrush;
        public Brush SortWidgetBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE1F3FC"));
        /// <summary>
        /// Every font member is set explicitly here. SummaryCaptionFont and SummaryRowFont forward
        /// to this property, and each read returns a new GridFontInfo.
        /// </summary>
        public GridFontInfo ValueFont => new GridFontInfo() { FontFamily = new global::System.Windows.Media.FontFamily("Segoe UI"), FontSize = 12, FontStretch = global::System.Windows.FontStretches.Normal, FontStyle = global::System.Windows.FontStyles.Normal, FontWeight = FontWeights.Normal, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };

        public Brush HoveringRecordCellBackground
        {
            get
            {             
                // A three-stop vertical gradient. Its end at y ≈ 0.825 leaves the lower part of
                // the cell filled with the last stop's colour.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E1F3FC"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"), 0.549451), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E6F5FC"), 1) });
                brush.StartPoint = new global::System.Windows.Point(0.5, -0.00285119);
                brush.EndPoint = new global::System.Windows.Point(0.5, 0.825156);
                return brush;
            }
        }

        public Brush HighlightBrush { get
            {
                // Identical stops and points to HoveringRecordCellBackground, kept as a separate
                // literal instead of forwarding.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E1F3FC"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"), 0.549451), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E6F5FC"), 1) });
                brush.StartPoint = new global::System.Windows.Point(0.5, -0.00285119);
                brush.EndPoint = new global::System.Windows.Point(0.5, 0.825156);
                return brush;
            }
        }

        /// <summary>
        /// Converted straight to a Brush from six-digit colour text, unlike most members, which
        /// first build a Color and then wrap it in a new SolidColorBrush.
        /// </summary>
        public Brush GroupAreaBackgroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#4A88C6");
        public Brush GroupAreaForegroundBrush => HeaderForegroundBrush;
        /// <summary>
        /// Pens are set for top, bottom and right only. FirstHeaderColumnBorder and
        /// LastHeaderColumnBorder below supply a left or right pen separately.
        /// </summary>
        public CellBordersInfo HeaderCellBorders => new CellBordersInfo()
        {
            Top = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
            Bottom = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
            Right = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
        };

        /// <summary>
        /// Only the family and size are set. The other GridFontInfo members keep whatever defaults
        /// that type has, unlike the fully specified ValueFont. GroupHeaderFont forwards here.
        /// </summary>
        public GridFontInfo HeaderFont => new GridFontInfo { FontFamily= new global::System.Windows.Media.FontFamily("Segoe UI Semibold"), FontSize= 12 };

        /// <summary>
        /// Four 0.2-wide pens on the same colour as HeaderInnerBorder. Each pen gets its own new
        /// brush on every read.
        /// </summary>
        public CellBordersInfo ValueCellBorders => new CellBordersInfo() { Top= new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2), Bottom = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2), Left =  new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2), Right = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2) };

        public Brush ValueForegroundBrush => InBuiltBlackBrush;

        public GridFontInfo GroupHeaderFont => HeaderFont;

        /// <summary>
        /// Unlike HeaderCellBorders, all four sides get a 0.3-wide pen here.
        /// </summary>
        public CellBordersInfo GroupCellBorders => new CellBordersInfo() { Top = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3), Bottom = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3), Right = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3), Left = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3) };

        /// <summary>
        /// Thickness takes left, top, right, bottom, so this is 1 on the left and top and 2 on the
        /// right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins => new CellMarginsInfo(new Thickness(1,1,2,2));

        public Brush ValueBackgroundBrush => Brushes.White;

        /// <summary>
        /// Left and right padding of 4 for header text. ValueTextMargins below sets only the left
        /// side.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins => new CellMarginsInfo() { Left = 4, Right = 4};

        public CellMarginsInfo ValueTextMargins => new CellMarginsInfo() { Left = 4 };

        public Brush SummaryCaptionBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F5F5F5"));

        public Brush SummaryRowBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#6BC2E7"));

        public Brush SummaryCaptionForeground => ValueForegroundBrush;

        public GridFontInfo SummaryCaptionFont => ValueFont;

        public Brush SummaryRowForeground => ValueForegroundBrush;

        public GridFontInfo SummaryRowFont => ValueFont;

        public Brush RowHeaderSelectionBackground => HeaderBackgroundBrush;

        public Brush RowHeaderForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE1F3FC"));

        /// <summary>
        /// Forwards to ValueBackgroundBrush, so the current-cell border has the same colour as the
        /// value background.
        /// </summary>
        public Brush CurrentCellBorderBrush => ValueBackgroundBrush;

        public double CurrentCellBorderWidth => 0.5;

        /// <summary>
        /// Also ValueBackgroundBrush, paired with the black InBuiltBlackBrush foreground below.
        /// </summary>
        public Brush HighlightSelectionBackground => ValueBackgroundBrush;

        public Brush HighlightSelectionForeground => InBuiltBlackBrush;

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // These stops are ordered top to bottom in the code, but the points make the
                // gradient run upward.
                var brush = new global::System.Windows.Media.LinearGradientBrush(new global::System.Windows.Media.GradientStopCollection() { new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2F5C9E"), 0), new global::System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF548DD1"), 1) });
                // The start at y = 0.984 is near the bottom and the end at y = 0.001 is at the
                // top. Offset 0 is therefore drawn at the bottom of the popup.
                brush.StartPoint = new global::System.Windows.Point(0.5, 0.984);
                brush.EndPoint = new global::System.Windows.Point(0.5, 0.001);
                return brush;
            }
        }

        /// <summary>
        /// Channels 208, 219, 229 match the hex pair D0, DB, E5 used for HeaderInnerBorder, here
        /// written as decimal bytes.
        /// </summary>
        public Brush ColumnOptionsPopupForeground => new SolidColorBrush(Color.FromArgb((byte)255,(byte)208, (byte)219, (byte)229));

        /// <summary>
        /// Bytes 225, 243, 252 equal hex E1, F3, FC, the same values that SortWidgetBrush and the
        /// filter-button brushes use as text.
        /// </summary>
        public Brush ColumnOptionsButtonBackground => new SolidColorBrush(Color.FromArgb((byte)255, (byte)225, (byte)243, (byte)252));

        public Brush ColumnOptionsButtonBorderBrush => Brushes.Transparent;

        public Brush ColumnOptionsCloseButtonBrush => new SolidColorBrush(Color.FromArgb((byte)255, (byte)225, (byte)243, (byte)252));

        /// <summary>
        /// DragDropIndicatorBrush forwards to this member, so changing the filter button colour
        /// also changes the drag indicator.
        /// </summary>
        public Brush FilterButtonInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#E1F3FC");
        public Brush FilterButtonOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#E1F3FC");
        public Brush FilterButtonHoverInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
        public Brush FilterButtonHoverOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
        public Brush FilterButtonAppliedBrush => Brushes.White;
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so each read builds a new header gradient for the
        /// button.
        /// </summary>
        public Brush PlusMinusButtonBackground => HeaderBackgroundBrush;

        public Brush PlusMinusButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));

        /// <summary>
        /// Forwards to HeaderInnerBorder; PlusMinusExpandedButtonBorderBrush reaches the same
        /// colour through this member.
        /// </summary>
        public Brush PlusMinusButtonBorderBrush => HeaderInnerBorder;
        public CellBordersInfo TopLeftCellHeaderCellBorder => new CellBordersInfo() { Top = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2), Bottom = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2), Left = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2), Right = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD0DBE5")), 0.2) };

        /// <summary>
        /// Only a top pen is set for nested header cells.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder => new CellBordersInfo() { Top = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3) };

        /// <summary>
        /// Adds a left pen, the side that HeaderCellBorders leaves unset.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder => new CellBordersInfo() { Left = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3) };

        /// <summary>
        /// A right pen only, with the same colour and 0.3 width as the right pen in
        /// HeaderCellBorders.
        /// </summary>
        public CellBordersInfo LastHeaderColumnBorder => new CellBordersInfo() { Right = new global::System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3) };

        public Brush DragDropIndicatorBrush => FilterButtonInnerBrush;

        public Brush DragDropIndicatorOuterBrush => Brushes.Gray;

        public Brush GroupCaptionSelectionBackground => Brushes.BlanchedAlmond;

        public Brush GroupCaptionSelectionForeground => Brushes.Green;

        public Brush CurrentCellSelectionBackground => Brushes.Yellow;

        public Brush CurrentCellSelectionForeground => Brushes.Brown;

        /// <summary>
        /// Taken from SystemColors, so the grid frame follows the system window-frame colour
        /// instead of a fixed value in this class.
        /// </summary>
        public Brush GridBorderBrush => SystemColors.WindowFrameBrush;

        /// <summary>
        /// A uniform 1-unit frame on all four sides of the grid.
        /// </summary>
        public Thickness GridBorderThickness => new Thickness(1);
    }
}
