/*
 * Supplies the colors, gradients, fonts, border pens and margins that a grid reads through
 * IGridDataVisualStyle and IGridDataNestedVisualStyle, giving dark cells, orange-brown headers and
 * mostly white text. Every member is a read-only getter. Most getters build a new SolidColorBrush,
 * LinearGradientBrush, Pen or info object on each read, so callers get their own instance. The
 * exceptions are WPF's predefined Brushes, which are shared, and RowBackground, which is created
 * once and reused. Many members return others, such as HeaderBackgroundBrush,
 * ValueForegroundBrush, HeaderForegroundBrush and ValueFont, so editing one of those restyles
 * several parts of the grid at once.
 */
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The only state is the two lazily filled fields behind RowBackground and
    /// AlternateRowBackground. Everything else is computed per read, and colors are written as XAML
    /// hex strings and passed through GridUtil.GetXamlConvertedValue.
    /// </summary>
    public class GridDataLegacySunBlackVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region IVisualStyle Members
        /// <summary>
        /// Row headers take the column header gradient. Each read builds a new gradient because
        /// HeaderBackgroundBrush does.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Hovered record text keeps the ordinary white value foreground, so hovering changes only
        /// the background given by HoveringRecordCellBackground.
        /// </summary>
        public System.Windows.Media.Brush HoveringRecordCellForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Creates a new opaque black brush per read. By contrast, Brushes.Black, used by
        /// FilterPopupForegroundBrush, is one shared frozen instance that throws
        /// InvalidOperationException if a caller tries to modify it.
        /// </summary>
        public System.Windows.Media.Brush InBuiltBlackBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(Colors.Black);
            }
        }

        #region Plus Minus Button

        /// <summary>
        /// The expanded state, and further down the caption-selected state, use opaque white for
        /// background, border and glyph alike. In "#FFFFFFFF" the first FF is the alpha in XAML's
        /// #AARRGGBB form. Each read returns its own brush.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); 
            }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); 
            }
        }

        public System.Windows.Media.Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); 
            }
        }

        /// <summary>
        /// This is a vertical gradient in relative coordinates: StartPoint (0.5,0) is the top edge
        /// and EndPoint (0.5,1) is the bottom. #FF635552 fills the top 14% and blends into
        /// #FF49382D by the middle. The two stops at 0.5 then switch sharply to #FF3A2115 instead
        /// of blending, and from 0.986 down #FFAF4802 is solid.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusHoverButtonBackground
        {
            get
            {
                //#FF635552 0.14, #FF49382D 0.5, #FF3A2115 0.5,  #FFAF4802 0.986, #FFAF4802 1
                LinearGradientBrush hoverBg = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF635552"), 0.14),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49382D"), 0.5),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3A2115"), 0.5), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 0.986), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 1d),
                });

                hoverBg.StartPoint = new Point(0.5, 0d);
                hoverBg.EndPoint = new Point(0.5, 1d);

                return hoverBg;
            }
        }

        public System.Windows.Media.Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF24201F"));
            }
        }

        /// <summary>
        /// Builds the same stops and endpoints as PlusMinusHoverButtonBackground as a separate
        /// object. The two getters must be edited together for the hover glyph and hover background
        /// to stay alike.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusHoverButtonForeground
        {
            get
            {
                //#FF635552 0.14, #FF49382D 0.5, #FF3A2115 0.5,  #FFAF4802 0.986, #FFAF4802 1
                LinearGradientBrush hoverBg = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF635552"), 0.14),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49382D"), 0.5),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3A2115"), 0.5), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 0.986), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAF4802"), 1d),
                });
                
                hoverBg.StartPoint = new Point(0.5, 0d);
                hoverBg.EndPoint = new Point(0.5, 1d);

                return hoverBg;
                
            }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); 
            }
        }
        #endregion Plus Minus Button

        #region Header Options Button

        /// <summary>
        /// Four stops, two of them at offset 0.5, give a split button. #FF645753 at 3% blends to
        /// #FF49372C at the middle, steps sharply to #FF362117, then blends to #FFC0672A at the
        /// bottom edge.
        /// </summary>
        public System.Windows.Media.Brush HeaderOptionsHoverBackground
        {
            get
            {
                //#FFC0672A 1.0,  #FF49372C 0.5,  #FF645753 0.03, #FF362117 0.5
                LinearGradientBrush outerBack = new LinearGradientBrush(new GradientStopCollection()
                    {
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF645753"),0.03),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49372C"),0.5),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF362117"),0.5),
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0672A"),1d),
                    }
                    );

                outerBack.StartPoint = new Point(0.5, 0d);
                outerBack.EndPoint = new Point(0.5, 1d);

                return outerBack;
            }
        }

        /// <summary>
        /// Uses the same split-at-the-middle layout as the hover background, with darker colors.
        /// The last stop is at 0.999, so #FF4D2D17 is padded over the final thousandth of the
        /// height.
        /// </summary>
        public System.Windows.Media.Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush checkedBg = new LinearGradientBrush(new GradientStopCollection() {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF61544F"),0.014), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4A382D"),0.5), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF372217"), 0.5), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4D2D17"),0.999), 
                });

                checkedBg.StartPoint = new Point(0.5, 0d);
                checkedBg.EndPoint = new Point(0.5, 1d);

                return checkedBg;

            }
        }

        /// <summary>
        /// Has the same color as GridBorderBrush, but each property creates its own brush.
        /// </summary>
        public System.Windows.Media.Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")); 
            }
        }
        #endregion Header Options Button


        /// <summary>
        /// Gets value to RowBackground property.
        /// </summary>
        /// <returns>Return value to RowBackground property</returns>
        private System.Windows.Media.Brush rowBackground;
        /// <summary>
        /// Created on first read and then always returned as the same instance. A change a caller
        /// makes to it shows in every later read, including through AlternateRowBackground.
        /// </summary>
        public System.Windows.Media.Brush RowBackground
        {
            get
            {
                if (rowBackground == null)
                {
                    rowBackground = new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF575555")); 
                }
                return rowBackground;
            }
          
        }
        /// <summary>
        /// Gets value to AlternateRowBackground property.
        /// </summary>
        /// <returns>Return value to AlternateRowBackground property.</returns>
        private System.Windows.Media.Brush alternateRowBackground;
        /// <summary>
        /// Falls back to the row brush object itself, not a copy. After the first read both fields
        /// reference one SolidColorBrush, so alternate rows are painted exactly like ordinary rows.
        /// </summary>
        public System.Windows.Media.Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // Reading RowBackground here also fills rowBackground if it is still null, so
                    // it does not matter which of the two properties is read first.
                    alternateRowBackground = this.RowBackground;
                }
                return alternateRowBackground;
            }
           
        }

        /// <summary>
        /// The same #FFD99466 tone is used for every header, group and corner border pen below. It
        /// also reaches PlusMinusButtonBorderBrush through this property.
        /// </summary>
        public System.Windows.Media.Brush HeaderInnerBorder
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")); 
            }
        }

        /// <summary>
        /// 0.5 device-independent units on all four sides.
        /// </summary>
        public System.Windows.Thickness HeaderInnerBorderThickness
        {
            get
            {
                return new System.Windows.Thickness(0.5); 
            }
        }

        /// <summary>
        /// The gradient axis runs from y=-0.0430693 to y=0.928826 of the element's height, a span
        /// of 0.9718953. Offset 0.518 therefore lands at -0.0430693+0.518*0.9718953 ≈ 0.460, and
        /// 0.522 lands at ≈ 0.464. The header shows #FFC96928 above about 46% of its height, a
        /// near-hard step, then #FFBF4D00 below, padded past y≈0.929 to the bottom edge.
        /// </summary>
        public System.Windows.Media.Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush headBack = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0d),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0.518),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),0.522),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),1d)                 
                });

                headBack.StartPoint = new Point(0.5, -0.0430693d);
                headBack.EndPoint = new Point(0.5, 0.928826d);
                return headBack;
            }
        }



        /// <summary>
        /// A shared frozen white brush. HeaderHoverForegroundBrush, GroupAreaForegroundBrush and
        /// ColumnOptionsPopupForeground all return it through this property.
        /// </summary>
        public System.Windows.Media.Brush HeaderForegroundBrush
        {
            get
            {
                return Brushes.White;
            }
         
        }

       

        /// <summary>
        /// Same stops and endpoints as HeaderBackgroundBrush, but built separately. The filter
        /// popup does not follow edits made only to the header gradient.
        /// </summary>
        public System.Windows.Media.Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush headBack = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0d),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0.518),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),0.522),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),1d)                 
                });

                headBack.StartPoint = new Point(0.5, -0.0430693d);
                headBack.EndPoint = new Point(0.5, 0.928826d);
                return headBack;
                
            }
        }



        /// <summary>
        /// The filter popup gets shared black text over the same orange gradient on which the
        /// header uses white.
        /// </summary>
        public System.Windows.Media.Brush FilterPopupForegroundBrush
        {
            get
            {
                return Brushes.Black;
            }
            
        }
        
       

        /// <summary>
        /// A brighter variant with four distinct colors: a blend to #FFD77400 at 0.518, a near-hard
        /// step to #FFE99400 at 0.522, then a blend to #FFF8AC00. The axis spans -0.0511562 to
        /// 1.00518, a length of 1.0563362, so the step sits at -0.0511562+0.518*1.0563362 ≈ 0.496,
        /// almost exactly mid-height.
        /// </summary>
        public System.Windows.Media.Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush headHoverBack = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC65800"),0d),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD77400"),0.518),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE99400"),0.522),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF8AC00"),1d)
                });

                headHoverBack.StartPoint = new Point(0.5, -0.0511562);
                headHoverBack.EndPoint = new Point(0.5, 1.00518);
                return headHoverBack;
            }
        }

        public System.Windows.Media.Brush HeaderHoverForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// The sort indicator uses the shared white brush rather than a per-read instance.
        /// </summary>
        public System.Windows.Media.Brush SortWidgetBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Returns a new font info per read, setting every member explicitly. TextDecorations is
        /// null and Orientation is horizontal, so value text is plain Segoe UI at size 12.
        /// SummaryCaptionFont and SummaryRowFont both return this.
        /// </summary>
        public GridControl.GridFontInfo ValueFont
        {
            get
            {
                return new LantaDex.ReportComponent.GridControl.GridFontInfo()
                        {
                            FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
                            FontSize = 12,
                            FontStretch = System.Windows.FontStretches.Normal,
                            FontStyle = System.Windows.FontStyles.Normal,
                            FontWeight = System.Windows.FontWeights.Normal,
                            TextDecorations = null,
                            Orientation = System.Windows.Controls.Orientation.Horizontal
                        };
            }

        }

        /// <summary>
        /// Semi-transparent orange. Every stop has alpha 0x90 (144 of 255, about 56% opaque), so
        /// what lies beneath the highlight stays visible. The axis ends at y≈0.825, and #90F3970B
        /// is padded over the bottom 17.5% or so.
        /// </summary>
        public System.Windows.Media.Brush HighlightBrush
        {
            get
            {
                LinearGradientBrush highLightSelection = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#90FEB547"),0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#90F8A528"),0.249451),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#90F9A82D"),0.549451),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#90F3970B"),1d)
                });

                highLightSelection.StartPoint = new Point(0.5, -0.00285119);
                highLightSelection.EndPoint = new Point(0.5, 0.825156);
                return highLightSelection;
            }
        }

        /// <summary>
        /// A six-digit hex string carries no alpha part, so this gray is opaque. It is converted
        /// straight to a Brush instead of to a Color wrapped in a SolidColorBrush.
        /// </summary>
        public System.Windows.Media.Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#B0AFAF");
            }
        }

        public System.Windows.Media.Brush GroupAreaForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Sets pens for the top, bottom and right sides, each 0.3 units wide. Left is not set
        /// here. The corner, nested, first-column and last-column members below each set a
        /// different subset of sides.
        /// </summary>
        public GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                };
            }
        }

        /// <summary>
        /// Sets only family, size 14 and weight. Stretch, style, decorations and orientation keep
        /// whatever defaults GridFontInfo has, unlike ValueFont, which sets all of them.
        /// GroupHeaderFont returns this.
        /// </summary>
        public GridControl.GridFontInfo HeaderFont
        {
            get
            {
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
                    FontSize = 14,
                    FontWeight = FontWeights.Normal,
                };
            }
        }

        /// <summary>
        /// Thin 0.15-unit pens above and below each value cell, and none at the sides. #626160 has
        /// no alpha digits, so the line is opaque.
        /// </summary>
        public GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#626160")), 0.15),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#626160")), 0.15)
                };
            }
        }

        /// <summary>
        /// A shared white brush, returned by HoveringRecordCellForeground, SummaryCaptionForeground
        /// and SummaryRowForeground.
        /// </summary>
        public Brush ValueForegroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Group headers take the header font, which is a new instance on every read.
        /// </summary>
        public GridControl.GridFontInfo GroupHeaderFont
        {
            get
            {
                return this.HeaderFont;
            }
        }

        /// <summary>
        /// Unlike HeaderCellBorders, this sets all four sides, so group cells are fully outlined in
        /// the header border color at 0.3 units.
        /// </summary>
        public GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                };
            }
        }

        /// <summary>
        /// Thickness arguments run left, top, right, bottom. The left and top margins are therefore
        /// 1, and the right and bottom are 2.
        /// </summary>
        public GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                return new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Same color as RowBackground, but a new brush on every read rather than the cached one.
        /// HighlightSelectionBackground returns it.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF575555")); }
        }

        /// <summary>
        /// Header text is inset 4 units from the left and the right. Top and bottom stay at the
        /// CellMarginsInfo defaults.
        /// </summary>
        public GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                return new GridControl.CellMarginsInfo()
                {
                    Left = 4,
                    Right = 4
                };
            }
        }

        /// <summary>
        /// Sets only a left inset of 4. The other sides stay at the CellMarginsInfo defaults.
        /// </summary>
        public GridControl.CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new GridControl.CellMarginsInfo()
                {
                    Left = 4
                };
            }
        }

        /// <summary>
        /// The summary caption and the summary row get different opaque backgrounds, but both take
        /// white text and ValueFont from the members below.
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7D532B"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F8A528"));
            }
        }

        public Brush SummaryCaptionForeground
        {
            get
            {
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

        public Brush SummaryRowForeground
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

        /// <summary>
        /// A selected row header keeps the same gradient as an unselected one, because both come
        /// from HeaderBackgroundBrush.
        /// </summary>
        public System.Windows.Media.Brush RowHeaderSelectionBackground
        {
            get
            {
                return this.HeaderBackgroundBrush;
            }
        }

        public System.Windows.Media.Brush RowHeaderForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); 
            }
        }

        /// <summary>
        /// An opaque six-digit color. Its width is given separately by CurrentCellBorderWidth as
        /// 0.2 units.
        /// </summary>
        public System.Windows.Media.Brush CurrentCellBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FEB74A"));
            }
        }

        public double CurrentCellBorderWidth
        {
            get
            {
                return 0.2;
            }
        }

        /// <summary>
        /// Highlighted selections keep the ordinary cell background. Only the shared yellow
        /// foreground below differs from normal value text.
        /// </summary>
        public System.Windows.Media.Brush HighlightSelectionBackground
        {
            get
            {
                return ValueBackgroundBrush;
            }
        }

        public System.Windows.Media.Brush HighlightSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.Yellow;
            }
        }

        /// <summary>
        /// StartPoint sits near the bottom (y=0.984) and EndPoint near the top (y=0.001), so this
        /// gradient runs upward. #FFC96928 is at the bottom and blends into #FFBF4D00 at the top,
        /// the reverse of the header's top-to-bottom order.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get
            {
                LinearGradientBrush grad = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0d),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),1d)
                });

                grad.StartPoint = new Point(0.5, 0.984);
                grad.EndPoint = new Point(0.5, 0.001);

                return grad;
            }
            
        }

        public System.Windows.Media.Brush ColumnOptionsPopupForeground
        {
            get
            {
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Converted directly from a six-digit hex string, so the brush is opaque.
        /// ColumnOptionsCloseButtonBrush converts the same string separately.
        /// </summary>
        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// A shared WhiteSmoke brush. FilterButtonAppliedBrush returns the same predefined brush,
        /// and DragDropIndicatorBrush reads this property.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get
            {
                return System.Windows.Media.Brushes.WhiteSmoke; 
            }
        }

        /// <summary>
        /// Shares the #D99466 value with ColumnOptionsButtonBorderBrush. The border pens write this
        /// color in eight-digit form with an explicit FF alpha.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#D99466");
            }
        }

        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#D99466");
            }
        }

        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// On hover, both the inner and the outer filter button brushes switch to new converted
        /// values.
        /// </summary>
        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#6A0100");
            }
        }

        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get
            {
                return System.Windows.Media.Brushes.WhiteSmoke;
            }
        }

        /// <summary>
        /// A third separate copy of the header gradient. The plus/minus button matches the header
        /// only while these stops and endpoints are kept in step with HeaderBackgroundBrush.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBackground
        {
            get
            {
                LinearGradientBrush headBack = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0d),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC96928"),0.518),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),0.522),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBF4D00"),1d)                 
                });

                headBack.StartPoint = new Point(0.5, -0.0430693d);
                headBack.EndPoint = new Point(0.5, 0.928826d);
                return headBack;
            }
        }

        public System.Windows.Media.Brush PlusMinusButtonForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); 
            }
        }

        /// <summary>
        /// Follows HeaderInnerBorder, so changing that color also changes the plus/minus outline.
        /// </summary>
        public System.Windows.Media.Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return HeaderInnerBorder;
            }
        }

        /// <summary>
        /// The top-left corner header cell gets only top and left pens, 0.3 units wide.
        /// </summary>
        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                };
            }
        }

        /// <summary>
        /// Nested header cells get only a top pen.
        /// </summary>
        public GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3)
                };
            }
        }

        /// <summary>
        /// The first header column gets only a left pen. This is the side HeaderCellBorders leaves
        /// unset.
        /// </summary>
        public GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                };
            }
        }

        /// <summary>
        /// The last header column gets only a right pen.
        /// </summary>
        public GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new GridControl.CellBordersInfo()
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFD99466")), 0.3),
                };
            }
        }

        /// <summary>
        /// The drop indicator reuses the filter button's shared WhiteSmoke brush, with the shared
        /// gray brush below as its outer part.
        /// </summary>
        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            get
            {
                return this.FilterButtonInnerBrush;
            }
        }

        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }

        /// <summary>
        /// A new Colors.Chocolate brush per read. Hovered record text keeps ValueForegroundBrush.
        /// </summary>
        public System.Windows.Media.Brush HoveringRecordCellBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(Colors.Chocolate);
            }
        }

        /// <summary>
        /// Group captions are hovered with a new yellow brush per read. Yellow is also the color
        /// used for HighlightSelectionForeground.
        /// </summary>
        public System.Windows.Media.Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(Colors.Yellow);
            }
        }

        /// <summary>
        /// Selected group captions get a new opaque background on every read, paired with the dark
        /// foreground below.
        /// </summary>
        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8E4C32")); 
            }
        }

        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF24201F")); 
            }
        }

        /// <summary>
        /// The three stops, #FF2B2929 to #FF2E2C2C, differ by at most 3 units per channel. The
        /// current cell therefore appears as a nearly flat dark fill rather than a visible
        /// gradient, running top to bottom.
        /// </summary>
        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                LinearGradientBrush grad = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2B2929"),0d),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2C2A2A"),0.027),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2E2C2C"),1d)
                    
                });

                grad.StartPoint = new Point(0.5, 0d);
                grad.EndPoint = new Point(0.5, 1);
                return grad;
            }
        }

        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAAA092")); 
            }
        }

        /// <summary>
        /// Same color as HeaderOptionsBorderBrush, built separately, and drawn at the uniform width
        /// of 1 given by GridBorderThickness.
        /// </summary>
        public System.Windows.Media.Brush GridBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1C1918")); 
            }
        }

        public System.Windows.Thickness GridBorderThickness
        {
            get
            {
                return new System.Windows.Thickness(1); 
            }
        }
        
        #endregion IVisualStyle Members
    }
}
