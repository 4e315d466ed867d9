/*
 * Supplies a silver-toned set of brushes, pens, fonts, margins and thicknesses that a grid reads
 * through the IGridDataVisualStyle and IGridDataNestedVisualStyle contracts. Each member is a
 * read-only property with no inputs. Most build a fresh SolidColorBrush, LinearGradientBrush, Pen
 * or info object on every read, while a few return shared static WPF brushes. Only the two row
 * backgrounds are cached in fields, created on first read and reused after that. Many properties
 * forward to others, so header, value and summary colors chain down to InBuiltBlackBrush or
 * HeaderBackgroundBrush, and editing one of those changes every property that forwards to it.
 */
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent;

namespace LantaDex.ReportComponent
{
    public class GridDataSilverVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Filled by RowBackground on its first read and starts null, so the brush is built only
        /// when a grid first asks for it. The same instance is returned on every later read.
        /// </summary>
        private Brush rowBackground = null;
        /// <summary>
        /// Filled by AlternateRowBackground on its first read, following the same pattern as
        /// rowBackground.
        /// </summary>
        private Brush alternateRowBackground = null;

        #region 装饰器


        
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers share the column header gradient. Each
        /// read still yields a new brush, because that getter builds one per call.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }
        /// <summary>
        /// Hovered cells keep the normal value text color: this chains through ValueForegroundBrush
        /// to InBuiltBlackBrush.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Root of every black foreground in this style (header, filter popup, value and selection
        /// text). It builds a new SolidColorBrush per read rather than returning the shared
        /// Brushes.Black, so a caller can modify the returned brush without affecting what other
        /// properties return.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }

