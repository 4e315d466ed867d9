/*
 * Supplies a fixed dark colour scheme to the report grid. Every property returns a brush, pen set,
 * margin, thickness or font that the grid reads when it draws headers, value cells, group
 * captions, summaries, plus/minus buttons, filter buttons and popups. The only stored state is two
 * lazily filled row-background fields. Almost every other getter builds a new object on each read,
 * so callers get instances they can alter without touching other cells. Many properties forward to
 * another property of the class, so changing a getter such as HeaderBackgroundBrush or
 * InBuiltBlackBrush also changes everything that forwards to it.
 */
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
using System.Windows;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Implements both visual-style interfaces with one set of values. The border properties near
    /// the end reuse the colour #423E38 and pen width 0.3 that HeaderCellBorders uses, but each
    /// sets only selected sides.
    /// </summary>
    public class GridDataBlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region IGridDataVisualStyle members

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers share the column-header gradient and
        /// each read builds a new gradient brush.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Hovered record text keeps the normal value colour, through the chain
        /// ValueForegroundBrush → InBuiltBlackBrush.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }
        /// <summary>
        /// Creates a new SolidColorBrush on every read rather than returning a shared predefined
        /// brush, so the result is not frozen and a caller may modify it. ValueForegroundBrush and
        /// HighlightSelectionForeground reach the grid through this getter.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Transparent lets whatever is drawn beneath a hovered group caption cell show through.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// This is a vertical gradient in relative coordinates. StartPoint y 0.101 and EndPoint y 1
        /// spread offsets 0 to 1 over the lower part of the button, and the strip above y 0.101 is
        /// padded with the first stop's colour. The stops at 0.304 and 0.31 sit only 0.006 apart,
        /// which gives a near-hard edge at about y 0.101 + 0.304 × 0.899 ≈ 0.374.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1) } };
                buttonBrush.StartPoint = new Point(0.5, 0.101);
                buttonBrush.EndPoint = new Point(0.5, 1);
                return buttonBrush;
            }
        }

        /// <summary>
        /// Two-stop border gradient. The last stop is at 0.996, so the final sliver of the range is
        /// padded with its colour. The hover and caption-selected border brushes repeat these exact
        /// stops and points.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) } };
                buttonBrush.StartPoint = new Point(0.5, 0.101);
                buttonBrush.EndPoint = new Point(0.5, 1);
                return buttonBrush;
            }
        }
        /// <summary>
        /// The hover and caption-selected foregrounds use the same colour string. Each of the three
        /// getters converts it and builds its own brush.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Hover variant with the same StartPoint and EndPoint as the expanded button. Its stops at
        /// 0.499 and 0.507 split the gradient near the middle into two bands.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1) } };
                buttonBrush.StartPoint = new Point(0.5, 0.101);
                buttonBrush.EndPoint = new Point(0.5, 1);
                return buttonBrush;
            }
        }

        /// <summary>
        /// Identical to PlusMinusExpandedButtonBorderBrush. Editing one without the other makes the
        /// hover and expanded borders differ.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) } };
                buttonBrush.StartPoint = new Point(0.5, 0.101);
                buttonBrush.EndPoint = new Point(0.5, 1);
                return buttonBrush;
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Repeats the PlusMinusExpandedButtonBackground stops and points exactly, so a selected
        /// group caption's button is drawn like an expanded one.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1) } };
                buttonBrush.StartPoint = new Point(0.5, 0.101);
                buttonBrush.EndPoint = new Point(0.5, 1);
                return buttonBrush;
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) } };
                buttonBrush.StartPoint = new Point(0.5, 0.101);
                buttonBrush.EndPoint = new Point(0.5, 1);
                return buttonBrush;
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Two-stop gradient that starts at y 0.101; anything above that takes the first
                // stop's colour.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 0.000), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1.000) } };
                brush.StartPoint = new Point(0.500, 0.101);
                brush.EndPoint = new Point(0.500, 1.000);
                return brush;
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stops are listed with offset 0.996 first and 0 second. Their offsets, not
                // their list order, place them, so the colour at offset 0 starts the gradient.
                // EndPoint y 1.328 lies below the element, so only offsets up to about (1 − 0.155)
                // / (1.328 − 0.155) ≈ 0.72 are visible, and the 0.996 stop colour is never fully
                // reached.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 0) } };
                brush.StartPoint = new Point(0.823, 0.155);
                brush.EndPoint = new Point(0.823, 1.328);
                return brush;
            }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));
            }
        }


        /// <summary>
        /// Cache for RowBackground. It stays null until the first read and is only assigned inside
        /// that getter.
        /// </summary>
        private Brush rowBackground = null;
        /// <summary>
        /// Unlike most getters here, this one builds its brush once and hands the same instance to
        /// every caller, so changing that brush's Color affects every row that uses it.
        /// ValueBackgroundBrush and HighlightSelectionBackground use the same colour string but
        /// build separate brushes.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A39D99"));
                }
                return rowBackground;
            }
        }

        /// <summary>
        /// Cache for AlternateRowBackground. It is filled from RowBackground rather than from a
        /// colour of its own.
        /// </summary>
        private Brush alternateRowBackground = null;
        /// <summary>
        /// Returns the very instance held by RowBackground, so both properties share one mutable
        /// brush. The first read of this property also fills the RowBackground cache.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = this.RowBackground;
                }
                return alternateRowBackground;
            }
        }

        /// <summary>
        /// Border brush for the header cells
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#55371F"));
            }
        }

        /// <summary>
        /// Border thickness for the header cells
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // A uniform Thickness of 0.5 applies to the left, top, right and bottom edges
                // alike.
                return new Thickness(0.5);
            }
        }

        /// <summary>
        /// Header background brush
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Vertical gradient from offset 0 at y ≈ 0.028 to offset 1 at y ≈ 0.951. The thin
                // bands outside that range are padded with the end colours. RowHeaderBackground
                // and RowHeaderSelectionBackground both forward here.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2A2A2A"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 1) } };
                brush.StartPoint = new Point(0.5, 0.0280268);
                brush.EndPoint = new Point(0.5, 0.951414);
                return brush;
            }
        }
        /// <summary>
        /// Filter popup background brush
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Repeats the header gradient's stops and points rather than calling
                // HeaderBackgroundBrush, so the two must be edited together to stay alike.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2A2A2A"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 1) } };
                brush.StartPoint = new Point(0.5, 0.0280268);
                brush.EndPoint = new Point(0.5, 0.951414);
                return brush;
            }
        }
        /// <summary>
        /// Header foreground brush
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                // Brushes.WhiteSmoke is a shared frozen instance that callers cannot modify,
                // unlike the brushes created with new elsewhere in the class.
                // HeaderHoverForegroundBrush and GroupAreaForegroundBrush forward here.
                return Brushes.WhiteSmoke;
            }
        }



        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.WhiteSmoke;
            }
        }

        /// <summary>
        /// Header hover background brush
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // EndPoint y (−0.0187) lies above StartPoint y (0.239), so the gradient runs
                // upward. Everything below y 0.239 is padded with the first stop's colour. The top
                // edge at y 0 is about 0.239 / (0.239 + 0.0187) ≈ 0.93 of the way to the second
                // stop.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF343434"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 1) } };
                brush.StartPoint = new Point(0.5, 0.238967);
                brush.EndPoint = new Point(0.5, -0.0186828);
                return brush;
            }
        }

        /// <summary>
        /// Header hover foreground brush
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }
        }

        public Brush SortWidgetBrush
        {
            get
            {
                // PlusMinusButtonForeground and RowHeaderForeground use the same string,
                // #FFA0571D. Color.FromArgb(255, 160, 87, 29) in the column-options getters is the
                // same value written as bytes (0xA0 = 160, 0x57 = 87, 0x1D = 29). The six-digit
                // #A0571D in the summary and filter getters has the same red, green and blue, so a
                // recolour must touch every spelling.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA0571D"));
            }
        }



        public GridFontInfo ValueFont
        {
            get
            {
                // Builds a new GridFontInfo on every read. SummaryCaptionFont and SummaryRowFont
                // forward here, so each of them also receives its own copy.
                GridFontInfo fontInfo = new GridFontInfo();

                fontInfo.FontFamily = new FontFamily("Segoe UI");
                fontInfo.FontSize = 12;
                fontInfo.FontWeight = FontWeights.Normal;

                return fontInfo;
            }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // The alpha byte 0x78 (120 of 255, about 47 percent) makes the gradient
                // translucent over the hovered cell. The middle stop sits at 0.5, and the
                // StartPoint and EndPoint lie slightly outside 0 to 1, which pushes the end stops
                // just past the cell edges.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FCFCFC"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 1) } };
                brush.StartPoint = new Point(0.5, -0.0606109);
                brush.EndPoint = new Point(0.5, 1.03035);
                return brush;
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                // Same translucent gradient as HoveringRecordCellBackground, written out again
                // rather than shared.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FCFCFC"), 0.5), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"), 1) } };
                brush.StartPoint = new Point(0.5, -0.0606109);
                brush.EndPoint = new Point(0.5, 1.03035);
                return brush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the string straight to a Brush instead of wrapping a converted Color in
                // a SolidColorBrush, as most getters do. ColumnOptionsPopupForeground's
                // Color.FromArgb(255, 202, 202, 216) has the same red, green and blue bytes (0xCA
                // = 202, 0xD8 = 216).
                return GridUtil.GetXamlConvertedValue<Brush>("#CACAD8");
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                CellBordersInfo info = new CellBordersInfo();
                // All assigns one pen of width 0.3 to every side. GroupCellBorders forwards to
                // this property.
                info.All = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3);
                return info;
            }
        }


        public GridFontInfo HeaderFont
        {
            get
            {
                GridFontInfo fontInfo = new GridFontInfo();

                // The semibold look is requested through the family name, while FontWeight stays
                // Normal. GroupHeaderFont forwards here.
                fontInfo.FontFamily = new FontFamily("Segoe UI Semibold");
                fontInfo.FontSize = 12;
                fontInfo.FontWeight = FontWeights.Normal;

                return fontInfo;
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Each side gets its own Pen and brush with the same colour and width 0.25.
                // Changing one side later leaves the other three untouched.
                CellBordersInfo info = new CellBordersInfo();
                info.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.25);
                info.Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.25);
                info.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.25);
                info.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E")), 0.25);
                return info;
            }
        }


        /// <summary>
        /// Forwards to InBuiltBlackBrush. HoveringRecordCellForeground and SummaryRowForeground
        /// also reach that brush through this property.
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

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                return this.HeaderCellBorders;
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness(1, 1, 2, 2) means left 1, top 1, right 2 and bottom 2.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Uses the same colour string as RowBackground, but builds a new brush on every read
        /// instead of using the cached one.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A39D99"));
            }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left is set, to 12. The other margins keep whatever the CellMarginsInfo
                // constructor gives them.
                CellMarginsInfo info = new CellMarginsInfo();
                info.Left = 12;
                return info;
            }
        }

        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Only Left is set, to 4, which indents value text less than the 12 used for
                // header text.
                CellMarginsInfo info = new CellMarginsInfo();
                info.Left = 4;
                return info;
            }
        }


        public Brush SummaryCaptionBackground
        {
            get
            {
                // #2E2E2E is also used by ValueCellBorders and CurrentCellBorderBrush.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A0571D"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return Brushes.WhiteSmoke;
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
                // Forwards to ValueForegroundBrush, so summary rows use the same text brush as
                // ordinary value cells.
                return ValueForegroundBrush;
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
                // Forwards to HeaderBackgroundBrush, the same gradient that RowHeaderBackground
                // returns.
                return this.HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA0571D"));
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2E2E2E"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // At 0.2 this is narrower than the 0.25 pens that ValueCellBorders draws in the
                // same #2E2E2E.
                return 0.2;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Same colour string as RowBackground and ValueBackgroundBrush, converted into a
                // separate brush on each read.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A39D99"));
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Both stops carry the same colour, so this gradient paints a uniform fill. The
                // StartPoint and EndPoint only matter if the stop colours are later made
                // different.
                LinearGradientBrush brush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1A1A1A"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1A1A1A"), 1) } };
                brush.StartPoint = new Point(0.5, 0.016);
                brush.EndPoint = new Point(0.5, 0.999);
                return brush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                // The bytes 202, 202, 216 match the #CACAD8 used by GroupAreaBackgroundBrush.
                return new SolidColorBrush(Color.FromArgb(255, 202, 202, 216));
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                // Color.FromArgb(255, 160, 87, 29) is #FFA0571D written as bytes.
                // ColumnOptionsCloseButtonBrush repeats it.
                return new SolidColorBrush(Color.FromArgb(255, 160, 87, 29));
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return Brushes.Transparent;
            }
        }
        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return new SolidColorBrush(Color.FromArgb(255, 160, 87, 29));
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                // DragDropIndicatorBrush forwards here, so the drag indicator changes whenever
                // this colour changes.
                return GridUtil.GetXamlConvertedValue<Brush>("#A0571D");
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#A0571D");
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                // The hover inner and outer brushes use the row background colour string, #A39D99.
                return GridUtil.GetXamlConvertedValue<Brush>("#A39D99");
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#A39D99");
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.WhiteSmoke;
            }
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
               
                // Uses the same two stops as HeaderBackgroundBrush, but with its own points,
                // running from y ≈ 0.060 to y ≈ 0.912.
                LinearGradientBrush buttonBrush = new LinearGradientBrush { GradientStops = new GradientStopCollection { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2A2A2A"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF010101"), 1) } };
                buttonBrush.StartPoint = new Point(0.500001, 0.0597219);
                buttonBrush.EndPoint = new Point(0.500001, 0.911631);
                return buttonBrush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA0571D"));
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF454545"));
            }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only Top and Left get pens. Right and Bottom are left as the CellBordersInfo
                // defaults.
                CellBordersInfo info = new CellBordersInfo();
                info.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3);
                info.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3);
                return info;
            }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Only Top is set, which draws a single line above a nested header cell.
                CellBordersInfo info = new CellBordersInfo();
                info.Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3);
                return info;
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Only Left is set. LastHeaderColumnBorder mirrors this with Right only, using the
                // same pen colour and width.
                CellBordersInfo info = new CellBordersInfo();
                info.Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3);
                return info;
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                CellBordersInfo info = new CellBordersInfo();
                info.Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#423E38")), 0.3);
                return info;
            }
        }

        public Brush DragDropIndicatorBrush
        {
            get
            {
                return FilterButtonInnerBrush;
            }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                // Brushes.Gray is a shared frozen instance, like the predefined brushes used for
                // the selection getters below.
                return Brushes.Gray;
            }
        }

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // The four selection getters that follow return predefined Brushes values instead
                // of colour strings, so they cannot be modified by callers.
                return Brushes.BlanchedAlmond;
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.Green; 
            }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                return Brushes.Yellow;
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return Brushes.Brown;
            }
        }

        public Brush GridBorderBrush
        {
            // Taken from SystemColors, so this is the only colour in the class that follows the
            // system's settings rather than a fixed value.
            get { return SystemColors.WindowFrameBrush; }
        }

        public Thickness GridBorderThickness
        {
            // A uniform Thickness of 1 on all four sides.
            get { return new Thickness(1); }
        }
        #endregion
    }
}
