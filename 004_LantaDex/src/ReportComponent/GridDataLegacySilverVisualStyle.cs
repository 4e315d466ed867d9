/*
 * Supplies a fixed set of brushes, fonts, border pens, margins and thicknesses that a grid reads
 * to paint headers, rows, group and summary areas, filter and column-options popups and expand
 * buttons. Colors come from hex or scRGB strings passed through GridUtil.GetXamlConvertedValue,
 * from Color.FromArgb, or from the WPF Brushes, Colors and SystemColors sets. Most getters build a
 * new brush or info object on every read, so a caller can change what it receives without
 * affecting other readers; RowBackground alone is built once and cached in a field. Many members
 * forward to others, such as the foreground getters that end at InBuiltBlackBrush, so changing a
 * base member changes every member that forwards to it. No call order is needed.
 */
using System.Windows.Media;
using System.Windows;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
/// <summary>
/// Implements both the flat and the nested grid style interfaces with one set of values, and
/// members that forward to one another keep related parts of the grid visually matched.
/// </summary>
public class GridDataLegacySilverVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
{
    /// <summary>
    /// Cached row brush, created on the first read of RowBackground and returned by every later
    /// read of RowBackground and AlternateRowBackground.
    /// </summary>
    private Brush rowBackground;
    /// <summary>
    /// Filled on the first read of AlternateRowBackground with the RowBackground instance; that
    /// getter returns RowBackground itself rather than this field.
    /// </summary>
    private Brush alternateRowBackground;

    /// <summary>
    /// Returns a new header gradient on each read, so row headers match column headers;
    /// RowHeaderSelectionBackground forwards to the same getter.
    /// </summary>
    public Brush RowHeaderBackground
    {
        get { return HeaderBackgroundBrush; }
    }

    /// <summary>
    /// Forwards to ValueForegroundBrush, which ends at InBuiltBlackBrush, so hovered cells keep the
    /// normal black text.
    /// </summary>
    public Brush HoveringRecordCellForeground
    {
        get { return ValueForegroundBrush; }
    }

    /// <summary>
    /// Creates a new opaque black SolidColorBrush on each read instead of returning the shared
    /// Brushes.Black. Every black foreground in this class chains back here, so each caller gets
    /// its own brush and may modify it.
    /// </summary>
    public Brush InBuiltBlackBrush
    {
        get { return new SolidColorBrush(Colors.Black); }
    }

