/*
 * Supplies the grid with a fixed palette of brushes, gradients, fonts, border pens, margins and
 * thicknesses for headers, value cells, group captions, summary rows, popups, filter and
 * plus/minus buttons and drag-drop cues. Every value is a get-only property with no input, so the
 * grid can read them in any order and as often as it likes. Only the two row backgrounds are
 * cached. Most other getters either build a fresh brush, pen or font object on each call or return
 * a shared predefined WPF brush. Many properties just forward to another one, so editing a base
 * value such as HeaderForegroundBrush or ValueForegroundBrush changes every property that forwards
 * to it.
 */
namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Defines a default visual style to render 
    /// a grid for data representation that meets the UI
    /// behavior and rendering requirements 
    /// </summary>
    public class GridDataLegacyBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
		#region IGridDataVisualStyle Implementation

        // Row rendering
        public System.Windows.Media.Brush RowBackground
        {
            // Creates the row brush on the first read and returns that same instance on every
            // later read, unlike most getters here, which allocate on each call. The cached
            // SolidColorBrush is not frozen, so code that mutates the returned object changes it
            // for every later reader, including AlternateRowBackground.
            get
            {
                if (this.rowBackground == null)
                {
                    this.rowBackground
                        = new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFFFFF"));
                }

                return this.rowBackground;
            }
        }
        /// <summary>
        /// Backing cache for RowBackground. It is null until the first read and is never reset
        /// afterwards.
        /// </summary>
        private System.Windows.Media.Brush rowBackground;

        public System.Windows.Media.Brush AlternateRowBackground
        {
            // Caches a reference to the RowBackground instance rather than a new brush.
            // Alternating rows therefore paint exactly like normal rows, and both properties hand
            // out one shared object. Giving alternate rows their own colour means assigning a
            // distinct brush here instead of copying RowBackground.
            get
            {
                if (this.alternateRowBackground == null)
                {
                    this.alternateRowBackground = this.RowBackground;
                }

                return this.alternateRowBackground;
            }
        }
        /// <summary>
        /// Cache for AlternateRowBackground. After the first read it holds the same object as
        /// rowBackground.
        /// </summary>
        private System.Windows.Media.Brush alternateRowBackground;

        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                // Brushes.BlanchedAlmond is a predefined, frozen, shared brush, so returning it
                // repeatedly allocates nothing and callers cannot modify it.
                return System.Windows.Media.Brushes.BlanchedAlmond;
            }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.Green;
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                // This returns the shared frozen Brushes.Yellow.
                // HoveringGroupCaptionCellBackground instead builds a new SolidColorBrush from
                // Colors.Yellow on each read, so the two never share an object.
                return System.Windows.Media.Brushes.Yellow;
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.Brown;
            }
        }

        public System.Windows.Media.Brush HeaderInnerBorder
        {
            get
            {
                // A new SolidColorBrush is built on every read, so two reads never return the same
                // object. Compare such brushes by colour, not by reference.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#7380A3"));
            }
        }

        public System.Windows.Thickness HeaderInnerBorderThickness
        {
            get
            {
                // The single-argument constructor applies 0.5 to the left, top, right and bottom
                // sides alike.
                return new System.Windows.Thickness(0.5);
            }
        }

        public System.Windows.Media.Brush HeaderBackgroundBrush
        {
            get 
            {
                // Builds a fresh vertical gradient on every read. StartPoint and EndPoint share x
                // = 0.5 and differ only in y. With the default relative mapping the points are
                // fractions of the painted area, so the first colour starts about 6% down (0.0597)
                // and the second is reached about 91% down (0.9116). The default pad spread fills
                // the bands above and below with the end colours.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF395286"),0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF111E4D"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.0597032);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 0.911615);
                 return colorGradient;
            }
        }

        public System.Windows.Media.Brush HeaderForegroundBrush
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }

        public System.Windows.Media.Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Uses the same stops and points as HeaderBackgroundBrush but is written out
                // separately. The popup and the header stay identical only as long as both bodies
                // are edited together.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF395286"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF111E4D"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.0597032);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 0.911615);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush FilterPopupForegroundBrush
        {
            get
            {
                // Popup text uses the same shared white as the header text. It returns it directly
                // rather than forwarding to HeaderForegroundBrush, so it would not follow a change
                // made there.
                return System.Windows.Media.Brushes.White;
            }
        }

        public System.Windows.Media.Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Has the same shape as the header gradient but its own pair of colours. The
                // points are nudged to x = 0.499998, a hair left of centre; because x is equal at
                // both ends, the gradient still runs straight down.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF4877B3"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF173D8C"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.499998, 0.0596964);
                colorGradient.EndPoint = new System.Windows.Point(0.499998, 0.911608);
                return colorGradient;               
            }
        }

        public System.Windows.Media.Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Forwards instead of defining its own colour, so header text keeps the same
                // colour while hovering.
                return this.HeaderForegroundBrush;
            }
        }

        // Sort Widget info
        public System.Windows.Media.Brush SortWidgetBrush
        {
            get
            {
                // Allocated anew on each read, like most solid brushes in this style.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF6593CF"));
            }
        }

        // Font Info - Values
        public GridControl.GridFontInfo ValueFont
        {
            get
            {
                // Returns a new GridFontInfo on each read, so a caller that edits the returned
                // object changes only that object. SummaryCaptionFont and SummaryRowFont forward
                // here, so size 12 applies to value cells and both summary areas.
                return new GridControl.GridFontInfo { FontFamily = new System.Windows.Media.FontFamily("Segoe UI"), FontSize = 12, FontStyle = System.Windows.FontStyles.Normal, FontWeight = System.Windows.FontWeights.Normal };
            }
        }
        public System.Windows.Media.Brush InBuiltBlackBrush
        {
            get
            {
                // Base brush for ValueForegroundBrush and HighlightSelectionForeground, and
                // through ValueForegroundBrush for the summary and hovering-record foregrounds.
                // Each read yields a new SolidColorBrush rather than the shared Brushes.Black.
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }

        public System.Windows.Media.Brush HighlightBrush
        {
            get
            {
                // Three-stop vertical gradient with a middle stop at 0.549451. The leading byte of
                // each hex value is 78, below FF, so every stop is partly transparent and whatever
                // lies beneath shows through. The start y is slightly below zero (-0.00285), so
                // the first stop sits just above the top edge of the area.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#78DCEFFF"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#78FFFFFF"), 0.549451));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#78E0F1FF"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, -0.00285119);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 0.825156);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the hex text straight to a Brush rather than building a SolidColorBrush
                // from a Color as most getters here do. The result is whatever brush GridUtil
                // yields for that string.
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#7687A5");
            }
        }

        public System.Windows.Media.Brush GroupAreaForegroundBrush
        {
            get
            {
                // Uses the same shared white as the header text.
                return this.HeaderForegroundBrush;
            }
        }

        // Column Header
        public GridControl.CellBordersInfo HeaderCellBorders
        {
            get 
            {
                // A single pen of width 0.3 is assigned to All, so all four sides of a header cell
                // share it. GroupCellBorders forwards here, so group captions get the same
                // outline. The single-side borders further down reuse the same colour and width.
                return new GridControl.CellBordersInfo { All = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#000019")), 0.3) };
            }
        }

        public GridControl.GridFontInfo HeaderFont
        {
            get
            {
                // Unlike ValueFont, FontStyle is left unset here, so the header font keeps
                // whatever default GridFontInfo gives it. Header size is 14 against 12 for values,
                // and GroupHeaderFont forwards here.
                return new GridControl.GridFontInfo { FontFamily = new System.Windows.Media.FontFamily("Segoe UI"), FontSize = 14, FontWeight = System.Windows.FontWeights.Normal };
            }
        }

        // Value Cells
        public GridControl.CellBordersInfo ValueCellBorders
        {
            get 
            {
                return new GridControl.CellBordersInfo
                           {
                                Top = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#B3C3D6")), 0.15),
                                Bottom = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#B3C3D6")), 0.15),
                                Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#D0DBE5")), 0.3)
                           };
            }
        }

        public System.Windows.Media.Brush ValueForegroundBrush
        {
            get
            {
                // Forwarding keeps value text, summary text and hovering-record text on one base
                // colour.
                return this.InBuiltBlackBrush;
            }
        }

        // Group Header
        public GridControl.GridFontInfo GroupHeaderFont
        {
            get
            {
                // Group headers reuse the column-header font, including its size of 14.
                return this.HeaderFont;
            }
        }

        public GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                // Gets a new CellBordersInfo from HeaderCellBorders on each read, so group and
                // header borders look alike but are separate objects.
                return this.HeaderCellBorders;
            }
        }

        public GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get 
            {
                // Thickness arguments run left, top, right, bottom. This gives 1 on the left and
                // top and 2 on the right and bottom, an uneven inset.
                return new GridControl.CellMarginsInfo(new System.Windows.Thickness(1.0, 1.0, 2.0, 2.0));
            }
        }

        // Row Header - should not be confused with Column Header - in DataGrid it refers to Column header.
        public System.Windows.Media.Brush RowHeaderBackground
        {
            get
            {
                // The header gradient doubles as the row-header background. Because the source
                // builds a new brush per call, every read allocates a new gradient with its two
                // stops.
                return this.HeaderBackgroundBrush;
            }
        }

        public System.Windows.Media.Brush ValueBackgroundBrush
        {
            get
            {
                // This is the shared frozen Brushes.White, whereas RowBackground is a cached
                // SolidColorBrush, so the two never share an object even when they look alike.
                return System.Windows.Media.Brushes.White;
            }
        }

        public GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only the left margin is set, to 12, three times the 4 used for value text. The
                // other sides keep whatever CellMarginsInfo gives them by default.
                return new GridControl.CellMarginsInfo { Left = 12 };
            }
        }

        public GridControl.CellMarginsInfo ValueTextMargins
        {
            get
            {
                // Left inset of 4 for value text; compare HeaderTextMargins.
                return new GridControl.CellMarginsInfo { Left = 4 };
            }
        }

        // Summary Row
        public System.Windows.Media.Brush SummaryCaptionBackground
        {
            get
            {
                // Uses the same hex colour as the right pen in ValueCellBorders, and the same
                // components as ColumnOptionsPopupForeground (208, 219, 229 are D0, DB, E5). Each
                // is built independently, so changing one leaves the others alone.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#D0DBE5"));
            }
        }

        public System.Windows.Media.Brush SummaryRowBackground
        {
            get
            {
                // Builds a new brush per read for the summary row body, separate from the caption
                // background.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FAAF40"));
            }
        }

        public System.Windows.Media.Brush SummaryCaptionForeground
        {
            get
            {
                // The summary caption and summary row both take their text colour and font from
                // the value-cell settings, so the summary area tracks any change to those.
                return this.ValueForegroundBrush;
            }
        }

        public GridControl.GridFontInfo SummaryCaptionFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        public System.Windows.Media.Brush SummaryRowForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        public GridControl.GridFontInfo SummaryRowFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        public System.Windows.Media.Brush RowHeaderSelectionBackground
        {
            get
            {
                // Uses the same RGB digits as the header border pens, written with an explicit
                // opaque alpha prefix.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF000019"));
            }
        }

        public System.Windows.Media.Brush RowHeaderForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF6F7DA4"));
            }
        }

        public System.Windows.Media.Brush CurrentCellBorderBrush
        {
            get
            {
                // Paired with CurrentCellBorderWidth, which fixes this line at 0.2.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#69A2E8"));
            }
        }

        public double CurrentCellBorderWidth
        {
            // A plain constant, given in the same units as the pen widths used for the cell
            // borders.
            get { return 0.2; }
        }

        public System.Windows.Media.Brush HighlightSelectionBackground
        {
            get
            {
                // Returns a new opaque brush per read. Its foreground partner forwards to the
                // black base brush.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#F3F6F9"));
            }
        }

        public System.Windows.Media.Brush HighlightSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        // Column Options
        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get
            {
                // Two-stop vertical gradient spanning nearly the full height, from y = 0.016 to
                // 0.999. Its stop strings are close to, but not the same as, the header
                // gradient's, so the popup resembles the header without sharing code.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF385186"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF101E4C"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.016);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 0.999);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush ColumnOptionsPopupForeground
        {
            get
            {
                // Built from ARGB components with alpha 255, so the text is fully opaque.
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 208, 219, 229));
            }
        }
        
        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get
            {
                // ColumnOptionsCloseButtonBrush uses identical components but its own allocation,
                // so the two can be recoloured separately.
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 102, 146, 201));
            }
        }

        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 102, 146, 201));
            }
        }
        // Filter
        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get
            {
                // DragDropIndicatorBrush also returns this, so the drag-drop indicator changes
                // whenever this colour does.
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#C2CFDE");
            }
        }

        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get
            {
                // FilterButtonOuterBrush, FilterButtonHoverOuterBrush and
                // ColumnOptionsButtonBorderBrush all convert the same string, matching the colour
                // of the header border pens. Hover therefore changes only the inner brush.
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#000019");
            }
        }
        
        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#000019");
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#6F7DA4");
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<System.Windows.Media.Brush>("#000019");
            }
        }

        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }
      
        // Plus/Minus Buttons (used in Group-By UI)
        public System.Windows.Media.Brush PlusMinusButtonBackground
        {
            get
            {
                // The x of 0.570556 is off centre but equal at both ends, so the gradient still
                // runs straight down. The start y of 2.58505E-05 is effectively the top edge, and
                // the end y of 0.99999 effectively the bottom.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFB3C3D6"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF6A7D99"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.570556, 2.58505E-05);
                colorGradient.EndPoint = new System.Windows.Point(0.570556, 0.99999);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFFFFF"));
            }
        }

        public System.Windows.Media.Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // A transparent brush keeps the border slot filled with a non-null value while
                // drawing nothing visible.
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            }
        }


        public System.Windows.Media.Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // Four stops, where 0.304 and 0.31 lie only 0.006 apart, so the colour changes
                // almost abruptly about a third of the way down. The first stop sits at 0.012
                // rather than 0, so the first colour also fills the sliver before it. The gradient
                // line runs from y = 0.101 to 1.0 of the area.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFD4A1"), 0.012));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFBA6B"), 0.304));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFEAE42"), 0.31));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFBA6B"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFD4A1"), 0));
                // 0.99599999999999998 and 0.996 give the same double, so the last stop sits just
                // short of the end of the gradient line.
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFA48D62"), 0.99599999999999998));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                // The expanded, hover and caption-selected states each build this foreground from
                // identical text, along with identical border gradients. Keeping the states alike
                // after a change needs matching edits in all three.
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF3F576F"));
            }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonBackground
        {
            get
            {
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                // Same layout as the expanded gradient, with its own colours. Offsets 0.499 and
                // 0.507 are 0.008 apart, giving a near-hard split at about the middle, and the
                // first stop at 0.022 pads the top sliver with the first colour.
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFFBDA"), 0.022));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFE8A8"), 0.499));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFD767"), 0.507));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFE59C"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Has identical stops and points to PlusMinusExpandedButtonBorderBrush, so the
                // border does not change on hover.
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFD4A1"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFA48D62"), 0.99599999999999998));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF3F576F"));
            }
        }


        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                // Duplicates PlusMinusExpandedButtonBackground stop for stop, so a selected
                // caption button looks the same as an expanded one.
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFD4A1"), 0.012));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFBA6B"), 0.304));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFEAE42"), 0.31));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFBA6B"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFFFD4A1"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFA48D62"), 0.99599999999999998));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF3F576F"));
            }
        }

        public System.Windows.Media.Brush HeaderOptionsHoverBackground
        {
            get 
            {
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                // Two-stop vertical gradient over y 0.101 to 1.0, so padding fills the top tenth
                // of the area with the first colour.
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF6FBFE"), 0));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFC3D8FE"), 1));
                colorGradient.GradientStops = gradientStopCollection;
                colorGradient.StartPoint = new System.Windows.Point(0.5, 0.101);
                colorGradient.EndPoint = new System.Windows.Point(0.5, 1.0);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush HeaderOptionsCheckedBackground
        {
            get 
            {
                System.Windows.Media.LinearGradientBrush colorGradient = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection gradientStopCollection = new System.Windows.Media.GradientStopCollection();
                // The first stop added has offset 0.996 and the second offset 0, so the colour at
                // the start of the line is the second one added. Gradient stops are placed by
                // offset, not by their order in the collection.
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFF7FBFD"), 0.996));
                gradientStopCollection.Add(new System.Windows.Media.GradientStop(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FFC3D8FD"), 0));
                colorGradient.GradientStops = gradientStopCollection;
                // The line runs from y 0.155 to 1.328, a length of 1.173. The bottom edge at 1.0
                // is reached at (1.0 - 0.155) / 1.173, about 72% along, so the last 28% of the
                // gradient falls outside the painted area.
                colorGradient.StartPoint = new System.Windows.Point(0.823, 0.155);
                colorGradient.EndPoint = new System.Windows.Point(0.823, 1.328);
                return colorGradient;
            }
        }

        public System.Windows.Media.Brush HeaderOptionsBorderBrush
        {
            get 
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#FF6C98D1"));
            }
        }

        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Sets only Top and Left pens, using the header cell pen colour and the 0.3 width.
                return new GridControl.CellBordersInfo { Top = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#000019")), 0.3),                    
                                                         Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#000019")), 0.3) 
                                                       };
            }
        }

        public GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // This and the next two borders each set exactly one side (Top here, then Left,
                // then Right) with the header pen colour and a 0.3 width. The remaining sides are
                // left unassigned.
                return new GridControl.CellBordersInfo
                {
                    Top = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#000019")), 0.3)
                };
            }
        }

        public GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo
                {
                    Left = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#000019")), 0.3)
                };
            }
        }

        public GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo
                {
                    Right = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<System.Windows.Media.Color>("#000019")), 0.3)
                };
            }
        }


        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            get
            {
                // Forwards to FilterButtonInnerBrush, which converts its string anew on each call.
                return this.FilterButtonInnerBrush;
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get
            {
                // Returns the shared frozen gray, unlike the inner brush, which is converted on
                // every read.
                return System.Windows.Media.Brushes.Gray;
            }
        }

        public System.Windows.Media.Brush HoveringRecordCellBackground
        {
            get
            {
                // Builds a new brush from Colors.Chocolate on each read. The matching text colour
                // comes from ValueForegroundBrush.
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Chocolate);
            }
        }

        public System.Windows.Media.Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Yellow);
            }
        }

        public System.Windows.Media.Brush HoveringRecordCellForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        public System.Windows.Media.Brush GridBorderBrush
        {
            // Taken from SystemColors, so the outer frame follows the system colour scheme instead
            // of a fixed hex value like the rest of this style.
            get { return System.Windows.SystemColors.WindowFrameBrush; }
        }

        public System.Windows.Thickness GridBorderThickness
        {
            get 
            {
                // Uniform border of 1 unit on all four sides.
                return new System.Windows.Thickness(1);
            }
        }

		#endregion //IGridDataVisualStyle Implementation
    }
}
