/*
 * Supplies a fixed WPF look for a grid: brushes, pens, fonts, margins and thicknesses for headers,
 * rows, group captions, summary rows, plus/minus buttons, filter and column-option controls,
 * selection, hover, drag-drop indicators and the outer border. Each value is a read-only property,
 * and most getters build a new object on every read, either from a hex color string passed through
 * GridUtil.GetXamlConvertedValue or from a WPF named color, so callers of those getters get their
 * own instance. The only state kept between reads is a lazily cached row background, which the
 * alternate row background then hands out as the same object. Many properties forward to others,
 * so editing a base property such as HeaderBackgroundBrush, HeaderFont, HeaderCellBorders or
 * InBuiltBlackBrush also changes what its forwarders return. No call order is needed; any property
 * can be read first.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Holds no constructor logic and only two lazily filled fields, so an instance can be created
    /// and read anywhere. Because most getters construct new, unfrozen WPF brushes and pens, every
    /// read allocates, and each returned object is tied to the thread that read it.
    /// </summary>
    public class GridDataLegacyVS2010VisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region IGridDataVisualStyle Members

        #region Row Headers

        /// <summary>
        /// Reuses the column header gradient, so row headers and column headers share one look;
        /// each read still receives a separate gradient built by HeaderBackgroundBrush.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }

        }

        /// <summary>
        /// Resolves through ValueForegroundBrush to InBuiltBlackBrush, so text in a hovered record
        /// matches ordinary value text and arrives as a new solid black brush each time.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Builds a new, unfrozen SolidColorBrush on every read rather than returning the shared,
        /// frozen Brushes.Black, so each of the properties that forward here hands out an
        /// independent brush that a caller can modify.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// The expanded background, border and foreground all use one color, so an expanded button
        /// draws as a single solid block; each of the three getters still creates its own brush.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D"));
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D"));
            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D"));
            }
        }

        /// <summary>
        /// Vertical gradient with eight stops: thin bands along the top edge (offsets 0 to 0.042)
        /// and bottom edge (0.958 to 1), a blend between 0.422 and 0.484, and a flat stretch from
        /// 0.484 to 0.958 because both of those stops carry the same color.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                LinearGradientBrush hoverBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAEB3B8"), 0),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0EEE7"), 0.01),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.042),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.422),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.484),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.958),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF293955"), 0.99),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF47566E"), 1)

                                                                                     });
                // StartPoint and EndPoint are relative to the painted area by default, so (0.5, 0)
                // to (0.5, 1) runs the gradient straight down from the top edge to the bottom
                // edge.
                hoverBackgroundBrush.StartPoint = new Point(0.5, 0);
                hoverBackgroundBrush.EndPoint = new Point(0.5, 1);
                return hoverBackgroundBrush;
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE4C365"));
            }
        }

        /// <summary>
        /// Same stops and direction as PlusMinusHoverButtonBackground but built separately, so
        /// editing this stop list does not change the background brush.
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                LinearGradientBrush hoverForegroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAEB3B8"), 0),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0EEE7"), 0.01),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.042),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.422),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.484),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.958),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF293955"), 0.99),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF47566E"), 1)

                                                                                     });
                hoverForegroundBrush.StartPoint = new Point(0.5, 0);
                hoverForegroundBrush.EndPoint = new Point(0.5, 1);
                return hoverForegroundBrush;
            }
        }

        /// <summary>
        /// The caption-selected background, border and foreground repeat the expanded button's
        /// single color, so a selected caption's button looks the same as an expanded one.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D"));
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D"));
            }
        }

        /// <summary>
        /// A third independent copy of the plus/minus hover gradient; changing the hover look here
        /// leaves the two plus/minus hover brushes as they are.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                LinearGradientBrush hoverBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAEB3B8"), 0),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0EEE7"), 0.01),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.042),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.422),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.484),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.958),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF293955"), 0.99),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF47566E"), 1)

                                                                                     });
                hoverBackgroundBrush.StartPoint = new Point(0.5, 0);
                hoverBackgroundBrush.EndPoint = new Point(0.5, 1);
                return hoverBackgroundBrush;
            }
        }

        /// <summary>
        /// Both stops carry the same color, so the brush paints one uniform fill and the start and
        /// end points set below have no visible effect.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush hoverBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 1),

                                                                                     });
                hoverBackgroundBrush.StartPoint = new Point(0.814, 0.101);
                hoverBackgroundBrush.EndPoint = new Point(0.794, 0.813);
                return hoverBackgroundBrush;
            }
        }



        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE5C365"));
            }
        }

        #endregion

        #region Row

        /// <summary>
        /// Created on first read and reused afterwards, unlike most brushes here; all rows that
        /// read it share one brush object, so modifying it changes every such row at once.
        /// </summary>
        private Brush rowBackground;
        public Brush RowBackground
        {
            get
            {
                // Only the first read takes this branch; later reads return the cached instance.
                if (rowBackground == null)
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                return rowBackground;
            }
        }

        /// <summary>
        /// Cached the same way but filled from RowBackground, so alternate rows get the very same
        /// object and look identical to ordinary rows. Reading this property first also creates and
        /// caches rowBackground.
        /// </summary>
        private Brush alternateRowBackground;
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                    alternateRowBackground = RowBackground;
                return alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4A5E80"));
            }
        }

        /// <summary>
        /// A single value gives a uniform thickness, so the inner header border is 0.5 on all four
        /// sides.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                return new Thickness(0.5);
            }
        }

        /// <summary>
        /// Header background shared by RowHeaderBackground, RowHeaderSelectionBackground and, as a
        /// separate copy, FilterPopupBackgroundBrush.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush headerBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6F82A4"), 0.042),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4D5F82"), 1)

                                                                                     });
                // The axis runs upward, from just past halfway down (y ≈ 0.519) to above the top
                // edge (y ≈ -0.481), a length of about 1. Tracing it, the top edge (y = 0) sits at
                // offset ≈ 0.519, so the stop at offset 1 is never reached inside the box, and
                // from y ≈ 0.477 down to the bottom the offset falls below 0.042, where the
                // default pad mode fills with the first stop's color.
                headerBackgroundBrush.StartPoint = new Point(0.483497, 0.518871);
                headerBackgroundBrush.EndPoint = new Point(0.483497, -0.481132);
                return headerBackgroundBrush;
            }
        }

        public Brush HeaderForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Repeats the header gradient stop for stop instead of forwarding to
        /// HeaderBackgroundBrush, so the filter popup can be restyled without touching headers.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush headerBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6F82A4"), 0.042),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4D5F82"), 1)

                                                                                     });
                headerBackgroundBrush.StartPoint = new Point(0.483497, 0.518871);
                headerBackgroundBrush.EndPoint = new Point(0.483497, -0.481132);
                return headerBackgroundBrush;
            }
        }

        /// <summary>
        /// Brushes.Black is a shared, frozen WPF brush, so callers cannot modify it, unlike the
        /// brushes from InBuiltBlackBrush.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// Top-to-bottom gradient whose stops sit at 0.061 and 0.974, so the top 6.1% is padded
        /// with the first color and the last 2.6% with the second.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush hoverBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF879DC6"), 0.061),
                                                                                         new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4B5F89"), 0.974),
                                                                                     });
                hoverBackgroundBrush.StartPoint = new Point(0.5, 0);
                hoverBackgroundBrush.EndPoint = new Point(0.5, 1);
                return hoverBackgroundBrush;
            }
        }

        /// <summary>
        /// Forwards to HeaderForegroundBrush, so header text keeps its color while the header is
        /// hovered.
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Gets a Brush straight from GridUtil.GetXamlConvertedValue instead of wrapping a
        /// converted Color in a new SolidColorBrush; the same hex string also backs
        /// FilterButtonInnerBrush and RowHeaderForeground.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFCED4DD");
            }
        }

        /// <summary>
        /// Sets family, size, stretch, style, weight, decorations and orientation explicitly:
        /// Calibri at 14, normal stretch and style, regular weight, no decorations, horizontal.
        /// SummaryCaptionFont forwards here, and SummaryRowFont repeats these settings with a bold
        /// weight.
        /// </summary>
        public ReportComponent.GridControl.GridFontInfo ValueFont
        {
            get
            {
                return new ReportComponent.GridControl.GridFontInfo() { FontFamily = new FontFamily("Calibri"), FontSize = 14D, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Regular, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF3B4F70");
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFB6BDCE");

            }
        }



        /// <summary>
        /// Four separate pens 0.3 wide, one per side, each with its own brush of one shared color;
        /// GroupCellBorders forwards here and so also gets a new set on each read.
        /// </summary>
        public ReportComponent.GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                return new ReportComponent.GridControl.CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), 0.3),
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), 0.3)
                };
            }
        }

        /// <summary>
        /// Sets only family, size and bold weight; stretch, style, decorations and orientation stay
        /// at whatever GridFontInfo leaves them, unlike ValueFont. GroupHeaderFont forwards here.
        /// </summary>
        public ReportComponent.GridControl.GridFontInfo HeaderFont
        {
            get
            {
                return new ReportComponent.GridControl.GridFontInfo() { FontFamily = new FontFamily("Calibri"), FontSize = 14D, FontWeight = FontWeights.Bold };
            }
        }

        /// <summary>
        /// Assigns only the Top and Bottom pens, both 0 wide; Left and Right are left unassigned.
        /// </summary>
        public ReportComponent.GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                return new ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), 0),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), 0)

                };


            }
        }

        /// <summary>
        /// Forwards to InBuiltBlackBrush, which also backs HoveringRecordCellForeground and
        /// SummaryCaptionForeground (both through this property), SummaryRowForeground,
        /// ColumnOptionsPopupForeground, GroupCaptionSelectionForeground and
        /// CurrentCellSelectionForeground.
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        #endregion

        #region Group

        /// <summary>
        /// Returns a new HeaderFont instance on each read, so group captions use Calibri 14 bold.
        /// </summary>
        public ReportComponent.GridControl.GridFontInfo GroupHeaderFont
        {
            get { return HeaderFont; }
        }

        /// <summary>
        /// Forwards to HeaderCellBorders, so group cells get the same four 0.3-wide pens as header
        /// cells.
        /// </summary>
        public ReportComponent.GridControl.CellBordersInfo GroupCellBorders
        {
            get { return HeaderCellBorders; }
        }

        /// <summary>
        /// Thickness takes left, top, right, bottom in that order, so the margins are 1 on the left
        /// and top and 2 on the right and bottom.
        /// </summary>
        public ReportComponent.GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                return new ReportComponent.GridControl.CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// Returns the shared, frozen Brushes.White; CurrentCellSelectionBackground returns the
        /// same object.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Only Left is set, insetting header text 12 from the left, while ValueTextMargins below
        /// insets value text 4; other sides keep CellMarginsInfo's defaults.
        /// </summary>
        public ReportComponent.GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                return new ReportComponent.GridControl.CellMarginsInfo() { Left = 12 };
            }
        }

        public ReportComponent.GridControl.CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new ReportComponent.GridControl.CellMarginsInfo() { Left = 4 };
            }
        }

        #endregion


        #endregion

        /// <summary>
        /// Uses the same hex value as CurrentCellBorderBrush, but each property builds its own
        /// brush.
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBCC7D8"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD8DDE5"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Forwards to ValueFont, so summary captions use the regular-weight value font while
        /// SummaryRowFont below is bold.
        /// </summary>
        public ReportComponent.GridControl.GridFontInfo SummaryCaptionFont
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
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Matches ValueFont in every setting except weight, which is bold; it is built separately
        /// rather than derived from ValueFont.
        /// </summary>
        public ReportComponent.GridControl.GridFontInfo SummaryRowFont
        {
            get
            {
                return new ReportComponent.GridControl.GridFontInfo() { FontFamily = new FontFamily("Calibri"), FontSize = 14D, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Bold, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal };
            }
        }

        #region Current Cell
        /// <summary>
        /// Selected row headers draw with the same gradient as unselected ones, since
        /// RowHeaderBackground and this property both forward to HeaderBackgroundBrush.
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFCED4DD"));
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBCC7D8"));
            }
        }

        /// <summary>
        /// Returns 1 on every read.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                return 1;
            }
        }
        #endregion

        public Brush HighlightSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF243652"));
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Vertical gradient with its last two stops at 0.998 and 1.0, which leaves only a thin
        /// band of the third color along the bottom edge; the top 1.2% is padded with the first
        /// color.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush headerBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9ECEE"), 0.012),
                                                                                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD0D7E2"), 0.998),
                                                                                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9BA7B7"), 1.0)

                                                                                     });
                headerBackgroundBrush.StartPoint = new Point(0.5, 0);
                headerBackgroundBrush.EndPoint = new Point(0.5, 1);
                return headerBackgroundBrush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Forwards to FilterButtonInnerBrush, so the column options button fill matches the filter
        /// button's inner fill.
        /// </summary>
        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return this.FilterButtonInnerBrush;
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFCED4DD");
            }
        }

        /// <summary>
        /// Same hex value as ColumnOptionsButtonBorderBrush, with each property converting it
        /// separately.
        /// </summary>
        public Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF000019");
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF000019");
            }
        }

        /// <summary>
        /// Returns the shared, frozen Brushes.LightGray, while the plus/minus foreground and border
        /// that follow are built anew on each read.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                return Brushes.LightGray;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF141F17"));
            }
        }

        /// <summary>
        /// Hover inner and outer brushes share one hex value, so a hovered filter button draws both
        /// parts in a single color.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF323C4F");
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF323C4F");
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF000000");
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF4B5975");
            }
        }

        /// <summary>
        /// Top and Left pens 1 wide in the color the nested header borders below also use; Right
        /// and Bottom are not assigned.
        /// </summary>
        public ReportComponent.GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0)

                };
            }
        }

        #region IGridDataNestedVisualStyle Members

        /// <summary>
        /// Each nested border property assigns exactly one side: top here, left for the first
        /// header column and right for the last, each as a new 1-wide pen.
        /// </summary>
        public ReportComponent.GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0)
                };
            }
        }

        public ReportComponent.GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new ReportComponent.GridControl.CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0)
                };
            }
        }

        public ReportComponent.GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new ReportComponent.GridControl.CellBordersInfo()
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0)
                };
            }
        }

        public Brush DragDropIndicatorBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFD6DFF2");
            }
        }

        /// <summary>
        /// Returns the shared, frozen Brushes.Gray, unlike the inner indicator brush, which is
        /// converted from a hex string on each read.
        /// </summary>
        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        #endregion



        /// <summary>
        /// Uses WPF named colors rather than hex strings, building a new brush on each read.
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
        /// The stops end at 0.584, so from there to the bottom edge the default pad mode holds the
        /// last stop's color, leaving the lower 41.6% as one flat fill.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                LinearGradientBrush headerBackgroundBrush = new LinearGradientBrush(new GradientStopCollection
                                                                                     {
                                                                                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.0),
                                                                                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEF3CF"), 0.416),
                                                                                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEE7A5"), 0.584),
                                                                                     });
                headerBackgroundBrush.StartPoint = new Point(0.5, 0);
                headerBackgroundBrush.EndPoint = new Point(0.5, 1);
                return headerBackgroundBrush;
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Same shared Brushes.White object as ValueBackgroundBrush, so the current cell's
        /// background matches ordinary value cells.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                return Brushes.White;
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Converted straight to a Brush like SortWidgetBrush; GridBorderThickness below gives the
        /// border a width of 1 on each side.
        /// </summary>
        public Brush GridBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFC1DFF6");
            }
        }

        public Thickness GridBorderThickness
        {
            get
            {
                return new Thickness(1.0);
            }
        }
    }
}
