/*
 * Supplies one fixed grid look: brushes, pens, fonts, margins and thicknesses for header and value
 * cells, group and summary rows, plus/minus expander buttons, filter and column-options widgets,
 * and selection and hover states. The grid reads these through IGridDataVisualStyle and
 * IGridDataNestedVisualStyle, and almost every getter builds a new object on each read, from
 * colour strings parsed by GridUtil.GetXamlConvertedValue or from Color.FromArgb, so the order of
 * reads does not matter. The only state is the two row-background fields, which are filled on
 * first read and then shared. Many properties delegate to others through interface casts, so
 * editing a source such as InBuiltBlackBrush, HeaderBackgroundBrush or ValueForegroundBrush
 * changes every property routed through it.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;


namespace LantaDex.ReportComponent
{
    public  class GridDataLegacyOffice2007BlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Cache for RowBackground. It stays null until the first read, then holds the one brush
        /// instance that every later read returns.
        /// </summary>
        Brush rowBackground;
        /// <summary>
        /// Cache for AlternateRowBackground. Once filled, it refers to the same object as
        /// rowBackground, so a change to that brush shows on both kinds of rows.
        /// </summary>
        Brush alternateRowBackground;
           /// <summary>
           /// Delegates to HeaderBackgroundBrush, so the row header strip gets a new copy of the
           /// column-header gradient on each read.
           /// </summary>
           public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }
           /// <summary>
           /// Reuses ValueForegroundBrush, so hovered cell text keeps the ordinary value text
           /// colour.
           /// </summary>
           public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }
           /// <summary>
           /// Returns a new SolidColorBrush on every call rather than a shared static brush.
           /// HeaderForegroundBrush, FilterPopupForegroundBrush, CurrentCellBorderBrush,
           /// HighlightSelectionForeground, ColumnOptionsPopupForeground and
           /// ColumnOptionsCloseButtonBrush all route here, so each of them also hands out its own
           /// instance.
           /// </summary>
           public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }
           public Brush PlusMinusExpandedButtonBackground
        {
            get {
                // The stops at 0.304 and 0.31 are only 0.006 apart, so the colour changes almost
                // abruptly there and splits the button into an upper and a lower band. Below
                // offset 0.012 the first stop's colour is simply padded.
                LinearGradientBrush backgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1d) });
                // With the default relative mapping both points are fractions of the painted box.
                // Because x stays at 0.5 the gradient runs vertically, and because it starts at y
                // 0.101, the top tenth of the box is filled with the first stop's colour under the
                // default Pad spread.
                backgroundBrush.StartPoint = new Point(0.5, 0.101);
                backgroundBrush.EndPoint = new Point(0.5, 1);
                return backgroundBrush;
            }
        }
           /// <summary>
           /// Uses the same stops and geometry as the hover and caption-selected border brushes.
           /// The last stop sits at 0.996, so the final 0.4% of the axis is flat.
           /// </summary>
           public Brush PlusMinusExpandedButtonBorderBrush
        {
            get {
                LinearGradientBrush borderBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996d) });
                borderBrush.StartPoint = new Point(0.5, 0.101);
                borderBrush.EndPoint = new Point(0.5, 1);
                return borderBrush;
            }
        }
           /// <summary>
           /// Uses the same colour string as the hover and caption-selected plus/minus foregrounds.
           /// </summary>
           public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }
           public Brush PlusMinusHoverButtonBackground
        {
            get {
                // The stops at 0.499 and 0.507 put a near-hard break at the middle of the gradient
                // axis.
                LinearGradientBrush backgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1d) });
                backgroundBrush.StartPoint = new Point(0.5, 0.101);
                backgroundBrush.EndPoint = new Point(0.5, 1);
                return backgroundBrush;
            }
        }
           public Brush PlusMinusHoverButtonBorderBrush
        {
            get {
                LinearGradientBrush borderBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996d) });
                borderBrush.StartPoint = new Point(0.5, 0.101);
                borderBrush.EndPoint = new Point(0.5, 1);
                return borderBrush;
            }
        }
           /// <summary>
           /// Matches PlusMinusExpandedButtonForeground, so hovering does not change the glyph
           /// colour.
           /// </summary>
           public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }
           /// <summary>
           /// Uses the same stops, start point and end point as PlusMinusExpandedButtonBackground.
           /// The two are separate copies, so an edit to one must be repeated in the other to keep
           /// them matching.
           /// </summary>
           public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get {
                LinearGradientBrush backgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1d) });
                backgroundBrush.StartPoint = new Point(0.5, 0.101);
                backgroundBrush.EndPoint = new Point(0.5, 1);
                return backgroundBrush;
            }
        }
           public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get {
                LinearGradientBrush borderBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996d) });
                borderBrush.StartPoint = new Point(0.5, 0.101);
                borderBrush.EndPoint = new Point(0.5, 1);
                return borderBrush;
            }
        }
           public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }
           public Brush HeaderOptionsHoverBackground
        {
            get {
                // Offsets are measured along the segment from y 0.101 to y 1, which is 0.899 of
                // the box high. The first stop therefore lands at about y 0.101 + 0.046 × 0.899 ≈
                // 0.142 and the second at about 0.914, with flat colour outside that range.
                LinearGradientBrush backgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFCFD"), 0.046d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6E0"), 0.904d) });
                backgroundBrush.StartPoint = new Point(0.5, 0.101);
                backgroundBrush.EndPoint = new Point(0.5, 1);
                return backgroundBrush;
            }
        }
           public Brush HeaderOptionsCheckedBackground
        {
            get {
                // The stops are listed in reverse order, but the brush orders them by Offset. The
                // result is the two hover colours in swapped vertical order: the string used at
                // the bottom of the hover gradient is now at the top.
                LinearGradientBrush checkedBackgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFBFCFD"), 0.975d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6E0"), 0d) });
                // Both points share x 0.659, so the x value has no effect. The gradient runs
                // vertically from y 0.045 to y 0.988 of the box.
                checkedBackgroundBrush.StartPoint = new Point(0.659, 0.045);
                checkedBackgroundBrush.EndPoint = new Point(0.659, 0.988);
                return checkedBackgroundBrush;
            }
        }
           /// <summary>
           /// Uses the same colour string as the lower stop of the hover and checked header-option
           /// gradients.
           /// </summary>
           public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6E0")); }
        }

        /// <summary>
        /// Creates the brush lazily on the first read and returns that same instance afterwards. A
        /// caller that alters its Color therefore alters every row that uses it.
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
        /// Takes the RowBackground value through the interface, which this class implements with
        /// its public RowBackground, and caches that reference. Alternate rows therefore look
        /// identical to ordinary rows.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // If this property is read before RowBackground, this line also fills the
                    // rowBackground cache. Either read order ends with both fields holding the
                    // same object.
                    alternateRowBackground = (this as IGridDataVisualStyle).RowBackground;
                }
                return alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#004C535C"));
            }
        }

        /// <summary>
        /// A uniform 0.5 on all four sides.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                return new Thickness(0.5);
            }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Colours come from Color.FromArgb rather than string parsing. The stops are given
                // with offset 1 first, but ordering by Offset puts the (248,248,248) colour at the
                // top and (223,223,223) at the bottom, so the gradient darkens downward.
                LinearGradientBrush headerBrush = new LinearGradientBrush(new GradientStopCollection()
                { new GradientStop(Color.FromArgb(255, 223, 223, 223), 1),
                  new GradientStop(Color.FromArgb(255, 248, 248, 248), 0)});
                headerBrush.StartPoint = new Point(0.5, 0);
                headerBrush.EndPoint = new Point(0.5, 1);
                return headerBrush;
            }
        }

        /// <summary>
        /// Forwards to InBuiltBlackBrush. HeaderHoverForegroundBrush reaches this getter as well.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return (this as IGridDataVisualStyle).InBuiltBlackBrush;
            }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Repeats HeaderBackgroundBrush stop for stop instead of delegating to it, so
                // changing the header gradient leaves the filter popup unchanged.
                LinearGradientBrush headerBrush = new LinearGradientBrush(new GradientStopCollection()
                { new GradientStop(Color.FromArgb(255, 223, 223, 223), 1),
                  new GradientStop(Color.FromArgb(255, 248, 248, 248), 0)});
                headerBrush.StartPoint = new Point(0.5, 0);
                headerBrush.EndPoint = new Point(0.5, 1);
                return headerBrush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return (this as IGridDataVisualStyle).InBuiltBlackBrush;
            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The stops at 0.518 and 0.522 make a sharp break just below the middle of the
                // gradient axis.
                LinearGradientBrush overBrush = new LinearGradientBrush(new GradientStopCollection()
                { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFEE4"), 0d),
                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE9A8"), 0.518),
                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.522),
                  new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE69F"), 1)});
                // The axis runs from y −0.0512 to y 1.0052, a length of about 1.0567, so it
                // extends slightly past the box. The visible top edge maps to offset 0.0512 /
                // 1.0567 ≈ 0.048 and the bottom edge to about 0.995, which means the stops at 0
                // and 1 fall just outside the painted area.
                overBrush.StartPoint = new Point(0.5, -0.0511562);
                overBrush.EndPoint = new Point(0.5, 1.00518);
                return overBrush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Casts to IGridLabelVisualStyle to reach HeaderForegroundBrush and, through it,
                // InBuiltBlackBrush, so header text keeps its colour on hover.
                return (this as IGridLabelVisualStyle).HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// In XAML colour syntax a six-digit string is opaque. "#FF9199A4" here is therefore the
        /// same colour as the "#9199A4" used by the filter buttons, and it is also used for
        /// RowHeaderForeground and ColumnOptionsButtonBackground.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9199A4"));
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return (this as IGridDataVisualStyle).InBuiltBlackBrush;
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                // The same 0.2 width as the header and group border pens.
                return 0.2;
            }
        }
        public ReportComponent.GridControl.GridFontInfo ValueFont
        {
            get
            {
                // Builds a new GridFontInfo on each read. Stretch, style and weight are set to
                // their default struct values, TextDecorations is null, and Orientation is 0.
                // SummaryRowFont reuses this property.
                return new LantaDex.ReportComponent.GridControl.GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Calibri"),
                    FontSize = 12,
                    FontStretch = new System.Windows.FontStretch(),
                    FontStyle = new System.Windows.FontStyle(),
                    FontWeight = new System.Windows.FontWeight(),
                    TextDecorations = null,
                    Orientation = 0
                };
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                // The leading 7F byte is the alpha channel in #AARRGGBB form, so the highlight is
                // about 127/255 opaque and lets the cell beneath show through.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7FC0D8F1"));
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Six hex digits, so the brush is fully opaque.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A7CDF0"));
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return (this as IGridDataVisualStyle).InBuiltBlackBrush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the string straight to a Brush through GridUtil rather than wrapping a
                // Color in a new SolidColorBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFF0F1F2");
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF464646");
            }
        }



        public ReportComponent.GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Sets Top, Bottom and Right with 0.2-wide pens, each with its own brush. Left is
                // not assigned and keeps whatever CellBordersInfo starts with. Left pens appear
                // only in GroupCellBorders, TopLeftCellHeaderCellBorder and
                // FirstHeaderColumnBorder.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                    Bottom = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                    Right = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                };
            }
        }

        public ReportComponent.GridControl.GridFontInfo HeaderFont
        {
            get
            {
                // Size 14 against 12 for values. Unlike ValueFont, FontWeight is not assigned, so
                // it keeps the initial value GridFontInfo gives it. GroupHeaderFont reuses this
                // property.
                return new LantaDex.ReportComponent.GridControl.GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Calibri"),
                    FontSize = 14,
                    FontStretch = new System.Windows.FontStretch(),
                    FontStyle = new System.Windows.FontStyle(),
                    TextDecorations = null,
                    Orientation = 0
                };
            }
        }

        public ReportComponent.GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                // The Right pen is 0.5 wide, twice the 0.25 used for Top and Bottom. Left is not
                // assigned.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {

                    Top = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.25),
                    Bottom = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.25),
                    Right = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.5)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // A six-digit string, so the brush is opaque. HoveringRecordCellForeground and
                // SummaryRowForeground both route here.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#383838"));
            }
        }

        public ReportComponent.GridControl.GridFontInfo GroupHeaderFont
        {
            get
            {
                // Casts to IGridLabelVisualStyle to reuse HeaderFont, so group headers get the
                // same size-14 font as column headers.
                return (this as IGridLabelVisualStyle).HeaderFont;
            }
        }

        public ReportComponent.GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                // The only border set in this class that assigns all four sides.
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),

                };
            }
        }

        public ReportComponent.GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness takes left, top, right and bottom in that order, so the margins are 1
                // on the left, 1 on the top, 2 on the right and 2 on the bottom.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        public Brush ValueBackgroundBrush
        {
            // Brushes.White is a shared, frozen WPF brush. Any attempt to modify it throws an
            // InvalidOperationException, and the same holds for Brushes.WhiteSmoke and
            // Brushes.Gray below.
            get { return Brushes.White; }
        }

        public ReportComponent.GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left and Right are set, to 4 each. The other sides keep CellMarginsInfo's
                // initial values. ValueTextMargins sets Left alone.
                return new LantaDex.ReportComponent.GridControl.CellMarginsInfo() { Left = 4, Right = 4 };
            }
        }

        public ReportComponent.GridControl.CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new LantaDex.ReportComponent.GridControl.CellMarginsInfo() { Left = 4 };
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE7A2"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#616A76");
            }
        }

        /// <summary>
        /// Size 13, between the 12 of ValueFont and the 14 of HeaderFont.
        /// </summary>
        public ReportComponent.GridControl.GridFontInfo SummaryCaptionFont
        {
            get
            {
                return new LantaDex.ReportComponent.GridControl.GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Calibri"),
                    FontSize = 13,
                    FontStretch = new System.Windows.FontStretch(),
                    FontStyle = new System.Windows.FontStyle(),
                    TextDecorations = null,
                    Orientation = 0
                };
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return (this as IGridDataVisualStyle).ValueForegroundBrush;
            }
        }

        public ReportComponent.GridControl.GridFontInfo SummaryRowFont
        {
            get
            {
                return (this as IGridDataVisualStyle).ValueFont;
            }
        }

        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Casts to IGridLabelVisualStyle to reach HeaderBackgroundBrush, so a selected row
                // header gets the same gradient as an unselected one.
                return (this as IGridLabelVisualStyle).HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9199A4"));
            }
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
                LinearGradientBrush background = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF8FF"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0C8F0"), 1d) });
                // The axis runs from y 2.585045E-05 to y 0.99999, which covers essentially the
                // full height. The shared x value of 0.570556 has no effect on the result.
                background.StartPoint = new Point(0.570556, 2.585045E-05);
                background.EndPoint = new Point(0.570556, 0.99999);
                return background;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF304860"));
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF90A8C0"));
            }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Runs from y 0.016 to y 0.999, so the first and last stop colours are each padded
                // over a thin strip at the top and bottom.
                LinearGradientBrush backgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF9F9FA"), 0d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D9DE"), 1d) });
                backgroundBrush.StartPoint = new Point(0.5, 0.016);
                backgroundBrush.EndPoint = new Point(0.5, 0.999);
                return backgroundBrush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return (this as IGridDataVisualStyle).InBuiltBlackBrush;
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9199A4"));
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return (this as IGridDataVisualStyle).InBuiltBlackBrush;
            }
        }

        public Brush FilterButtonInnerBrush
        {
            get
            {
                // FilterButtonHoverInnerBrush uses the same string, and FilterButtonOuterBrush,
                // FilterButtonHoverOuterBrush and ColumnOptionsButtonBorderBrush share another
                // one, so the filter buttons look the same hovered or not.
                return GridUtil.GetXamlConvertedValue<Brush>("#9199A4");
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#4C535C");
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#4C535C");
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#9199A4");
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#4C535C");
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.WhiteSmoke;
            }
        }

        public ReportComponent.GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Sets only Top and Left, the two outer edges of the top-left corner cell.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                    Left = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                };
            }
        }

        public ReportComponent.GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Sets only Top, with the same 0.2 pen used for header cells.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {

                    Top = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                };
            }
        }

        public ReportComponent.GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Sets only Left, the one side that HeaderCellBorders leaves unassigned.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {

                    Left = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                };
            }
        }

        public ReportComponent.GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                // Sets only Right, with the same pen values as HeaderCellBorders.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {

                    Right = new System.Windows.Media.Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF4C535C")), 0.2),
                };
            }
        }

        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Goes through the IGridDataVisualStyle cast to FilterButtonInnerBrush, so
                // changing that colour also recolours the drag-and-drop indicator.
                return (this as IGridDataVisualStyle).FilterButtonInnerBrush;
            }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // Builds a new brush from a named WPF colour on each read.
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

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFBD69"));
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000802"));
            }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // The stops at 0.298 and 0.304 are 0.006 apart, which gives a sharp band break.
                // The last 3.7% of the height, from 0.963 to 1, blends into a fifth colour.
                LinearGradientBrush backgroundBrush = new LinearGradientBrush(new GradientStopCollection() { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE8A567"), 0.006d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFA83D"), 0.298d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFF8D00"), 0.304d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFC551"), 0.963d), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBC35"), 1d) });
                backgroundBrush.StartPoint = new Point(0.5, 0);
                backgroundBrush.EndPoint = new Point(0.5, 1);
                return backgroundBrush;
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565"));
            }
        }

        public Brush GridBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FF4C5051");
            }
        }

        public Thickness GridBorderThickness
        {
            get
            {
                // A uniform border width of 1 on every side of the grid.
                return new Thickness(1);
            }
        }
    }
}
