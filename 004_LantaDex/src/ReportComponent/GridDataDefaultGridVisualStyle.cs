/*
 * Supplies a fixed default look for a grid control: the brushes, pens, fonts, margins and
 * thicknesses that the grid reads through the two visual-style interfaces this class implements.
 * Every public member is a read-only property, and most colors are color strings passed to
 * GridUtil.GetXamlConvertedValue. There are two kinds of getter. Most build a new object on each
 * read, while the getters backed by private fields create their value on first read and return
 * that same instance afterwards. Many properties just forward to another property, so a color
 * change in one getter also reaches every property that reads it.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    public class GridDataDefaultGridVisualStyle : IGridDataVisualStyle,IGridDataNestedVisualStyle
    {
        #region privateVariable
        /// <summary>
        /// These backing fields are assigned only inside their own getters, on the first read that
        /// finds them null, so each holds at most one instance for the life of this object. A
        /// caller that changes a returned cached brush changes it for every later reader.
        /// </summary>
        Brush rowBackground;
        Brush alternateRowBackground;
        private Brush _valueForegroundBrush;
        private Brush _groupAreaBackgroundBrush;
        private Brush _groupAreaForegroundBrush;
        private Brush _summaryCaptionBackground;
        private Brush _summaryRowBackground;
        private Brush _summaryCaptionForeground;
        private Brush _plusMinusButtonBackground;
        private Brush _plusMinusButtonForeground;
        private Brush _plusMinusButtonBorderBrush;
        private Brush _groupCaptionSelectionBackground;
        private Brush _groupCaptionSelectionForeground;
        /// <summary>
        /// The three border sets are cached with a null-coalescing assignment in their getters. The
        /// corner and column border sets further down are built anew on every read instead.
        /// </summary>
        private CellBordersInfo _headerCellBorders;
        private CellBordersInfo _valueCellBorders;
        private CellBordersInfo _groupCellBorders;  
        private Brush _gridBorderBrush;
        #endregion
        #region Header
        // Header
        public Brush RowHeaderBackground { get { return this.HeaderBackgroundBrush; } }
        #endregion

        #region Data

        /// <summary>
        /// Returns the cached ValueForegroundBrush, so hovered record text shares one brush
        /// instance with value text and summary rows.
        /// </summary>
        public Brush HoveringRecordCellForeground { get { return this.ValueForegroundBrush; } } 
        /// <summary>
        /// Builds a new brush on every read. Each of the four pens in TopLeftCellHeaderCellBorder
        /// therefore gets its own black brush instance.
        /// </summary>
        public Brush InBuiltBlackBrush => new SolidColorBrush(Colors.Black);
         
        /// <summary>
        /// Brushes.Transparent is a shared WPF brush, so a hovered group caption cell gets no
        /// visible background of its own.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground { get { return Brushes.Transparent; } }

        /// <summary>
        /// The expanded state forwards to the cached plus/minus brushes defined near the end of the
        /// class, so expanded and normal buttons share the same instances.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground { get { return this.PlusMinusButtonBackground; } } 
        public Brush PlusMinusExpandedButtonBorderBrush { get { return this.PlusMinusButtonBorderBrush; } }
        public Brush PlusMinusExpandedButtonForeground { get { return this.PlusMinusButtonForeground; } }

        /// <summary>
        /// The hover brushes are new SolidColorBrush objects on each read. The border brush below
        /// forwards to the background getter, so it is also a fresh instance with the same color
        /// string.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); } } 
        public Brush PlusMinusHoverButtonBorderBrush { get { return this.PlusMinusHoverButtonBackground; } }
        public Brush PlusMinusHoverButtonForeground { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); } }

        /// <summary>
        /// The background and foreground of the caption-selected button use the same color string,
        /// and only the border brush uses a different one. All three are rebuilt per read.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); } }
        public Brush PlusMinusCaptionSelectedButtonBorderBrush { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525")); } }
        public Brush PlusMinusCaptionSelectedButtonForeground { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); } }

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Two stops at offsets 0 and 1 span the whole gradient line. The points assigned
                // after construction set the final direction, from (0.5, 0.101) to (0.5, 1). As a
                // result, roughly the top tenth of the area is padded with the first stop's color.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection(){ 
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEEF4FA"),0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1EBF9"),1)},
					90);
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stops at 0.028 and 0.03 are only 0.002 apart, which gives a near-hard edge
                // between those two colors. Beyond offset 0.523, the last stop's color is held to
                // the end point.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection(){ 
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBAC9DB"),0.028),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC9D4E4"),0.03),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1EBF5"),0.136),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFCFDBEC"),0.523)},
					43);
                // The start and end x values differ by only 0.007, so the gradient line runs
                // almost straight down, from y 0.041 to y 0.904.
                linearGradientBrush.StartPoint = new Point(0.814, 0.041);
                linearGradientBrush.EndPoint = new Point(0.821, 0.904);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Uses the same color string as SortWidgetBrush, but here it is built as a SolidColorBrush
        /// from a converted Color and is new on every read.
        /// </summary>
        public Brush HeaderOptionsBorderBrush { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD")); } }

        // Data


        public Brush RowBackground
        {
            get
            {
                // Created once and then cached. AlternateRowBackground below uses the same color
                // string, so alternating rows render alike even though they are separate
                // instances.
                if (this.rowBackground == null)
                    this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));                

                return rowBackground;
            }
        }



        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                    this.alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

                return alternateRowBackground;
            }
        }
        #endregion

        #region TableViewsInfo

        #region Borders

        /// <summary>
        /// Rebuilt on each read, with all four sides set to 0.2-wide pens. Every pen gets its own
        /// new brush from InBuiltBlackBrush.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(this.InBuiltBlackBrush, 0.2),
                    Right = new Pen(this.InBuiltBlackBrush, 0.2),
                    Bottom = new Pen(this.InBuiltBlackBrush, 0.2),
                    Left = new Pen(this.InBuiltBlackBrush, 0.2)
                };
            }
        }
        /// <summary>
        /// Uses the same pens as the corner cell, but only Top, Right and Bottom are assigned here.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(this.InBuiltBlackBrush, 0.2),
                    Right = new Pen(this.InBuiltBlackBrush, 0.2),
                    Bottom = new Pen(this.InBuiltBlackBrush, 0.2)
                };
            }
        }

        /// <summary>
        /// FirstHeaderColumnBorder and LastHeaderColumnBorder each set a single side, Left and
        /// Right respectively. HeaderCellBorders, by contrast, sets Top, Bottom and Right but not
        /// Left.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo()
                {
                    Left = new Pen(this.InBuiltBlackBrush, 0.2)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo()
                {
                    Right = new Pen(this.InBuiltBlackBrush, 0.2)
                };
            }
        }

        #endregion

        #region Headers

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // With stops at 0.099, 0.515 and 0.52, the area before 0.099 holds the first color
                // and the blend to the second color runs over about 0.42 of the length. The step
                // from 0.515 to 0.52 then switches to the third color across half a percent, which
                // gives a near-sharp change at mid-height. The points set afterwards make the
                // gradient run top to bottom.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection(){
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5FAFF"),0.099),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6F0FA"),0.515),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCE6F4"),0.52)},
					-90);
                linearGradientBrush.StartPoint = new Point(0.5, 0);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }


        /// <summary>
        /// Returns a new brush on each read. HeaderHoverForegroundBrush forwards here, so hover and
        /// normal header text share a color but never an instance.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get { 
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2A447F"));

            }

        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Builds the same stops and points as HeaderBackgroundBrush, but as an independent
                // copy, so either one can be changed without affecting the other.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection(){
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5FAFF"),0.099),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6F0FA"),0.515),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCE6F4"),0.52)},
					-90);
                linearGradientBrush.StartPoint = new Point(0.5, 0);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }


        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2A447F"));

            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Uses the same three stops as the header background, with the gradient line at x
                // 0.994 running from y 0.101 to y 0.922. The area above 0.101 is padded with the
                // first stop's color and the area below 0.922 with the last.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection(){
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5FAFF"),0.099),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6F0FA"),0.515),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCE6F4"),0.52)},
					-75);
                linearGradientBrush.StartPoint = new Point(0.994, 0.101);
                linearGradientBrush.EndPoint = new Point(0.994, 0.922);
                return linearGradientBrush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get { return this.HeaderForegroundBrush; }
        }

        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // The ?? operator returns the stored set if there is one; otherwise it assigns a
                // new set and returns that. Each of the three pens is 0.25 wide with its own brush
                // of the same color, and no Left pen is set.
                return _headerCellBorders ?? (_headerCellBorders = new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF839CBC")), 0.25),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF839CBC")), 0.25),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF839CBC")), 0.25)
                });
            }
        }

        /// <summary>
        /// GroupHeaderFont forwards here, so group headers and column headers both resolve to
        /// GridFontInfo.Default.
        /// </summary>
        public GridFontInfo HeaderFont { get { return GridFontInfo.Default; } }

        /// <summary>
        /// Creates a new margin object on each read, with 3 units on the left and right. Top and
        /// bottom are not assigned.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins { get { return new CellMarginsInfo() { Left = 3, Right = 3 }; } }

        #endregion

        #region Values

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Cached like HeaderCellBorders, but with all four sides set. Each side is a
                // 0.25-wide pen on its own brush.
                return _valueCellBorders ?? (_valueCellBorders = new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25)
                });
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                // Unlike most brushes here, this one is created by converting the string directly
                // to a Brush. It is then cached and returned to HoveringRecordCellForeground and
                // SummaryRowForeground.
                if (this._valueForegroundBrush == null)
                    this._valueForegroundBrush = GridUtil.GetXamlConvertedValue<Brush>("#FF6C6D6F");

                return this._valueForegroundBrush;
            }
        }

        public Brush ValueBackgroundBrush
        {
            get
            {
                // Brushes.White is a shared WPF brush rather than one built here, so every read
                // returns the same object.
                return Brushes.White;
            }
        }

        public CellMarginsInfo ValueTextMargins
        {
            // Only the left margin is assigned, at 4 units, which is one more than the header's 3.
            get { return new CellMarginsInfo() { Left = 4 }; }
        }

        public GridFontInfo ValueFont
        {
            get { return GridFontInfo.Default; }
        }

        /// <summary>
        /// Uses the same color string as HeaderOptionsBorderBrush, but converts it straight to a
        /// Brush and rebuilds it on each read.
        /// </summary>
        public Brush SortWidgetBrush { get { return GridUtil.GetXamlConvertedValue<Brush>("#FF849DBD"); } }

        #endregion

        #endregion

        #region GroupedRowView

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // HighlightBrush below builds an identical gradient. Its stops at 0, 0.798 and 1
                // run top to bottom, so most of the blend happens between the first two colors.
                LinearGradientBrush lgb = new LinearGradientBrush(new GradientStopCollection() { 
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFAFBFD"),0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDF4FD"),0.798),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F7FE"),1)},
					-90);
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                return lgb;
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                // This is an independent copy of the HoveringRecordCellBackground gradient, built
                // anew on every read.
                LinearGradientBrush lgb = new LinearGradientBrush(new GradientStopCollection() { 
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFAFBFD"),0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDF4FD"),0.798),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F7FE"),1)},
					-90);
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);

                return lgb;
            }
        }
       
        #region GroupArea

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Cached on first read, using the same direct Brush conversion as the value
                // foreground.
                if (this._groupAreaBackgroundBrush == null)
                    this._groupAreaBackgroundBrush = GridUtil.GetXamlConvertedValue<Brush>("#FFF4F4F5");

                return this._groupAreaBackgroundBrush;
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                if (this._groupAreaForegroundBrush == null)
                    this._groupAreaForegroundBrush = GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");

                return this._groupAreaForegroundBrush;
            }
        }
        #endregion

        #region GroupHeader

        public GridFontInfo GroupHeaderFont
        {
            get { return this.HeaderFont; }
        }

        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // Cached on first read. All four sides are 0.2-wide pens, each with its own brush
                // of the same color.
                return _groupCellBorders ?? (_groupCellBorders = new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2)
                });
            }
        }


        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness takes left, top, right and bottom in that order, so this gives 1 on
                // the left and top and 2 on the right and bottom. A new object is created on each
                // read.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        #endregion

        #region SummaryView

        public Brush SummaryCaptionBackground
        {
            get
            {
                // The summary caption and row backgrounds share one color string, but each caches
                // its own separate instance.
                if (this._summaryCaptionBackground == null)
                    this._summaryCaptionBackground = GridUtil.GetXamlConvertedValue<Brush>("#FFF1F1F6");

                return this._summaryCaptionBackground;
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                if (this._summaryRowBackground == null)
                    this._summaryRowBackground = GridUtil.GetXamlConvertedValue<Brush>("#FFF1F1F6");

                return this._summaryRowBackground;
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                if (this._summaryCaptionForeground == null)
                    this._summaryCaptionForeground = GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");

                return this._summaryCaptionForeground;

            }
        }

        /// <summary>
        /// The summary caption and row fonts both forward to ValueFont, so any change to ValueFont
        /// carries over to summaries.
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get { return this.ValueFont; }
        }

        public Brush SummaryRowForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        public GridFontInfo SummaryRowFont
        {
            get { return this.ValueFont; }
        }
        #endregion
        #endregion

        #region CurrentCellAdornerStyles

        /// <summary>
        /// Both row-header background properties forward to HeaderBackgroundBrush, so every read
        /// yields a new header gradient. A selected row header is therefore drawn with the same
        /// gradient definition as an unselected one.
        /// </summary>
        public Brush RowHeaderSelectionBackground { get { return this.HeaderBackgroundBrush; } }

        /// <summary>
        /// Brushes.Gray is a shared WPF brush, as is the one used by DragDropIndicatorOuterBrush.
        /// </summary>
        public Brush RowHeaderForeground { get { return Brushes.Gray; } }
        #region Header
        /// <summary>
        /// Define styling of the inner border of the header, that will only be shown while moving the mouse over a column,
        /// so that the user can see a graphic representation to resize or drag the column
        /// </summary>
        public Brush HeaderInnerBorder
        { get { return Brushes.Transparent; } }

        /// <summary>
        /// A uniform 0.2 on every side. Because HeaderInnerBorder is transparent, the border drawn
        /// with this thickness is not visible.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        { get { return new Thickness(0.2); } }
        #endregion
        #region Cells
        /// <summary>
        /// Defines the brush of the border of the current cell when it's not focused. 
        /// </summary>
        public Brush CurrentCellBorderBrush
        {
            // The color string is converted again on every read, so each caller gets a separate
            // brush.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFA1BFE3"); }
        }
        /// <summary>
        /// Defines the thickness of the border of the current cell when it's not focused.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            // Matches the 0.2 pen width used by the corner, nested, first-column and last-column
            // header borders.
            get { return 0.2; }
        }
        /// <summary>
        /// Two-ways cell highlighting support
        /// </summary>
        public Brush HighlightSelectionBackground
        {
            get
            {
                // Identical to CurrentCellSelectionBackground: the first color fills up to offset
                // 0.07, the blend runs until 0.9, and the last color fills the remaining bottom
                // tenth.
                LinearGradientBrush lgb = new LinearGradientBrush(new GradientStopCollection() { 
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAF3FE"),0.07),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD0E5FE"),0.9)},
					-90);
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                return lgb;
            }
        }
        /// <summary>
        /// Define the brush a selected cell to hightlighting the search text occarance inside it 
        /// </summary>
        public Brush HighlightSelectionForeground
        {
            get
            {
                // Each read returns a new black brush through InBuiltBlackBrush.
                return InBuiltBlackBrush;
            }
        }
        #endregion
        #endregion

        #region ColumnOptions

        /// <summary>
        /// Both popup brushes are rebuilt on every read from their color strings.
        /// </summary>
        public Brush ColumnOptionsPopupBackground { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF4F4F5")); } }

        public Brush ColumnOptionsPopupForeground { get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000")); } }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                // Uses the parameterless constructor, so only the two stops and the points set
                // here determine the look. The gradient line runs diagonally from (0.168, 0.081)
                // to (0.603, 0.712).
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0));
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1));
                linearGradientBrush.StartPoint = new Point(0.168, 0.081);
                linearGradientBrush.EndPoint = new Point(0.603, 0.712);
                return linearGradientBrush;
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                // FilterButtonOuterBrush repeats this gradient stop for stop, and the line here is
                // nearly vertical, from (0.388, 0.196) to (0.394, 0.762).
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFADADAD"), 0));
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF838383"), 1));
                linearGradientBrush.StartPoint = new Point(0.388, 0.196);
                linearGradientBrush.EndPoint = new Point(0.394, 0.762);
                return linearGradientBrush;
            }
        }
        /// <summary>
        /// Built from ARGB byte values with alpha 255, which makes it fully opaque, rather than
        /// from a color string.
        /// </summary>
        public Brush ColumnOptionsCloseButtonBrush { get { return new SolidColorBrush(Color.FromArgb(255, 141, 154, 183)); } }


        public Brush FilterButtonInnerBrush
        {
            get
            {
                // Uses the same stops and points as ColumnOptionsButtonBackground.
                // DragDropIndicatorBrush forwards here.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0));
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1));
                linearGradientBrush.StartPoint = new Point(0.168, 0.081);
                linearGradientBrush.EndPoint = new Point(0.603, 0.712);
                return linearGradientBrush;
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFADADAD"), 0));
                linearGradientBrush.GradientStops.Add(new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF838383"), 1));
                linearGradientBrush.StartPoint = new Point(0.388, 0.196);
                linearGradientBrush.EndPoint = new Point(0.394, 0.762);
                return linearGradientBrush;
            }
        }

        public Brush FilterButtonHoverInnerBrush { get { return GridUtil.GetXamlConvertedValue<Brush>("#898989"); } }

        public Brush FilterButtonHoverOuterBrush { get { return GridUtil.GetXamlConvertedValue<Brush>("#000019"); } }

        /// <summary>
        /// SystemColors.ControlDarkBrush takes its color from the system color settings, which
        /// makes this the only brush here that is not fixed by this class.
        /// </summary>
        public Brush FilterButtonAppliedBrush { get { return SystemColors.ControlDarkBrush; } }

        #endregion
        public Brush PlusMinusButtonBackground
        {
            get
            {
                // The cached plus/minus brushes are also returned by the PlusMinusExpanded
                // properties, so all of them share these instances.
                if (this._plusMinusButtonBackground == null)
                    this._plusMinusButtonBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF827E7E"));

                return this._plusMinusButtonBackground;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                if (this._plusMinusButtonForeground == null)
                    this._plusMinusButtonForeground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                return this._plusMinusButtonForeground;
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                if (_plusMinusButtonBorderBrush == null)
                    _plusMinusButtonBorderBrush = new SolidColorBrush(
                        GridUtil.GetXamlConvertedValue<Color>("#FFA8A8A8"));
                return _plusMinusButtonBorderBrush;
            }
        }
        /// <summary>
        /// Forwards to FilterButtonInnerBrush, so each read builds a new diagonal gradient.
        /// </summary>
        public Brush DragDropIndicatorBrush { get { return this.FilterButtonInnerBrush; } }

        public Brush DragDropIndicatorOuterBrush { get { return Brushes.Gray; } }

        /// <summary>
        /// Gets the Brush which is set for the IGroupCaptionCellAdornerStyle.CellsStyle.Background of the group caption cell if it's selected.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // Built once and cached. Both stops use the same color, so the result fills as a
                // single flat color. No angle is passed, and the points set next give it a
                // vertical direction.
                if (_groupCaptionSelectionBackground == null)
                {
                    LinearGradientBrush lgb = new LinearGradientBrush(new GradientStopCollection(){
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6F7F7"), 0.072),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6F7F7"), 0.928)
					});
                    lgb.StartPoint = new Point(0.5, 0);
                    lgb.EndPoint = new Point(0.5, 1);
                    _groupCaptionSelectionBackground = lgb;
                }
                return _groupCaptionSelectionBackground;
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                // Uses the same color string as the group area and summary caption foregrounds.
                if (_groupCaptionSelectionForeground == null)
                    _groupCaptionSelectionForeground = new SolidColorBrush(
                        GridUtil.GetXamlConvertedValue<Color>("#FF1E395B"));
                return _groupCaptionSelectionForeground;
            }
        }

        /// <summary>
        /// Gets the Brush which is set for the ICurrentCellAdornerStyle.CellsStyle.Background of the current cell if it's selected.
        /// </summary>
        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                // Rebuilt on every read, unlike the cached group caption selection brush. It
                // matches HighlightSelectionBackground stop for stop.
                LinearGradientBrush lgb = new LinearGradientBrush(new GradientStopCollection() { 
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAF3FE"),0.07),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD0E5FE"),0.9)},
					-90);
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                return lgb;
            }
        }

        /// <summary>
        /// Gets the Brush which is set for the ICurrentCellAdornerStyle.CellsStyle.Foreground of the current cell if it's selected.
        /// </summary>
        public Brush CurrentCellSelectionForeground
        {
            get
            {
                // Each read returns a new black brush through InBuiltBlackBrush.
                return InBuiltBlackBrush;
            }
        }

        public Brush GridBorderBrush
        {
            get
            {
                // Cached on first read, using the same direct Brush conversion as the value and
                // group-area brushes.
                if (this._gridBorderBrush == null)
                    this._gridBorderBrush = GridUtil.GetXamlConvertedValue<Brush>("#FFE2E2E2");

                return this._gridBorderBrush;
            }
        }

        /// <summary>
        /// A uniform thickness of one unit on every side, created fresh on each read.
        /// </summary>
        public Thickness GridBorderThickness { get { return new Thickness(1); } }

    }
}