        /// <summary>
        /// Brushes.Transparent is a shared WPF brush, so a hovered group caption shows whatever
        /// lies behind it.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get { return Brushes.Transparent; }
        }
        /// <summary>
        /// Stops at 0.304 and 0.31 sit close together and give a near-hard color step about a third
        /// of the way down instead of a smooth blend. StartPoint y of 0.101 starts the ramp about
        /// 10% below the top, and with the default pad spread the band above it takes the first
        /// stop's color.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection
                { 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"),0.012), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31), 
                        new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1) 
                    });
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }
        /// <summary>
        /// Two-stop vertical gradient with the same geometry as the expanded background. The hover
        /// and caption-selected states below repeat this border stop for stop.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) 
					});
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }
        /// <summary>
        /// The hover and caption-selected foregrounds use the same color string, so all three
        /// button states keep one glyph color.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }
        /// <summary>
        /// Follows the expanded-button layout, but the tight pair of stops is at 0.499 and 0.507,
        /// so the sharp change sits at the vertical midpoint of the ramp.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1) 
					});
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;

            }
        }
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) 
					});
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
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
        /// Repeats the expanded-button gradient exactly but is written out separately, so the two
        /// stay identical only if both are edited.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"),0.012), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1) 
					});
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996) 
					});
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }       
        /// <summary>
        /// Two-stop vertical ramp drawn from just below the top (y 0.101) to the bottom edge.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1) 
					});
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }
        /// <summary>
        /// Stops are listed with offset 0.996 before 0; position along the ramp follows each stop's
        /// offset, not list order, so the 0 stop is still the start color. EndPoint y of 1.328 lies
        /// past the bottom edge, so only part of the ramp shows: at the bottom (y = 1) the position
        /// is (1 − 0.155) / (1.328 − 0.155) ≈ 0.72, and the far stop's color is never fully
        /// reached.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 0) 
					});
                brush.StartPoint = new Point(0.823, 0.155);
                brush.EndPoint = new Point(0.823, 1.328);
                return brush;
            }
        }
        /// <summary>
        /// Flat brush built fresh on each read, unlike the cached row backgrounds.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Built once on the first read and cached in rowBackground. Every caller shares this one
        /// instance and sees any change made to it.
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
        /// Uses the same lazy pattern as RowBackground but stores the brush in
        /// alternateRowBackground, so all alternating rows share one brush instance.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // Light silver for alternate rows, while RowBackground is white.
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEDEFF0"));
                }
                return alternateRowBackground;
            }
        }



        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E8E9EA"));
            }
        }

        /// <summary>
        /// Uniform half-unit thickness on all four sides of the header's inner border.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                return new Thickness(0.5);
            }
        }

        
        /// <summary>
        /// StartPoint y (0.94) is below EndPoint y (0.088), so offset 0 sits near the bottom and
        /// offset 1 near the top, and the ramp runs upward. RowHeaderBackground and
        /// RowHeaderSelectionBackground forward here.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBDC1C8"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDEFF0"),1) 
				});
                brush.StartPoint = new Point(0.5, 0.940303);
                brush.EndPoint = new Point(0.5, 0.0883908);
                return brush;
            }
        }

        /// <summary>
        /// HeaderHoverForegroundBrush and GroupAreaForegroundBrush forward here, so header, hover
        /// and group-area text change together.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }

        
        /// <summary>
        /// Copies HeaderBackgroundBrush's stops and bottom-to-top geometry as separate code, so
        /// editing the header gradient leaves the filter popup unchanged.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBDC1C8"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDEFF0"),1) 
				});
                brush.StartPoint = new Point(0.5, 0.940303);
                brush.EndPoint = new Point(0.5, 0.0883908);                
                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get
            {
                return InBuiltBlackBrush;
            }
        }
        /// <summary>
        /// Hover version of the header ramp, also drawn bottom to top (y 0.967 to 0.115). Both
        /// points share x = 0.503593, so the ramp is purely vertical and the x value does not
        /// change any color.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA0A0BA"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4F6F7"),1) 
				});
                brush.StartPoint = new Point(0.503593, 0.966534);
                brush.EndPoint = new Point(0.503593, 0.11463);

                return brush;
            }
        }
        public Brush HeaderHoverForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }
        }
        /// <summary>
        /// Written as a string; ColumnOptionsCloseButtonBrush builds the same value from
        /// Color.FromArgb bytes.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000019"));                
            }
        }
        /// <summary>
        /// Value cells use Segoe UI at size 12 and normal weight. SummaryCaptionFont and
        /// SummaryRowFont forward here, so summary text follows value text.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                return new GridFontInfo { FontFamily = new FontFamily("Segoe UI"), FontSize = 12, FontWeight = FontWeights.Normal };
            }
        }
        /// <summary>
        /// All three stops share the same leading alpha byte in their ARGB strings. StartPoint y is
        /// slightly negative and EndPoint y is 0.795, so the 0.5 stop lands near y ≈ (−0.038 +
        /// 0.795) / 2 ≈ 0.38, and roughly the bottom fifth is padded with the last stop's color.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78D6D7D9"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"),0.5), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"),1) 
				});
                brush.StartPoint = new Point(0.5, -0.0384275);
                brush.EndPoint = new Point(0.5, 0.795361);
                return brush;
            }
        }

        /// <summary>
        /// Identical to HoveringRecordCellBackground but written out separately, so the two match
        /// only while both are kept in step.
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78D6D7D9"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"),0.5), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78CCCCCC"),1) 
				});
                brush.StartPoint = new Point(0.5, -0.0384275);
                brush.EndPoint = new Point(0.5, 0.795361);
                return brush;
            }
        }
        /// <summary>
        /// Converted straight to a Brush, instead of going from a Color to a SolidColorBrush as
        /// most members here do.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#7687A5");
            }
        }

        public Brush GroupAreaForegroundBrush
        {
            get
            {
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// All sets one pen for every side at width 0.3. GroupCellBorders forwards here, so group
        /// cells share the header border.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    All = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3)
                };
            }
        }

        /// <summary>
        /// Only FontFamily and FontSize are set. Weight is left at GridFontInfo's default, and the
        /// semibold look comes from the family name. GroupHeaderFont forwards here.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get { return new GridFontInfo { FontFamily = new System.Windows.Media.FontFamily("Segoe UI Semibold"), FontSize = 12.0 }; }
        }

       

        /// <summary>
        /// Sets the four sides one at a time at width 0.25, creating four separate pens and brushes
        /// on each read, rather than one pen through All as HeaderCellBorders does.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.25),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.25),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.25),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#E0E0E0")), 0.25)
                };
            }
        }

        /// <summary>
        /// Black through InBuiltBlackBrush. HoveringRecordCellForeground, SummaryCaptionForeground
        /// and SummaryRowForeground all forward here.
        /// </summary>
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
                return HeaderCellBorders;
            }
        }

        /// <summary>
        /// Thickness takes left, top, right and bottom in that order, so the margin is 1 on the
        /// left and top and 2 on the right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Shared static Brushes.White, unlike RowBackground, which builds and caches its own white
        /// brush.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get
            {
                return Brushes.White;
            }
        }

        /// <summary>
        /// Horizontal padding only, 4 on each side; top and bottom stay at CellMarginsInfo's
        /// defaults.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                return new CellMarginsInfo { Left = 4.0, Right = 4.0 };
            }
        }

        /// <summary>
        /// Left padding only; value text gets no right padding, unlike header text.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get { return new CellMarginsInfo { Left = 4.0 }; }
        }
        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#ECEEEF")); }
        }

        /// <summary>
        /// Summary rows get their own fill, while their text and font forward to the value-cell
        /// members.
        /// </summary>
        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F4D0AE")); }
        }

        public Brush SummaryCaptionForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get { return ValueFont; }
        }

        public Brush SummaryRowForeground
        {
            get { return this.ValueForegroundBrush; }
        }

        public GridFontInfo SummaryRowFont
        {
            get { return ValueFont; }
        }

        public Brush RowHeaderSelectionBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF898989")); }
        }

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#5E5E5E"));
            }
        }

        /// <summary>
        /// Thinner than both the 0.25 value-cell pens and the 0.3 header pens.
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
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F3F6F9")); }
        }

        public Brush HighlightSelectionForeground
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Seven stops. The first and last are hex ARGB strings, and the middle five use the scRGB
        /// "sc#" form: alpha first, then red, green and blue as floating-point values. The last two
        /// stops both sit at offset 1.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAEAEA"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.7953632, 0.796915531, 0.8012127"), 0.610443115234375),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.735742569, 0.740669966, 0.7543099"), 0.7698894739151001),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.6566499, 0.6660546, 0.692088664"), 0.8766582608222961),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.5620594, 0.576818764, 0.6176755"), 0.9597392678260803),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("sc#1, 0.5028865, 0.520995557, 0.571124852"), 1),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBFC7"), 1)
                });
                brush.StartPoint = new Point(0.5, 0.028);
                brush.EndPoint = new Point(0.5, 0.985);
                return brush;

            }
        }

        /// <summary>
        /// Channels are given directly as bytes through Color.FromArgb, with no string conversion.
        /// </summary>
        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                return new SolidColorBrush(Color.FromArgb(0xFF, 0x45, 0x46, 0x47));
            }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                return new SolidColorBrush(Colors.White);
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// Same value as FilterButtonOuterBrush and SortWidgetBrush, but built from bytes rather
        /// than parsed from a string.
        /// </summary>
        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return new SolidColorBrush(Color.FromArgb(0xFF, 0x00, 0x00, 0x19));
            }
        }

        /// <summary>
        /// DragDropIndicatorBrush forwards here, so the drag indicator fill matches the filter
        /// button's inner fill.
        /// </summary>
        public Brush FilterButtonInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#000019");
            }
        }

        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#898989");
            }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#000019");
            }
        }

        /// <summary>
        /// Shared static Brushes.Gray; DragDropIndicatorOuterBrush returns the same shared brush on
        /// its own, not by forwarding.
        /// </summary>
        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.Gray;
            }
        }


        /// <summary>
        /// The points share x and span y from about 0 to about 1, so the ramp covers the full
        /// height top to bottom, with offset 0 at the top.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection 
				{ 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8C8C8"), 0), 
						new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF323232"),1) 
				});
                brush.StartPoint = new Point(0.569377, 0.0000301722);
                brush.EndPoint = new Point(0.569377, 1.00003);
                return brush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// A new transparent SolidColorBrush on each read, not the shared Brushes.Transparent used
        /// by HoveringGroupCaptionCellBackground and ColumnOptionsButtonBorderBrush.
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// Only Top and Left are set, so the corner header cell draws just those two edges, with
        /// the same pen color and 0.3 width as HeaderCellBorders.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3),
                };
            }
        }

        /// <summary>
        /// Top edge only, in the header pen color and width.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3),
                };
            }
        }

        /// <summary>
        /// Left edge only, so together with LastHeaderColumnBorder the header row is framed at both
        /// ends.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {

                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3),
                };
            }
        }

        /// <summary>
        /// Right edge only, in the same color and 0.3 width as the other header borders.
        /// </summary>
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#686868")), 0.3),
                };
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
                return Brushes.Gray;
            }
        }        
        #endregion

        #region IGridDataNestedVisualStyle Members

        /// <summary>
        /// Shared static WPF brush; GroupCaptionSelectionForeground below is also a shared static
        /// brush.
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get { return Brushes.BlanchedAlmond; }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return Brushes.Green; }
        }

        #endregion

        #region IGridDataVisualStyle Members

        /// <summary>
        /// Like the foreground below, returns a shared static WPF brush rather than building a new
        /// one.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get { return Brushes.Yellow; }
        }

        public Brush CurrentCellSelectionForeground
        {
            get { return Brushes.Brown; }
        }

        #endregion        


        #region IGridControlVisualStyle Members

        /// <summary>
        /// SystemColors.WindowFrameBrush takes its color from the operating system's window frame
        /// setting, so this is the one color that this style does not fix.
        /// </summary>
        public Brush GridBorderBrush
        {
            get { return SystemColors.WindowFrameBrush; }
        }

        /// <summary>
        /// Uniform thickness of 1 on all four sides of the grid's outer border.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get { return new Thickness(1); }
        }
        #endregion

    }
    
}