    /// <summary>
    /// Vertical gradient in relative box coordinates that starts at 10.1% of the height, so under
    /// the default pad spread the area above that point is painted with the first stop color. The
    /// stops at 0.304 and 0.31 are only 0.006 apart, which gives a near-hard band about a third of
    /// the way along the gradient.
    /// </summary>
    public Brush PlusMinusExpandedButtonBackground
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012), 
                                                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), 
                                                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31), 
                                                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1.0)
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    /// <summary>
    /// Two-stop border gradient on the same axis as the button background; the expanded, hover and
    /// caption-selected buttons all build an identical border.
    /// </summary>
    public Brush PlusMinusExpandedButtonBorderBrush
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.0), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    /// <summary>
    /// The expanded, hover and caption-selected glyph foregrounds use the same color string, so
    /// changing only one makes those states differ.
    /// </summary>
    public Brush PlusMinusExpandedButtonForeground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
    }

    /// <summary>
    /// Same layout as the expanded background, but the sharp step sits at offsets 0.499 and 0.507,
    /// near the middle of the gradient.
    /// </summary>
    public Brush PlusMinusHoverButtonBackground
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1.0)
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    public Brush PlusMinusHoverButtonBorderBrush
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.0), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    /// <summary>
    /// Same color string as the expanded and caption-selected foregrounds.
    /// </summary>
    public Brush PlusMinusHoverButtonForeground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
    }

    /// <summary>
    /// Uses the same stops and points as PlusMinusExpandedButtonBackground, so a caption-selected
    /// button looks like an expanded one.
    /// </summary>
    public Brush PlusMinusCaptionSelectedButtonBackground
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31),
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1.0),
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    /// <summary>
    /// Same two stops and axis as the other plus-minus border brushes.
    /// </summary>
    public Brush PlusMinusCaptionSelectedButtonBorderBrush
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.0), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    public Brush PlusMinusCaptionSelectedButtonForeground
    {
        get {  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));  }
    }


    /// <summary>
    /// Two-stop vertical gradient for the header options button when hovered, on the same axis as
    /// the plus-minus buttons.
    /// </summary>
    public Brush HeaderOptionsHoverBackground
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 0.0),
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1.0)
                                               }) { StartPoint = new Point(0.5, 0.101), EndPoint = new Point(0.5, 1.0) };
        }
    }

    /// <summary>
    /// The stop with offset 0.0 is listed second; each stop's position comes from its offset, not
    /// from its order in the collection.
    /// </summary>
    public Brush HeaderOptionsCheckedBackground
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               { 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996), 
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"),0.0) 
                                               })
                                {
                                    // The end point lies below the box, so only part of the
                                    // gradient shows. The axis runs from y 0.155 to 1.328, a
                                    // length of 1.173, and the box bottom at y 1.0 falls at (1.0 -
                                    // 0.155) / 1.173, about 0.72 of the way, so the color at
                                    // offset 0.996 is never reached inside the box.
                                    StartPoint = new Point(0.823, 0.155),
                                    EndPoint = new Point(0.823, 1.328)
                                };
        }
    }

    public Brush HeaderOptionsBorderBrush
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")); }
    }

    /// <summary>
    /// Creates one white brush on first read and keeps it in rowBackground. Unlike most getters
    /// here, later reads return that same instance, so a change made to it shows on every row that
    /// uses it.
    /// </summary>
    public Brush RowBackground
    {
        get
        {
            if (rowBackground == null)
            {
                rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }

            return rowBackground;
        }
    }

    /// <summary>
    /// Returns the same cached instance as RowBackground, so alternate rows get no distinct
    /// shading.
    /// </summary>
    public Brush AlternateRowBackground
    {
        get
        {
            if (alternateRowBackground == null)
            {
                // Reading RowBackground here also creates the cached row brush if it does not
                // exist yet.
                alternateRowBackground = RowBackground;
            }

            return RowBackground;
        }
    }

    /// <summary>
    /// A new brush on each read, paired with the 0.5 thickness below for the lines inside header
    /// cells.
    /// </summary>
    public Brush HeaderInnerBorder
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E8E9EA")); }
    }

    /// <summary>
    /// Half a device-independent unit on all four sides.
    /// </summary>
    public Thickness HeaderInnerBorderThickness
    {
        get { return new Thickness(0.5); }
    }

    /// <summary>
    /// The start point sits near the bottom at y 0.94 and the end near the top at y 0.088, so the
    /// offset-0 color is at the bottom and the gradient runs upward.
    /// </summary>
    public Brush HeaderBackgroundBrush
    {
        get { return new LinearGradientBrush(new GradientStopCollection()
                                                 {
                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBDC1C8"),0.0),
                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDEFF0"),1.0)
                                                 })
                                  {
                                      StartPoint = new Point(0.5, 0.940303),
                                      EndPoint = new Point(0.5, 0.0883908)
                                  };
        }
    }

    /// <summary>
    /// Forwards to InBuiltBlackBrush. HeaderHoverForegroundBrush and GroupAreaForegroundBrush
    /// forward here, so all of these texts stay black.
    /// </summary>
    public Brush HeaderForegroundBrush
    {
        get { return InBuiltBlackBrush; }
    }

    /// <summary>
    /// Repeats the header gradient's stops and points without calling HeaderBackgroundBrush, so
    /// editing the header gradient leaves the filter popup unchanged.
    /// </summary>
    public Brush FilterPopupBackgroundBrush
    {
        get 
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBDC1C8"),0.0),
                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDEFF0"),1.0)
                                               }) {
                                                         StartPoint = new Point(0.5, 0.940303),
                                                         EndPoint = new Point(0.5, 0.0883908)
                                                  }; }
    }

    public Brush FilterPopupForegroundBrush
    {
        get { return InBuiltBlackBrush; }
    }

    /// <summary>
    /// Same bottom-to-top direction as the header gradient. The axis sits at x 0.503593 instead of
    /// 0.5, but for a vertical axis the x value does not change the result.
    /// </summary>
    public Brush HeaderHoverBackgroundBrush
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA0A0BA"),0.0),
                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4F6F7"),1.0)
                                               })
                                {
                                    StartPoint = new Point(0.503593, 0.966534),
                                    EndPoint = new Point(0.503593, 0.114630)
                                };
        }
    }

    public Brush HeaderHoverForegroundBrush
    {
        get { return HeaderForegroundBrush; }
    }

    /// <summary>
    /// SortWidgetBrush, ColumnOptionsButtonBorderBrush, FilterButtonOuterBrush and
    /// FilterButtonHoverOuterBrush share the 000019 digits, and ColumnOptionsCloseButtonBrush gives
    /// the same channels through Color.FromArgb(255, 0, 0, 25), since hex 19 is 25.
    /// </summary>
    public Brush SortWidgetBrush
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000019")); }
    }

    /// <summary>
    /// Sets every member explicitly, including a null TextDecorations and horizontal orientation.
    /// SummaryCaptionFont and SummaryRowFont forward here, so each of them gets its own new object.
    /// </summary>
    public GridFontInfo ValueFont
    {
        get
        {
            return new GridFontInfo()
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


    #region Highlight

    /// <summary>
    /// Each stop has alpha byte 78 (120 of 255), so the highlight is partly transparent over
    /// whatever lies beneath. The start point at y -0.038 is slightly above the box, so the
    /// offset-0 color falls just outside the top edge.
    /// </summary>
    public Brush HighlightBrush
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78D6D7D9"), 0.0),
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"), 0.5),
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 1.0)
                                               }) { 
                                                      StartPoint = new Point(0.5, -0.0384275),
                                                      EndPoint = new Point(0.5, 0.795361)
                                                   }; 
        }
    }

    #endregion


    #region GroupArea

    /// <summary>
    /// Converts the string straight to a Brush rather than to a Color wrapped in a new
    /// SolidColorBrush, as the filter button brushes below also do.
    /// </summary>
    public Brush GroupAreaBackgroundBrush
    {
        get { return GridUtil.GetXamlConvertedValue<Brush>("#7687A5"); }
    }

    public Brush GroupAreaForegroundBrush
    {
        get { return HeaderForegroundBrush; }
    }

    #endregion

    #region RecordArea

    /// <summary>
    /// One pen 0.3 wide in All. GroupCellBorders forwards here, and the top-left, nested,
    /// first-column and last-column header borders below build pens of the same color and width on
    /// single sides.
    /// </summary>
    public CellBordersInfo HeaderCellBorders
    {
        get { return new CellBordersInfo()
                         {
                             All = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3)
                         }; }
    }

    /// <summary>
    /// Sets only family, size and weight, with size 14 against 12 for ValueFont; GroupHeaderFont
    /// forwards here.
    /// </summary>
    public GridFontInfo HeaderFont
    {
        get
        {
            return new GridFontInfo()
                       {
                           FontFamily = new FontFamily("Segoe UI"),
                           FontSize = 14,
                           FontWeight = FontWeights.Normal
                       };
        }
    }

    /// <summary>
    /// Top and bottom pens are 0.15 wide and the right pen is 0.3, twice as wide; no Left pen is
    /// assigned.
    /// </summary>
    public CellBordersInfo ValueCellBorders
    {
        get
        {
            return new CellBordersInfo()
                       {
                           Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.15),
                           Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.15),
                           Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.3)
                       };
        }
    }

    public Brush ValueForegroundBrush
    {
        get { return InBuiltBlackBrush; }
    }

    #region Group Cell

    public GridFontInfo GroupHeaderFont
    {
        get { return HeaderFont; }
    }

    public CellBordersInfo GroupCellBorders
    {
        get { return HeaderCellBorders; }
    }

    /// <summary>
    /// Thickness arguments run left, top, right, bottom, giving 1 on the left and top and 2 on the
    /// right and bottom.
    /// </summary>
    public CellMarginsInfo GroupCellBorderMargins
    {
        get { return new CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
    }

    #endregion

    /// <summary>
    /// Brushes.White is a shared frozen instance in WPF, so a caller cannot modify it, unlike the
    /// new brushes that most other getters return.
    /// </summary>
    public Brush ValueBackgroundBrush
    {
        get { return Brushes.White; }
    }

    /// <summary>
    /// Only Left and Right are assigned, 4 units each, while ValueTextMargins sets just Left.
    /// </summary>
    public CellMarginsInfo HeaderTextMargins
    {
        get { return new CellMarginsInfo()
                         {
                             Left = 4,
                             Right = 4
                         }; }
    }

    public CellMarginsInfo ValueTextMargins
    {
        get { return new CellMarginsInfo()
                         {
                             Left = 4
                         }; }
    }

    #endregion

    #region SummaryArea

    /// <summary>
    /// The summary caption and row backgrounds are new solid brushes on each read; their
    /// foregrounds and fonts forward to the value-cell members.
    /// </summary>
    public Brush SummaryCaptionBackground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#ECEEEF")); }
    }

    public Brush SummaryRowBackground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F4D0AE")); }
    }

    public Brush SummaryCaptionForeground
    {
        get { return ValueForegroundBrush; }
    }

    public GridFontInfo SummaryCaptionFont
    {
        get { return ValueFont; }
    }

    public Brush SummaryRowForeground
    {
        get { return ValueForegroundBrush; }
    }

    public GridFontInfo SummaryRowFont
    {
        get { return ValueFont; }
    }

    #endregion

    #region IGridDataNestedVisualStyle Members

    public Brush RowHeaderSelectionBackground
    {
        get { return HeaderBackgroundBrush; }
    }

    /// <summary>
    /// Eight-digit ARGB string with a full FF alpha byte.
    /// </summary>
    public Brush RowHeaderForeground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF898989")); }
    }

    public Brush CurrentCellBorderBrush
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#5E5E5E")); }
    }

    /// <summary>
    /// Paired with CurrentCellBorderBrush; at 0.2 it is thinner than the 0.3 header pens.
    /// </summary>
    public double CurrentCellBorderWidth
    {
        get { return 0.2; }
    }

    /// <summary>
    /// The matching foreground forwards to InBuiltBlackBrush, so selected text stays black on this
    /// background.
    /// </summary>
    public Brush HighlightSelectionBackground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F3F6F9")); }
    }

    public Brush HighlightSelectionForeground
    {
        get { return InBuiltBlackBrush; }
    }

    /// <summary>
    /// Mixes hex and scRGB stop strings; each sc# value lists alpha, then red, green and blue as
    /// floating-point channels. The last two stops share offset 1.0, so there is no blend between
    /// them. Because the axis runs from y 0.028 to 0.985, thin bands at the top and bottom are
    /// padded with the end colors.
    /// </summary>
    public Brush ColumnOptionsPopupBackground
    {
        get
        {
            LinearGradientBrush lgb= new LinearGradientBrush(new GradientStopCollection()
                                                                 {
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"),0.0),
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.7953632, 0.796915531, 0.8012127"),0.610443115234375),
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.735742569, 0.740669966, 0.7543099"),0.7698894739151001),
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.6566499, 0.6660546, 0.692088664"),0.8766582608222961),
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.5620594, 0.576818764, 0.6176755"),0.9597392678260803),
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.5028865, 0.520995557, 0.571124852"),1.0),
                                                                     new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBFC7"),1.0),

                                                                 })
            {
                StartPoint= new Point (0.5, 0.028),
                EndPoint = new Point(0.5, 0.985)
            };

            return lgb;

        }
    }

    /// <summary>
    /// Opaque color built with Color.FromArgb instead of a string, with alpha 255 given first.
    /// </summary>
    public Brush ColumnOptionsPopupForeground
    {
        get { return new SolidColorBrush(Color.FromArgb(255, 69, 70, 71)); }
    }

    public Brush ColumnOptionsButtonBackground
    {
        get { return new SolidColorBrush(Colors.White); }
    }

    public Brush ColumnOptionsCloseButtonBrush
    {
        get { return new SolidColorBrush(Color.FromArgb(255, 0, 0, 25)); }
    }

    public Brush ColumnOptionsButtonBorderBrush
    {
        get { return GridUtil.GetXamlConvertedValue<Brush>( "#000019"); }
    }

    /// <summary>
    /// Read again by DragDropIndicatorBrush, so the drag indicator's inner color follows this
    /// value.
    /// </summary>
    public Brush FilterButtonInnerBrush
    {
        get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF"); }
    }

    public Brush FilterButtonOuterBrush
    {
        get { return GridUtil.GetXamlConvertedValue<Brush>("#000019"); }
    }

    public Brush FilterButtonHoverInnerBrush
    {
        get { return GridUtil.GetXamlConvertedValue<Brush>("#898989"); }
    }

    public Brush FilterButtonHoverOuterBrush
    {
        get { return GridUtil.GetXamlConvertedValue<Brush>("#000019"); }
    }

    /// <summary>
    /// DragDropIndicatorOuterBrush returns the same shared frozen Brushes.Gray instance.
    /// </summary>
    public Brush FilterButtonAppliedBrush
    {
        get { return Brushes.Gray; }
    }

    /// <summary>
    /// Top-to-bottom gradient from y 0.00003 to y 1.00003; the 0.00003 shift moves it by a
    /// negligible amount.
    /// </summary>
    public Brush PlusMinusButtonBackground
    {
        get
        {
            return new LinearGradientBrush(new GradientStopCollection()
                                               {
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8C8C8"),0.0),
                                                   new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF323232"),1.0), 
                                               })
                                {
                                    StartPoint = new Point(0.569377, 0.0000301722),
                                    EndPoint = new Point(0.569377, 1.00003)
                                };


        }
    }

    public Brush PlusMinusButtonForeground
    {
        get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
    }

    /// <summary>
    /// A transparent brush, so the button border draws nothing visible.
    /// </summary>
    public Brush PlusMinusButtonBorderBrush
    {
        get { return new SolidColorBrush(Colors.Transparent); }
    }

    /// <summary>
    /// Top and left pens only; the nested, first-column and last-column borders below each set one
    /// side with the same color and 0.3 width.
    /// </summary>
    public CellBordersInfo TopLeftCellHeaderCellBorder
    {
        get
        {
            return new CellBordersInfo()
            {
                Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3),
                Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3)

            };
        }
    }

    public CellBordersInfo NestedHeaderCellBorder
    {
        get
        {
            return new CellBordersInfo()
                       {
                           Top =
                               new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3)
                       };
        }
    }

    public CellBordersInfo FirstHeaderColumnBorder
    {
        get
        {
            return new CellBordersInfo()
            {
                Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3)
            };
        }
    }

    public CellBordersInfo LastHeaderColumnBorder
    {
        get
        {
            return new CellBordersInfo()
            {
                Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3)
            };
        }
    }

    public Brush DragDropIndicatorBrush
    {
        get { return FilterButtonInnerBrush; }
    }

    public Brush DragDropIndicatorOuterBrush
    {
        get { return Brushes.Gray; }
    }

    public Brush HoveringRecordCellBackground
    {
        // Built from named Colors values instead of hex strings, as a new brush that a caller may
        // change.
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

    /// <summary>
    /// Brushes.Yellow and Brushes.Brown are shared frozen brushes, whereas
    /// HoveringGroupCaptionCellBackground makes a new yellow SolidColorBrush that a caller may
    /// modify.
    /// </summary>
    public Brush CurrentCellSelectionBackground
    {
        get { return Brushes.Yellow; }
    }

    public Brush CurrentCellSelectionForeground
    {
        get { return Brushes.Brown; }
    }

    /// <summary>
    /// Taken from SystemColors, so it follows the current Windows color settings instead of a fixed
    /// value.
    /// </summary>
    public Brush GridBorderBrush
    {
        get { return SystemColors.WindowFrameBrush; }
    }

    /// <summary>
    /// Uniform border one unit wide on all four sides.
    /// </summary>
    public Thickness GridBorderThickness
    {
        get { return new Thickness(1); }
    }


    #endregion
}
}
