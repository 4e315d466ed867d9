using System.Windows;
using System.Windows.Media;
using GridControl = LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Represents an Office 14 visual style for the Silver theme.
    /// </summary>
    public class GridDataLegacyOffice14SilverVisualStyle :
        IGridDataVisualStyle,
        IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Only the row background is cached. Every other getter builds a new brush, pen set or
        /// font info on each read, so a caller can change what it gets back without affecting later
        /// reads.
        /// </summary>
        private Brush rowBackground;
        /// <summary>
        /// Stays null until AlternateRowBackground is first read. After that it holds the very same
        /// instance as rowBackground.
        /// </summary>
        private Brush alternaterowBackground;

        /// <summary>
        /// Gets the Row Header Background Brush
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                // Row headers use the header gradient. Because HeaderBackgroundBrush builds its
                // gradient on each call, each read gets a separate LinearGradientBrush.
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the cell foreground of Hovering Record.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                // Hovered cell text follows ValueForegroundBrush, so changing the value text
                // colour also changes hovered rows.
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the inbuilt black brush.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                // This is a new brush on every read rather than the shared Brushes.Black, so
                // callers can modify it. The header, filter popup, current cell border, value,
                // highlight selection and column options foregrounds all route through this
                // property.
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button background.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            // The expanded button uses one colour for both background and foreground. The hover
            // pair and the caption-selected pair below are also identical within themselves, and
            // the caption-selected set matches this expanded set exactly.
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        /// <summary>
        /// Gets the plus minus expanded button border brush.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525")); }
        }

        /// <summary>
        /// Gets the plus minus expanded button foreground.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        /// <summary>
        /// Get the plus minus hover button background
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A")); }
        }

        /// <summary>
        /// Gets the plus minus hover button border brush
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FFFF861A")); }
        }

        /// <summary>
        /// Gets the plus minus hover button foreground.
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FFFFB11A")); }
        }

        /// <summary>
        /// Gets the plus minus caption selected button background
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        /// <summary>
        /// Gets the plus minus caption selected button border brush
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FF252525")); }
        }

        /// <summary>
        /// Gets the plus minus caption selected button foreground.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FF595959")); }
        }

        /// <summary>
        /// Gets the Header options hover background.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // The first stop sits at 0.002 and the gradient starts at y 0.101. Under the
                // default Pad spread, roughly the top tenth is therefore flat in the first colour.
                // For example, on a 20-unit-high area, about the top 2 units are flat.
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 0.002) ,
                                new GradientStop ( GridUtil.GetXamlConvertedValue<Color>("#FFE1EBF9"), 1)}) ;
                newBrush.StartPoint= new Point(0.5,0.101);
                newBrush.EndPoint = new Point(0.5,1);
                return newBrush;
            }
        }

        /// <summary>
        /// Gets the Header options checked background
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE1EAF8"), 0),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFEEF1F5"), 1)}) ;
                // The start x of 0.814 and end x of 0.794 differ slightly, so the gradient axis
                // leans a little off vertical.
                newBrush.StartPoint= new Point(0.814,0.101);
                newBrush.EndPoint = new Point(0.794,0.813);
                return newBrush;
            }
        }

        /// <summary>
        /// Gets the Header options border brush.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush( GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")); }
        }

        /// <summary>
        /// Gets the Row Background
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                // The brush is created on the first read and reused afterwards. Every caller gets
                // the same instance, so a change made through any caller shows wherever
                // RowBackground or AlternateRowBackground is used.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }

                return rowBackground;
            }
        }

        /// <summary>
        /// Gets the Alternate Row Background
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternaterowBackground == null)
                {
                    // Alternate rows reuse the RowBackground instance, so they paint the same
                    // white as regular rows. Giving them a distinct colour needs a separate brush
                    // here, because modifying the shared one would also recolour the regular rows.
                    alternaterowBackground = RowBackground;
                }

                return alternaterowBackground;
            }
        }

        /// <summary>
        /// Gets the Header Inner Border
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6")); }
        }

        /// <summary>
        /// Gets the header cell borders
        /// </summary>
        public GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                // Header cells get Top, Bottom and Right pens but no Left pen.
                // FirstHeaderColumnBorder and TopLeftCellHeaderCellBorder each define a Left pen
                // of the same grey.
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0)
                };
            }
        }

        /// <summary>
        /// Gets the Header Inner Border Thickness
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            // This is a uniform thickness of 1 on all four sides.
            get { return new Thickness(1); }
        }

        /// <summary>
        /// Gets the Header Background Brush
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // The stops are four near-identical light greys. Start y 0.028 and end y 0.951
                // leave about 3% at the top and 5% at the bottom flat in the end colours.
                // FilterPopupBackgroundBrush repeats these values but builds its own brush, so
                // editing one here does not change the filter popup.
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.0),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF1F4F7"), 0.446732),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF0F3F6"), 0.765472),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 1)}) ;
                newBrush.StartPoint= new Point(0.5,0.0280268);
                newBrush.EndPoint = new Point(0.5,0.951414);
                return newBrush;
            }
        }

        /// <summary>
        /// Gets the Header Foreground Brush
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }


        /// <summary>
        /// FilterPopupBackgroundBrush
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.0),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF1F4F7"), 0.446732),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF0F3F6"), 0.765472),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 1)}) ;
                newBrush.StartPoint= new Point(0.5,0.0280268);
                newBrush.EndPoint = new Point(0.5,0.951414);
                return newBrush;
            }
        }

        /// <summary>
        /// FilterPopupForegroundBrush
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the Header Hover Background Brush
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The stops run only from 0.043 to 0.870. As a result, the top 4.3% and the bottom
                // 13% (1 − 0.870) are flat in the outer colours.
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF1F4F8"), 0.043),
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE7EBEF"), 0.435),
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF3F4F6"), 0.870)}) ;
                newBrush.StartPoint= new Point(0.5, 0.0);
                newBrush.EndPoint = new Point(0.5 ,1.0);
                return newBrush;
            }
        }

        /// <summary>
        /// Gets the Header Hover Foreground Brush
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                // Header hover text follows HeaderForegroundBrush, which in turn is
                // InBuiltBlackBrush.
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the Sort Widget Brush
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5"));
            }
        }

        /// <summary>
        /// Gets the Current Cell Border Brush
        /// </summary>
        public Brush CurrentCellBorderBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the Current Cell Border Width
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                // The width is 0.2 device-independent units, which is one fifth of 1/96 inch and
                // so less than one device pixel at 96 dpi.
                return 0.2;
            }
        }

        /// <summary>
        /// Gets the Value Font
        /// </summary>
        public GridControl.GridFontInfo ValueFont
        {
            get
            {
                // Font info is created fresh on each read. SummaryRowFont returns this same
                // definition, so a size change here also resizes summary rows.
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new FontFamily("Calibri"),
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
        /// Gets the highlight brush
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                // The leading 7F is the alpha byte: 127 of 255, about 50% opacity, so content
                // underneath stays visible. HighlightSelectionBackground and
                // GroupCaptionSelectionBackground use the same RGB.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7FA7CDF0"));
            }
        }

        /// <summary>
        /// Gets the highlight selection background.
        /// </summary>
        public Brush HighlightSelectionBackground
        {
            get
            {
                // This is the same RGB as HighlightBrush, but written without an alpha byte.
                return new SolidColorBrush(
                    GridUtil.GetXamlConvertedValue<Color>("#A7CDF0"));
            }
        }

        /// <summary>
        /// Gets the highlight selection foreground.
        /// </summary>
        public Brush HighlightSelectionForeground
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the group area background brush.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFE9EDF1"); }
        }

        /// <summary>
        /// Gets the group area foreground brush.
        /// </summary>
        public Brush GroupAreaForegroundBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#000000"); }
        }

        /// <summary>
        /// Gets the Header Font
        /// </summary>
        public GridControl.GridFontInfo HeaderFont
        {
            get
            {
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 14,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Gets the Value Cell Borders
        /// </summary>
        public GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB5B9BE")), 0.1),
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB5B9BE")), 0.1),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB5B9BE")), 0.1),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB5B9BE")), 0.2)
                };
            }
        }

        /// <summary>
        /// Gets the Value Foreground Brush
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the Group Header Font
        /// </summary>
        public GridControl.GridFontInfo GroupHeaderFont
        {
            get
            {
                // Group headers share HeaderFont at size 14, which is larger than value text (12)
                // and summary captions (13).
                return HeaderFont;
            }
        }

        /// <summary>
        /// Gets the Group Cell Borders
        /// </summary>
        public GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                };
            }
        }

        /// <summary>
        /// Gets the Group Cell Border Margins
        /// </summary>
        public GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            // Thickness arguments run left, top, right, bottom, giving 1 on the left and top and 2
            // on the right and bottom.
            get { return new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
        }

        /// <summary>
        /// Gets the Value Background Brush
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get
            {
                // Brushes.White is a shared, frozen brush, so attempting to modify it throws
                // InvalidOperationException. The same applies to Brushes.Gray and to the current
                // cell selection foreground below.
                return Brushes.White;
            }
        }

        /// <summary>
        /// Gets the Header Text Margins
        /// </summary>
        public GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Header text gets 4 units on both sides. ValueTextMargins sets only a left margin
                // of 4.
                return new GridControl.CellMarginsInfo { Left = 4, Right = 4 };
            }
        }

        /// <summary>
        /// Gets the Value Text Margins
        /// </summary>
        public GridControl.CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new GridControl.CellMarginsInfo { Left = 4 };
            }
        }

        /// <summary>
        /// Gets the Summary Caption Background
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF"));
            }
        }

        /// <summary>
        /// Gets the Summary Row Background
        /// </summary>
        public Brush SummaryRowBackground
        {
            get
            {
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF7FAFC"), 0.0),
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFE6EAEE"), 0.245672),
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFD8DCE1"), 0.510964),
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFCACED3"), 0.741014),
                                 new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFB7BCC1"), 1)}) ;
                // The gradient axis extends slightly past both edges, from −0.051 to 1.005. The
                // stops at 0 and 1 therefore fall just outside the visible area. For example, on a
                // 20-unit row the axis runs from about −1.0 to 20.1.
                newBrush.StartPoint= new Point(0.5,-.0511562);
                newBrush.EndPoint = new Point(0.5,1.00518);
                return newBrush;
            }
        }

        /// <summary>
        /// Gets the Summary Caption Foreground Brush
        /// </summary>
        public Brush SummaryCaptionForeground
        {
            get
            {
                // The summary caption text uses the same RGB as GroupCaptionSelectionForeground.
                return GridUtil.GetXamlConvertedValue<Brush>("#1E395B");
            }
        }

        /// <summary>
        /// Gets the Summary Caption Font
        /// </summary>
        public GridControl.GridFontInfo SummaryCaptionFont
        {
            get
            {
                return new GridControl.GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 13,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Gets the Summary Row Foreground Brush
        /// </summary>
        public Brush SummaryRowForeground
        {
            get
            {
                // A fresh opaque black brush is built here, separate from InBuiltBlackBrush, so
                // changing the shared black foregrounds does not affect summary rows.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
            }
        }

        /// <summary>
        /// Gets the Summary Row Font
        /// </summary>
        public GridControl.GridFontInfo SummaryRowFont
        {
            get
            {
                // Summary rows share the value font, at size 12.
                return ValueFont;
            }
        }

        /// <summary>
        /// Gets the Row Header Selection Background Brush
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Selected row headers return the same gradient as unselected ones, so selection
                // leaves the row header looking unchanged.
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the Row Header Foreground Brush
        /// </summary>
        public Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5"));
            }
        }

        /// <summary>
        /// Gets the Plus Minus Button Background
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get {
                // Both stops carry the same colour, so this gradient renders as a flat fill. The
                // start and end points only matter once the two stop colours differ.
                LinearGradientBrush newBrush = new LinearGradientBrush(
                    new GradientStopCollection(
                        new GradientStop[] {
                            new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 0.0),
                            new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FF595959"), 1.0)
                            }) );
                newBrush.StartPoint = new Point(0.570556,2.58505e-05);
                newBrush.EndPoint   = new Point(0.570556,0.99999);
                return newBrush;
                }
        }

        /// <summary>
        /// Gets the Plus Minus Button Foreground
        /// </summary>
        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets the Plus Minus Button Border brush
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF262626")); }
        }

        /// <summary>
        /// Gets the column options popup background.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFF5F7F9"), 0.000),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFEFF2F6"), 1)}) ;
                newBrush.StartPoint= new Point(0.5,0.016);
                newBrush.EndPoint = new Point(0.5,0.999);
                return newBrush;
            }
        }

        /// <summary>
        /// Gets the column options popup foreground.
        /// </summary>
        public Brush ColumnOptionsPopupForeground
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Gets the column options button background.
        /// </summary>
        public Brush ColumnOptionsButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")); }
        }

        /// <summary>
        /// Gets the column options close button brush.
        /// </summary>
        public Brush ColumnOptionsCloseButtonBrush
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Gets the filter button inner brush color.
        /// </summary>
        public Brush FilterButtonInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#A5ACB5"); }
        }

        /// <summary>
        /// Gets the filter button outer brush color.
        /// </summary>
        public Brush FilterButtonOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#000000"); }
        }

        /// <summary>
        /// Gets the column options button border brush.
        /// </summary>
        public Brush ColumnOptionsButtonBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#000000"); }
        }

        /// <summary>
        /// Gets the filter button hover inner brush.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#F4FCFF"); }
        }

        /// <summary>
        /// Gets the filter button hover outer brush.
        /// </summary>
        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#000000"); }
        }

        /// <summary>
        /// Gets the filter applied brush.
        /// </summary>
        public Brush FilterButtonAppliedBrush
        {
            // This brush follows the Windows system colour scheme, unlike the fixed colours
            // elsewhere in this style, so it changes with the user's theme or high-contrast
            // setting.
            get { return SystemColors.ControlDarkBrush; }
        }

        /// <summary>
        /// Gets the Top Left Cell Header Border
        /// </summary>
        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // The top-left corner cell defines only Top and Left pens.
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0)
                };
            }
        }

        /// <summary>
        /// Gets the NestedHeaderCellBorder
        /// </summary>
        public GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                };
            }
        }

        /// <summary>
        /// Gets the FirstHeaderColumnBorder
        /// </summary>
        public GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                };
            }
        }

        /// <summary>
        /// Gets the LastHeaderColumnBorder
        /// </summary>
        public GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA5ACB5")), 1.0),
                };
            }
        }


        /// <summary>
        /// Gets the drag drop indicator brush color.
        /// </summary>
        public Brush DragDropIndicatorBrush
        {
            // Drag-drop indicators follow the filter button inner colour, so recolouring that
            // button also recolours the indicator.
            get { return FilterButtonInnerBrush; }
        }

        /// <summary>
        /// Gets the drag drop indicator outer brush color.
        /// </summary>
        public Brush DragDropIndicatorOuterBrush
        {
            get { return Brushes.Gray; }
        }
        /// <summary>
        /// Gets the hovering record cell background brush.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                return new SolidColorBrush(Colors.Chocolate);
            }
        }

        /// <summary>
        /// Gets the hover groupcaption cell background brush
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return new SolidColorBrush(Colors.Yellow);
            }
        }

        /// <summary>
        /// Gets the GroupCaption selection background brush
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA7CDF0"));
            }
        }

        /// <summary>
        /// Gets the GroupCaption selection foreground brush
        /// </summary>
        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B"));
            }
        }

        /// <summary>
        /// Gets the Current Cell Selection Background Brush
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get {
                // Below 0.020 the fill is flat in the first colour, and it changes sharply by
                // 0.025. It then ramps until 0.204, stays flat up to 0.975, and changes sharply
                // again by 0.980. This gives thin bands at the top and bottom edges. For example,
                // on a 25-unit cell each band is about 0.5 units tall.
                LinearGradientBrush newBrush = new LinearGradientBrush(new GradientStopCollection()
                             {
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFA6ACB4"), 0.020),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFB0B8C0"), 0.025),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFBCC3CB"), 0.204),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFBCC3CB"), 0.975),
                                new GradientStop( GridUtil.GetXamlConvertedValue<Color>("#FFB4BAC2"), 0.980)}) ;
                newBrush.StartPoint= new Point(0.5,0.0);
                newBrush.EndPoint = new Point(0.5,1.0);
                return newBrush;
            }

        }

        /// <summary>
        /// Gets the Current Cell Selection Foreground Brush
        /// </summary>
        public Brush CurrentCellSelectionForeground
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Gets the grid border brush.
        /// </summary>
        public Brush GridBorderBrush
        {
            // The grid border uses the same grey as the header, group, sort widget and row header
            // foreground colours. Its thickness is a uniform 1.
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFA5ACB5"); }
        }

        /// <summary>
        /// Gets the grid border thickness.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get { return new Thickness(1.0); }
        }
    }
}
