/*
 * Supplies one fixed look for the grid control as read-only properties: brushes, fonts, cell
 * borders, margins and a few widths. The grid reads whichever property it needs, in any order, and
 * nothing has to be set up first. Most getters build a new brush, pen or font object on every
 * read. Others hand back a shared one from `Brushes` or `GridDataResourceWrapper`. Many properties
 * only forward to another property, so editing a base one, such as `HeaderBackgroundBrush`,
 * `SortWidgetBrush` or `ValueFont`, changes several others. The only state kept between reads is
 * the two cached row background brushes.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Implements both style interfaces on one object, so a single instance serves as the flat and
    /// the nested style. The class has no setters, which leaves no way to change a value except by
    /// editing this code.
    /// </summary>
    public class GridDataLegacyTwilightBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Backing fields for the lazily built row brushes. Both are null until the first read of
        /// `RowBackground` or `AlternateRowBackground`.
        /// </summary>
        Brush rowBackground, alternateRowBackground;

        #region IGridDataVisualStyle Members

        /// <summary>
        /// Reuses the header background, so the row headers follow any change made to
        /// `HeaderBackgroundBrush`.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get {return HeaderBackgroundBrush;}
        }
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }
        /// <summary>
        /// Builds a new `SolidColorBrush` on every read, unlike the shared `Brushes.Black`. A
        /// caller may therefore change the returned brush without affecting other readers.
        /// `SummaryRowForeground` gets its brush from here.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// This property and the two after it return separate brush objects built from the same
        /// color string. Changing one of the three strings changes only that part of the expanded
        /// button.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public Brush PlusMinusExpandedButtonForeground 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// The gradient runs from start point (0.832, 0.472) to end point (0.168, 0.528). These are
        /// relative to the element's bounds, so the blend goes almost horizontally from right to
        /// left with a slight downward tilt.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground 
        {
            get 
            {
                return new LinearGradientBrush(new GradientStopCollection
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2E2F9"), 0.0),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF00AFF0"), 0.998)
                    }, new Point(0.832, 0.472), new Point(0.168, 0.528));
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7"));
            }
        }

        public Brush PlusMinusHoverButtonForeground 
        {
            get 
            {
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
        /// The two stops are listed with the larger offset first. WPF places stops by their
        /// offsets, not by their order in the collection, so the 0.0 stop still sits at the top
        /// (0.5, 0.0) and the 0.992 stop near the bottom.
        /// </summary>
        public Brush HeaderOptionsHoverBackground 
        {
            get 
            {
                return new LinearGradientBrush(new GradientStopCollection
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9CE0F8"), 0.992),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF05B0E2"), 0.0)
                    }, new Point(0.5, 0.0), new Point(0.5, 1.0));
            }
        }

        /// <summary>
        /// The first stop sits at offset 0.08, so the top 8% of the element is painted solid in the
        /// first color before the blend toward the bottom color starts.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground 
        {
            get 
            {
                return new LinearGradientBrush(new GradientStopCollection
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF99DDF7"), 0.08),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF09B0EE"), 1.0)
                    }, new Point(0.5, 0.0), new Point(0.5, 1.0));
            }
        }

        public Brush HeaderOptionsBorderBrush 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7"));
            }
        }

        /// <summary>
        /// Builds the brush on the first read and then returns that same instance on every later
        /// read. Callers share one object here, unlike the properties that allocate a new brush
        /// each time.
        /// </summary>
        public Brush RowBackground 
        {
            get 
            {
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F80AE"));
                }
                return rowBackground;
            }
        }

        /// <summary>
        /// On first read this stores the object returned by `RowBackground`, so both properties
        /// hand out the very same brush instance. As a result, alternate rows look identical to
        /// normal rows.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = RowBackground;
                }
                return alternateRowBackground;
            }
        }

        public Brush HeaderInnerBorder 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE4EBF0"));
            }
        }

        public Thickness HeaderInnerBorderThickness 
        {
            get 
            {
                return new Thickness(0.5);
            }
        }

        /// <summary>
        /// Returns the shared `GridDataResourceWrapper.TwilightBlueNormal` resource rather than a
        /// new brush. `RowHeaderBackground`, `RowHeaderSelectionBackground` and
        /// `PlusMinusButtonBackground` all resolve to this one object.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                return GridDataResourceWrapper.TwilightBlueNormal;
            }
        }        

        /// <summary>
        /// `Brushes.MidnightBlue` is a frozen, shared WPF brush. `HeaderHoverForegroundBrush` and
        /// `ColumnOptionsPopupForeground` pass it on unchanged.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return Brushes.MidnightBlue;
            }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get 
            {
                return GridDataResourceWrapper.TwilightBlueNormal;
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
                return GridDataResourceWrapper.TwilightBlueHover;
            }
        }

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
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF475476"));
            }
        }

        /// <summary>
        /// Fills in every font field explicitly, including a null `TextDecorations`.
        /// `SummaryCaptionFont` and `SummaryRowFont` return this same definition, as a new
        /// `GridFontInfo` object on each read.
        /// </summary>
        public GridFontInfo ValueFont 
        {
            get 
            {
                return new GridFontInfo{FontFamily = new FontFamily("Segoe UI"), FontSize = 12.0, FontStretch = FontStretches.Normal, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Normal, TextDecorations = null, Orientation = System.Windows.Controls.Orientation.Horizontal};
            }
        }

        /// <summary>
        /// Each stop's eight-digit color string starts with an alpha pair below FF, so the
        /// highlight is partly transparent and lets the cell beneath show through. The start
        /// point's y of -0.00285119 lies just above the element, and the end point's y of 0.825156
        /// lies inside it. Past that end point, the last stop's color fills the remaining bottom
        /// area.
        /// </summary>
        public Brush HighlightBrush 
        {
            get 
            {
                return new LinearGradientBrush(new GradientStopCollection
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78DCEFFF"), 0.0),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"), 0.549451),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E0F1FF"), 1.0)
                    }, new Point(0.5, -0.00285119), new Point(0.5, 0.825156));
            }
        }

        /// <summary>
        /// This converts the string straight to a `Brush` rather than to a `Color` wrapped in a
        /// `SolidColorBrush`. The same direct form is used for the filter button and grid border
        /// brushes.
        /// </summary>
        public Brush GroupAreaBackgroundBrush 
        {
            get 
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#70A9D2");
            }
        }

        public Brush GroupAreaForegroundBrush 
        {
            get 
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Sets top, bottom and right pens but no left pen. Each pen gets its own brush object of
        /// the same color, with a width of 0.3.
        /// </summary>
        public CellBordersInfo HeaderCellBorders 
        {
            get 
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")),0.3)  
                };
            }
        }

        /// <summary>
        /// Sets only family, size and weight. Every other `GridFontInfo` field keeps whatever
        /// default that type gives it. `GroupHeaderFont` returns this font.
        /// </summary>
        public GridFontInfo HeaderFont 
        {
            get 
            {
                return new GridFontInfo(){FontFamily = new FontFamily("Segoe UI"), FontSize = 14, FontWeight = FontWeights.Normal};
            }
        }

        /// <summary>
        /// Value cells get only top and bottom lines, at 0.15, which is half the header pen width.
        /// Without left or right pens, adjacent value cells are not divided vertically.
        /// </summary>
        public CellBordersInfo ValueCellBorders 
        {
            get 
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#82B7DC")), 0.15),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#82B7DC")), 0.15),
                 };
            }
        }

        public Brush ValueForegroundBrush 
        {
            get 
            {
                return Brushes.AliceBlue;
            }
        }

        /// <summary>
        /// Forwards to `HeaderFont`, so group headers match column headers in family, size and
        /// weight.
        /// </summary>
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
                return new CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3),
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")),0.3), 
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")),0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")),0.3)
                };
            }
        }

        /// <summary>
        /// `Thickness` takes its values in the order left, top, right, bottom. Here that gives 1 on
        /// the left and top and 2 on the right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins 
        {
            get 
            {
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Uses the same color string as `RowBackground`, but builds a fresh brush on every read
        /// instead of returning the cached one. `HighlightSelectionBackground` forwards to this
        /// property.
        /// </summary>
        public Brush ValueBackgroundBrush 
        {
            get 
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F80AE"));
            }
        }

        /// <summary>
        /// Pads header text by 4 on both sides. `ValueTextMargins` below sets only a left margin of
        /// 4.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins 
        {
            get 
            {
                return new CellMarginsInfo(){Left = 4, Right = 4};
            }
        }

        public CellMarginsInfo ValueTextMargins 
        {
            get 
            {
                return new CellMarginsInfo(){Left = 4};
            }
        }

        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#3A79A5"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color> ("#CDE3F1"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return ValueFont;
            }
        }
        /// <summary>
        /// Forwards to `InBuiltBlackBrush`, so each read produces a new black brush.
        /// </summary>
        public Brush SummaryRowForeground
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
        }
        /// <summary>
        /// Selected row headers get the same brush as unselected ones, so selection does not change
        /// the row header background.
        /// </summary>
        public Brush RowHeaderSelectionBackground 
        {
            get {return HeaderBackgroundBrush;}
        }

        /// <summary>
        /// Resolves through `SortWidgetBrush`, which builds a new brush per read.
        /// `PlusMinusButtonForeground` goes one level further through this property.
        /// </summary>
        public Brush RowHeaderForeground 
        {
            get {return SortWidgetBrush;}
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F6AC65"));
            }
        }

        /// <summary>
        /// This is a plain width value with no brush. The grid pairs it with
        /// `CurrentCellBorderBrush` when drawing the border around the current cell.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                return 0.2;
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                return ValueBackgroundBrush;
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// The start point is near the bottom (y 0.984) and the end point near the top (y 0.001).
        /// The 0.0 stop therefore appears at the bottom and the 1.0 stop at the top.
        /// </summary>
        public Brush ColumnOptionsPopupBackground 
        {
            get 
            {
                return new LinearGradientBrush(new GradientStopCollection
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC1DCEF"), 0.0),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF89B9D9"), 1.0)
                    }, new Point(0.5, 0.984), new Point(0.5, 0.001));
            }
        }

        public Brush ColumnOptionsPopupForeground 
        {
            get 
            {
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// `ColumnOptionsButtonBackground`, `FilterButtonInnerBrush` and, through that,
        /// `DragDropIndicatorBrush` all resolve to `SortWidgetBrush`. Each read still returns a new
        /// object.
        /// </summary>
        public Brush ColumnOptionsButtonBackground 
        {
            get 
            {
                return SortWidgetBrush;
            }
        }

        public Brush ColumnOptionsCloseButtonBrush 
        {
            get 
            {
                return Brushes.MidnightBlue;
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
                return GridUtil.GetXamlConvertedValue<Brush>("#3E6398");
            }
        }

        public Brush ColumnOptionsButtonBorderBrush 
        {
            get 
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#3E6398");
            }
        }

        public Brush FilterButtonHoverInnerBrush 
        {
            get 
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#858584");
            }
        }

        public Brush FilterButtonHoverOuterBrush 
        {
            get 
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#ACB2BD");
            }
        }

        public Brush FilterButtonAppliedBrush 
        {
            get 
            {
                return Brushes.WhiteSmoke;
            }
        }

        /// <summary>
        /// The three plus-minus button properties forward to the header background, the row header
        /// foreground and the header inner border. The button restyles whenever any of those three
        /// changes.
        /// </summary>
        public Brush PlusMinusButtonBackground 
        {
            get 
            {
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Passes through two hops, to `RowHeaderForeground` and then to `SortWidgetBrush`.
        /// </summary>
        public Brush PlusMinusButtonForeground 
        {
            get 
            {
                return RowHeaderForeground;
            }
        }

        public Brush PlusMinusButtonBorderBrush 
        {
            get 
            {
                return HeaderInnerBorder;
            }
        }
        #endregion
        #region IGridDataNestedVisualStyle Members

        /// <summary>
        /// Used for the top-left corner header cell in nested grids. It has top and left pens only,
        /// at the same color and width as the other header borders.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder 
        {
            get 
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3)
                };  
            }
        }

        /// <summary>
        /// Nested header cells get only a top line. `FirstHeaderColumnBorder` and
        /// `LastHeaderColumnBorder` add the single left or right edge for the outermost columns.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder 
        {
            get
            {
                return new CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3),
                 };
            }
        }
        public CellBordersInfo FirstHeaderColumnBorder 
        {
            get 
            {
                return new CellBordersInfo(){Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")), 0.3)};
            }
        }

        public CellBordersInfo LastHeaderColumnBorder 
        {
            get 
            {
                return new CellBordersInfo(){Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#96A5B0")),0.3)};
            }
        }

        #endregion
        #region IGridDataInternalVisualStyle Members

        /// <summary>
        /// Passes through `FilterButtonInnerBrush` to `SortWidgetBrush`. The drag-drop indicator
        /// therefore shares the sort widget's color.
        /// </summary>
        public Brush DragDropIndicatorBrush 
        {
            get {return FilterButtonInnerBrush;}
        }

        public Brush DragDropIndicatorOuterBrush 
        {
            get {return Brushes.Gray;}
        }

        /// <summary>
        /// Each read builds a new brush from a named WPF color. `HoveringRecordCellForeground`,
        /// near the top, supplies the matching text color.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get { return new SolidColorBrush(Colors.Chocolate); }
        }
        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(Colors.Yellow); }
        }
        
        /// <summary>
        /// Five stops run top to bottom. Four of them fall between offsets 0.874 and 1.0, so most
        /// of the height blends from the first color to the second. The last eighth then shifts
        /// slightly across the remaining three colors.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new LinearGradientBrush(new GradientStopCollection
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBBD878"), 0.01),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8ACB22"), 0.874),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF92CA11"), 0.906),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8DC61E"), 0.979),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF83CA0E"), 1.0)
                    }, new Point(0.5, 0.0), new Point(0.5, 1.0));
            }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Forwards to `GroupCaptionSelectionBackground`, so the current cell and a selected group
        /// caption share one gradient definition. Each read still builds a new gradient.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get { return GroupCaptionSelectionBackground; }
        }
        public Brush CurrentCellSelectionForeground
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Converts the same string that `PlusMinusHoverButtonBorderBrush` and
        /// `HeaderOptionsBorderBrush` wrap as a color. The grid's outer border therefore matches
        /// those borders.
        /// </summary>
        public Brush GridBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFAFE4F7"); }
        }

        /// <summary>
        /// A uniform thickness of 1 on all four sides of the grid border.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get
            {
                return new Thickness(1);
            }
        }

        #endregion
    }
}
