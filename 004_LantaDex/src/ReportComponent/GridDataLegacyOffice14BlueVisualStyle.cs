/*
 * Supplies the fixed colours, gradients, pens, fonts, margins and border thickness that a grid
 * control reads to paint headers, value cells, group and summary rows, selection and hover states,
 * filter and plus/minus buttons. Nearly every property builds a new Brush, Pen or GridFontInfo on
 * each read, so two reads never share an object, and a caller may change what it gets without
 * affecting later reads. The exceptions are RowBackground, created once and then cached, and
 * AlternateRowBackground, which caches that same instance; the Brushes.* statics are shared as
 * well. Many properties forward to another, chiefly InBuiltBlackBrush, HeaderBackgroundBrush,
 * HeaderFont, ValueFont and FilterButtonInnerBrush, so a change to one of those reaches all its
 * users.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Serves both style interfaces from one class; its only state is the two cached row brushes,
    /// so separate instances differ only in which brush objects they hand out.
    /// </summary>
    public class GridDataLegacyOffice14BlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region IGridDataNestedVisualStyle Members

        /// <summary>
        /// Reuses the header gradient for row headers in nested grids; each read goes through
        /// HeaderBackgroundBrush and therefore gets a fresh gradient object.
        /// </summary>
        public Brush RowHeaderBackground { get { return HeaderBackgroundBrush; } }

        #endregion

        #region IGridDataVisualStyle Members

        /// <summary>
        /// Follows ValueForegroundBrush, which in turn returns InBuiltBlackBrush, so text in a
        /// hovered record keeps the same black as ordinary value text.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        /// <summary>
        /// Common source of black for many foreground and border properties below; it returns a
        /// new, unfrozen SolidColorBrush on every read, so a caller that modifies it recolours
        /// nothing else, and the brush belongs to the thread that read it.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// The expanded, hover and caption-selected button states each come as a background, border
        /// and foreground triple; within each triple, background and foreground are separate
        /// literals with the same colour string, so keep them in step when recolouring a state.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // The colour string passes through GetXamlConvertedValue to become a Color, which
                // the SolidColorBrush constructor then wraps; most solid brushes in this class
                // follow the same pattern.
                return new SolidColorBrush("#FF595959".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush("#FF252525".GetXamlConvertedValue<Color>());


            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush("#FF595959".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                return new SolidColorBrush("#FFFFB11A".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush("#FFFF861A".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush("#FFFFB11A".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new SolidColorBrush("#FF595959".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush("#FF252525".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush("#FF595959".GetXamlConvertedValue<Color>());
            }
        }


        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // The axis runs vertically from y 0.101 to y 1 in the brush's default relative
                // coordinates; because a linear gradient pads its end colours, the top tenth of
                // the area is solid first-stop colour and the blend covers the rest.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection{new GradientStop{Color="#FFEEF4FA".GetXamlConvertedValue<Color>(),Offset=0.0},new GradientStop{Color="#FFE1EBF9".GetXamlConvertedValue<Color>(),Offset=1.0}});
                
                brush.StartPoint= new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5,1);
                return brush;
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // Stops sit at 0.049 and 0.951, so roughly the first and last five percent of the
                // axis show solid colour before the blend starts and after it ends.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { 
                new GradientStop{Color="#FFD8E6F7".GetXamlConvertedValue<Color>(),Offset=0.049},
                new GradientStop{Color="#FFEEF4FA".GetXamlConvertedValue<Color>(),Offset=0.951}});

                // The start point lies low in the area and the end point high, with x moving only
                // from 0.821 to 0.814, so the gradient runs almost straight upward rather than top
                // to bottom like the other header brushes.
                brush.StartPoint = new Point(0.821, 0.964);
                brush.EndPoint = new Point(0.814, 0.101);            
                
                 return brush;
            }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>());
            }
        }

        /// <summary>
        /// Cache for RowBackground; null until the first read, then holds the one brush handed out
        /// for every later read.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Cache for AlternateRowBackground; once read it holds the very same reference as
        /// rowBackground, not a separate brush.
        /// </summary>
        private Brush alternateRowBackground;
        public Brush RowBackground
        {
            get
            {
                // Created on first read and returned on every later read, unlike most brushes
                // here; a caller that changes this brush changes it for every row that uses it.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush("#FFFFFFFF".GetXamlConvertedValue<Color>());

                }
                return rowBackground;
            }
        }

        public Brush AlternateRowBackground
        {
            get
            {
                // Takes the RowBackground instance itself rather than building a new brush, so
                // normal and alternate rows share one object: they always show the same colour,
                // and a change made through either property shows through both.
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
                return new SolidColorBrush("#FFE1ECFA".GetXamlConvertedValue<Color>());
            }
        }

        public GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Only Top, Bottom and Right get a 1-unit pen; Left keeps CellBordersInfo's
                // default, and a left edge is offered separately through FirstHeaderColumnBorder.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                    Bottom = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                    Right = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                };
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Uniform 1-unit thickness on all four sides for the inner header border drawn
                // with HeaderInnerBorder's brush.
                return new Thickness(1);
            }
        }

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Vertical axis from y 0.028 to y 0.951, with the end colours padded beyond that
                // span; RowHeaderBackground and RowHeaderSelectionBackground both read this
                // property, so each of them also gets a new copy per read.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection {
                new GradientStop{Color="#FFEFF5FB".GetXamlConvertedValue<Color>(),Offset=0.0},
                new GradientStop{Color="#FFE1ECFA".GetXamlConvertedValue<Color>(),Offset=1.0}});
                brush.StartPoint = new Point(0.5, 0.0280268);
                brush.EndPoint = new Point(0.5, 0.951414);

                return brush;
            }
        }

        public Brush HeaderForegroundBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Built with the same stops and points as HeaderBackgroundBrush but from its own
                // literals, so editing one gradient leaves the other unchanged.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection {
                new GradientStop{Color="#FFEFF5FB".GetXamlConvertedValue<Color>(),Offset=0.0},
                new GradientStop{Color="#FFE1ECFA".GetXamlConvertedValue<Color>(),Offset=1.0}});
                brush.StartPoint = new Point(0.5, 0.0280268);
                brush.EndPoint = new Point(0.5, 0.951414);

                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Four stops from top (0.5, 0) to bottom (0.5, 1); colours between stops are
                // interpolated, for example at y 0.57 the colour is about halfway between the
                // stops at 0.375 and 0.764.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection {
                new GradientStop{Color="#FFE4F1FC".GetXamlConvertedValue<Color>(),Offset=0.0},
                new GradientStop{Color="#FFCCDFF3".GetXamlConvertedValue<Color>(),Offset=0.375},
                new GradientStop{Color="#FFDBE9F6".GetXamlConvertedValue<Color>(),Offset=0.764},
                new GradientStop{Color="#FFF5FDFF".GetXamlConvertedValue<Color>(),Offset=1.0},
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Chain HeaderHoverForegroundBrush to HeaderForegroundBrush to InBuiltBlackBrush,
                // so hovering a header leaves its text colour unchanged.
                return HeaderForegroundBrush;
            }
        }

        public Brush SortWidgetBrush
        {
            get
            {
                // The same colour string appears in the header border pens, header options border,
                // column options button, row header text and grid border, each written out
                // separately; recolouring that family means editing every literal.
                return new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>());
            }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        public double CurrentCellBorderWidth
        {
            // Pen width for the current-cell outline drawn with CurrentCellBorderBrush, in
            // device-independent units where 1 equals 1/96 inch.
            get { return 0.2; }
        }

        public GridFontInfo ValueFont
        {
            get
            {
                // A new GridFontInfo on each read; SummaryRowFont returns this property, so
                // summary rows always match value text at size 12.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 12.0,

                };
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                return new SolidColorBrush("#7FA7CDF0".GetXamlConvertedValue<Color>());
            }
        }

        public Brush HighlightSelectionBackground
        {
            get
            {
                return new SolidColorBrush("#A7CDF0".GetXamlConvertedValue<Color>());
            }
        }

        public Brush HighlightSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Here GetXamlConvertedValue is asked for a Brush directly instead of a Color
                // wrapped in a new SolidColorBrush; whether the result is a new object on each
                // read depends on that helper, not on this class.
                return "#FFCFDDEE".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return "#FF1E395B".GetXamlConvertedValue<Brush>();
            }

        }

        public GridFontInfo HeaderFont
        {
            get
            {
                // GroupHeaderFont returns this property, so group headers and column headers share
                // size 14 and any change here applies to both.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 14
                };
            }
        }

        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Value cells get hairline pens: 0.1 on the left, top and bottom and 0.2 on the
                // right, all from the same colour string.
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush("#FF8DAED9".GetXamlConvertedValue<Color>()), 0.1),
                    Top = new Pen(new SolidColorBrush("#FF8DAED9".GetXamlConvertedValue<Color>()), 0.1),
                    Bottom = new Pen(new SolidColorBrush("#FF8DAED9".GetXamlConvertedValue<Color>()), 0.1),
                    Right = new Pen(new SolidColorBrush("#FF8DAED9".GetXamlConvertedValue<Color>()), 0.2)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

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
                // Unlike the header borders, group cells set all four sides, each with a 1-unit
                // pen.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                    Bottom = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                    Right = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                    Left = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                };
            }
        }

        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // The Thickness arguments are left, top, right, bottom, so the margins are 1 on
                // the left and top and 2 on the right and bottom.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        public Brush ValueBackgroundBrush
        {
            get
            {
                // Brushes.White is a shared, frozen WPF brush: the same instance returns on every
                // read and cannot be modified, so a caller that needs to change it must clone it
                // first.
                return Brushes.White;
            }
        }

        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left and Right are set to 4; Top and Bottom keep CellMarginsInfo's
                // defaults. ValueTextMargins below sets Left alone.
                return new CellMarginsInfo
                {
                    Left = 4,
                    Right = 4
                };
            }
        }

        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new CellMarginsInfo
                {
                    Left = 4
                };
            }
        }



        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush("#FFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                // Six stops over an axis from y -0.051 to y 1.005; because the start and end
                // points lie just outside the area, the exact first and last stop colours fall
                // slightly off-area and the visible edges show colours already a little blended.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection {                        
                        new GradientStop{ Color = "#FFF5F9FF".GetXamlConvertedValue<Color>(), Offset  =0.0},
                        new GradientStop{ Color = "#FFD7E3F3".GetXamlConvertedValue<Color>(), Offset  = 0.357143},
                        new GradientStop{ Color = "#FFCAD8EA".GetXamlConvertedValue<Color>(), Offset = 0.510964},
                        new GradientStop{ Color = "#FFBDCDE0".GetXamlConvertedValue<Color>(),Offset  =  0.641014},
                        new GradientStop{ Color = "#FFB8C8DB".GetXamlConvertedValue<Color>(),Offset  = 0.804396},
                        new GradientStop{ Color = "#FFB3C4D8".GetXamlConvertedValue<Color>(),Offset  = 1.0}
                });
                brush.StartPoint=new Point(0.5, -0.0511562);
                brush.EndPoint = new Point(0.5, 1.00518);
                return brush;
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
                // Returns the brush straight from the converter, as GroupAreaForegroundBrush does,
                // while SummaryRowForeground below builds its brush from a Color instead.
                return "#1E395B".GetXamlConvertedValue<Brush>();
            }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 13
                };
            }
        }

        public Brush SummaryRowForeground
        {
            get
            {
                return new SolidColorBrush("#FF1E395B".GetXamlConvertedValue<Color>());
            }
        }

        public GridFontInfo SummaryRowFont
        {
            get
            {
                return ValueFont;
            }
        }


        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Selected row headers use HeaderBackgroundBrush, the same gradient
                // RowHeaderBackground returns, so selection does not change the row header fill.
                return this.HeaderBackgroundBrush;
            }
        }

        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Both stops use the same colour string, so the fill is uniform whatever the start
                // and end points are, even though the property returns a LinearGradientBrush.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection {
                new GradientStop{ Color = "#FF595959".GetXamlConvertedValue<Color>() , Offset  =0.0},
                new GradientStop{ Color = "#FF595959".GetXamlConvertedValue<Color>() , Offset  =1.0},
                });


                // 2.58505E-05 is scientific notation for about 0.0000259, effectively the top edge
                // of the area.
                brush.StartPoint = new Point(0.570556, 2.58505E-05);
                brush.EndPoint = new Point(0.570556, 0.99999);

                return brush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush("#FFFFFFFF".GetXamlConvertedValue<Color>());
            }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush("#FF262626".GetXamlConvertedValue<Color>());
            }
        }

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Uses the two HeaderBackgroundBrush colours with their stop order reversed, so
                // this popup blends in the opposite direction from top to bottom.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection { 
                new GradientStop{ Color="#FFE1ECFA".GetXamlConvertedValue<Color>(),Offset=0.0},
                new GradientStop{ Color="#FFEFF5FB".GetXamlConvertedValue<Color>(),Offset=1.0},
                
                });

                brush.StartPoint = new Point(0.5, 0.016);
                brush.EndPoint = new Point(0.5,0.999);

                return brush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>());
            }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }


        public Brush FilterButtonInnerBrush
        {
            get
            {
                // DragDropIndicatorBrush returns this property, so the drag-and-drop indicator
                // follows any change to this colour string.
                return "#849DBD".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return "#000000".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return "#000000".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return "#F4FCFF".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return "#000000".GetXamlConvertedValue<Brush>();
            }
        }

        public Brush FilterButtonAppliedBrush
        {
            get
            {
                // Another shared, frozen static brush like ValueBackgroundBrush; the same instance
                // comes back on every read.
                return Brushes.WhiteSmoke;
            }
        }

        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // The top-left corner cell draws only its top and left edges; the next three
                // properties each set a single side: top, left and right respectively.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1),
                    Left = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }

        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }

        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush("#FF849DBD".GetXamlConvertedValue<Color>()), 1)
                };
            }
        }


        public Brush DragDropIndicatorBrush
        {
            // Forwards to FilterButtonInnerBrush, so the indicator's inner colour and the filter
            // button's inner colour always match.
            get { return FilterButtonInnerBrush; }
        }

        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }

        public Brush HoveringRecordCellBackground
        {
            // Colors.Chocolate and Colors.Yellow are named WPF colours; each read still wraps them
            // in a new SolidColorBrush.
            get { return new SolidColorBrush(Colors.Chocolate); }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(Colors.Yellow); }
        }

        public Brush GroupCaptionSelectionBackground
        {
            get { return new SolidColorBrush("#FFA7CDF0".GetXamlConvertedValue<Color>()); }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush("#FF1E395B".GetXamlConvertedValue<Color>()); }
        }

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // Seven stops packed near the ends: offsets 0.014 to 0.047 form a thin band at the
                // top and 0.948 to 0.981 one at the bottom, with one long blend from 0.047 to
                // 0.948 filling most of the cell; before 0.014 and after 0.981 the end colours are
                // padded.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection {                        
                        new GradientStop { Color ="#FF758EAB".GetXamlConvertedValue<Color>(), Offset  =0.014},
                        new GradientStop{ Color = "#FF8AA3C2".GetXamlConvertedValue<Color>(), Offset  =0.019},
                        new GradientStop{ Color = "#FF8AA3C2".GetXamlConvertedValue<Color>(), Offset  =0.042},
                        new GradientStop{ Color = "#FF95AECD".GetXamlConvertedValue<Color>(), Offset  =0.047},
                        new GradientStop{ Color = "#FF9FB7D6".GetXamlConvertedValue<Color>(), Offset  =0.948},
                        new GradientStop{ Color = "#FF96AECD".GetXamlConvertedValue<Color>(), Offset  =0.977},
                        new GradientStop{ Color = "#FF87A0BC".GetXamlConvertedValue<Color>(), Offset  =0.981}
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint=new Point(0.5, 1);
                return brush;


            }
        }

        public Brush CurrentCellSelectionForeground
        {
            // White text over the selected current cell, taken from the frozen shared
            // Brushes.White instance.
            get { return Brushes.White; }
        }


        public Brush GridBorderBrush
        {
            get
            {
                // The outer grid border brush comes straight from the string converter;
                // GridBorderThickness below gives it a uniform 1-unit width on every side.
                return "#FF849DBD".GetXamlConvertedValue<Brush>();
            }
        }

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
