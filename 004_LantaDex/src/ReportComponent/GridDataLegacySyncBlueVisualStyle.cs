/*
 * Supplies a grid control with every brush, font, pen border, margin and size it asks for through
 * IGridDataVisualStyle and IGridDataNestedVisualStyle. Most getters build a new brush or info
 * object on each read from hex strings passed to GridUtil.GetXamlConvertedValue, so callers never
 * share those instances. RowBackground and AlternateRowBackground are different: they cache one
 * brush in a field. Properties returning Brushes.* or SystemColors values hand out shared library
 * instances. Many properties simply forward to others, such as ValueForegroundBrush,
 * HeaderForegroundBrush and HeaderBackgroundBrush, so changing one of those changes every property
 * built on it.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{
	public class GridDataLegacySyncBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
	{
		/// <summary>
		/// Null until RowBackground is first read; after that it holds the brush every later read
		/// returns.
		/// </summary>
		private Brush rowBackground;
		/// <summary>
		/// Filled from RowBackground on first read, so it ends up pointing to the same brush object
		/// as rowBackground.
		/// </summary>
		private Brush alternateRowBackground;
		/// <summary>
		/// Builds a fresh header gradient on each read, because HeaderBackgroundBrush has no cache.
		/// </summary>
		public Brush RowHeaderBackground
		{
			get
			{
				return HeaderBackgroundBrush;
			}
		}
		/// <summary>
		/// Resolves through ValueForegroundBrush to InBuiltBlackBrush, so each read yields a new
		/// black SolidColorBrush.
		/// </summary>
		public Brush HoveringRecordCellForeground
		{
			get
			{
				return ValueForegroundBrush;
			}
		}
		/// <summary>
		/// Creates a new brush on every call rather than returning the shared Brushes.Black, so
		/// callers may modify the result.
		/// </summary>
		public Brush InBuiltBlackBrush
		{
			get
			{
				return new SolidColorBrush(Colors.Black);
			}
		}
		public Brush PlusMinusExpandedButtonBackground
		{
			get
			{
				// The stops at 0.304 and 0.310 are only 0.006 of the gradient length apart, so the
				// color changes almost as a hard edge about a third of the way down.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.310),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1.000)
				});
				// Points are relative to the painted area's bounding box. With the default pad
				// spread, the top 10.1% of the area is filled with the first stop's color, and the
				// blend runs from y 0.101 down to the bottom edge.
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
			}
		}
		/// <summary>
		/// The expanded, hover and caption-selected border properties each build their own copy of
		/// this same two-stop gradient. Editing one getter leaves the other two unchanged.
		/// </summary>
		public Brush PlusMinusExpandedButtonBorderBrush
		{
			get
			{
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
				});
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
			}
		}
		public Brush PlusMinusExpandedButtonForeground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
			}
		}
		public Brush PlusMinusHoverButtonBackground
		{
			get
			{
				// The stops at 0.499 and 0.507 place a near-hard edge at the vertical middle of
				// the hover button.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBDA"), 0.022),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A8"), 0.499),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.507),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE59C"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
			}
		}
		public Brush PlusMinusHoverButtonBorderBrush
		{
			get
			{
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
				});
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
			}
		}
		public Brush PlusMinusHoverButtonForeground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
			}
		}
		public Brush PlusMinusCaptionSelectedButtonBackground
		{
			get
			{
				// Repeats the expanded-button gradient stop for stop (0.31 equals 0.310), so both
				// states render alike.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
			}
		}
		public Brush PlusMinusCaptionSelectedButtonBorderBrush
		{
			get
			{
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA48D62"), 0.996)
				});
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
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
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6FBFE"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FE"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, 0.101);
				linearGradient.EndPoint = new Point(0.5, 1.000);
				return linearGradient;
			}
		}
		public Brush HeaderOptionsCheckedBackground
		{
			get
			{
				// WPF places stops by offset, not by list order, so the second stop (offset 0.000)
				// is the start color and the first is the end.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 0.000)
				});
				// The end point lies below the box at y 1.328, so only part of the blend is shown.
				// The box spans y 0.155 to 1.0, which is 0.845 of the 1.173 gradient length, so
				// the bottom edge reaches about 72% of the way to the end color.
				linearGradient.StartPoint = new Point(0.823, 0.155);
				linearGradient.EndPoint = new Point(0.823, 1.328);
				return linearGradient;
			}
		}
		public Brush HeaderOptionsBorderBrush
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));
			}
		}
		public Brush RowBackground
		{
			get
			{
				// Lazy creation: the brush is built on the first read and returned unchanged on
				// every read after that.
				if (this.rowBackground == null)
				{
					this.rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3D3D3D"));
				}
				return this.rowBackground;
			}
		}
		public Brush AlternateRowBackground
		{
			get
			{
				if (this.alternateRowBackground == null)
				{
					// Copies the cached row brush reference itself, so alternating rows get
					// exactly the same background as ordinary rows.
					this.alternateRowBackground = this.RowBackground;
				}
				return this.alternateRowBackground;
			}
		}
		public Brush HeaderInnerBorder
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF"));
			}
		}
		public Thickness HeaderInnerBorderThickness
		{
			get
			{
				// A single value gives all four sides the same 0.5 width.
				return new Thickness(0.5);
			}
		}
		public Brush HeaderBackgroundBrush
		{
			get
			{
				// The start point lies above the box (y -0.043), and the end point at y 0.9288
				// leaves roughly the bottom 7% padded with the last stop's color.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF578FD4"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF538ACF"), 0.318681),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3360A2"), 0.604396),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF305C9E"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, -0.0430693);
				linearGradient.EndPoint = new Point(0.5, 0.928826);
				return linearGradient;
			}
		}
		public Brush HeaderForegroundBrush
		{
			get
			{
				return Brushes.White;
			}
		}
		public Brush FilterPopupBackgroundBrush
		{
			get
			{
				// Duplicates HeaderBackgroundBrush's stops and points literally instead of calling
				// it, so an edit to one does not carry over to the other.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF578FD4"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF538ACF"), 0.318681),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3360A2"), 0.604396),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF305C9E"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, -0.0430693);
				linearGradient.EndPoint = new Point(0.5, 0.928826);
				return linearGradient;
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
				// The stops at 0.510964 and 0.511014 are 0.00005 apart, which gives an effectively
				// sharp step in the middle of the hover gradient.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF84EDF7"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF42B3DE"), 0.357143),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF429CC2"), 0.510964),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2B8FBA"), 0.511014),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0085AA"), 0.604396),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49B9E4"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, -0.0511562);
				linearGradient.EndPoint = new Point(0.5, 1.00518);
				return linearGradient;
			}
		}
		public Brush HeaderHoverForegroundBrush
		{
			get
			{
				// Forwards to HeaderForegroundBrush, which returns the shared Brushes.White
				// instance.
				return this.HeaderForegroundBrush;
			}
		}
		public Brush SortWidgetBrush
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE1F3FC"));
			}
		}
		public GridFontInfo ValueFont
		{
			get
			{
				// A new GridFontInfo on each read. SummaryCaptionFont and SummaryRowFont forward
				// here, so they get independent copies of these same settings.
				return new GridFontInfo
				{
					FontFamily = new FontFamily("Segoe UI"),
					FontSize = 12.0,
					FontStretch = default(FontStretch),
					FontStyle = default(FontStyle),
					FontWeight = FontWeights.Normal,
					TextDecorations = null,
					Orientation = 0
				};
			}
		}
		public Brush HighlightBrush
		{
			get
			{
				// Every stop carries the same 78 alpha byte, so the whole highlight gradient is
				// partly transparent.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E1F3FC"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78FFFFFF"), 0.549451),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78E6F5FC"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.5, -0.00285119);
				linearGradient.EndPoint = new Point(0.5, 0.825156);
				return linearGradient;
			}
		}
		public Brush GroupAreaBackgroundBrush
		{
			get
			{
				// Converts the string straight to a Brush rather than to a Color wrapped in a
				// SolidColorBrush.
				return GridUtil.GetXamlConvertedValue<Brush>("#4A88C6");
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
				// Sets top, bottom and right pens only. The header's left edge pens appear instead
				// in FirstHeaderColumnBorder and TopLeftCellHeaderCellBorder.
				return new CellBordersInfo
				{
					Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
					Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
					Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
				};
			}
		}
		public GridFontInfo HeaderFont
		{
			get
			{
				// Only family, size and weight are set; every other member keeps whatever
				// GridFontInfo gives it by default.
				return new GridFontInfo
				{
					FontFamily = new FontFamily("Segoe UI"),
					FontSize = 14.0,
					FontWeight = FontWeights.Normal
				};
			}
		}
		public CellBordersInfo ValueCellBorders
		{
			get
			{
				// Value cells get only horizontal lines, at 0.15 wide, which is half the 0.3 used
				// for header pens.
				return new CellBordersInfo
				{
					Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.15),
					Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.15)
				};
			}
		}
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
				// Because HeaderFont builds a new object, group headers receive their own copy
				// with the 14-point settings.
				return this.HeaderFont;
			}
		}
		public CellBordersInfo GroupCellBorders
		{
			get
			{
				// Unlike header cells, group cells set a pen on all four sides.
				return new CellBordersInfo
				{
					Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
					Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
					Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
					Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
				};
			}
		}
		public CellMarginsInfo GroupCellBorderMargins
		{
			get
			{
				// Thickness arguments run left, top, right, bottom: 1, 1, 2, 2.
				return new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));
			}
		}
		public Brush ValueBackgroundBrush
		{
			get
			{
				return Brushes.White;
			}
		}
		public CellMarginsInfo HeaderTextMargins
		{
			get
			{
				// Header text is inset 4 on both sides, while ValueTextMargins below sets only a
				// left inset of 4.
				return new CellMarginsInfo
				{
					Left = 4.0,
					Right = 4.0
				};
			}
		}
		public CellMarginsInfo ValueTextMargins
		{
			get
			{
				return new CellMarginsInfo
				{
					Left = 4.0
				};
			}
		}
		public Brush SummaryCaptionBackground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F5F5F5"));
			}
		}
		public Brush SummaryRowBackground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#6BC2E7"));
			}
		}
		public Brush SummaryCaptionForeground
		{
			get
			{
				return this.ValueForegroundBrush;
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
				return this.ValueForegroundBrush;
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
				// Uses the same gradient as the unselected row header, so selecting a row does not
				// change the row header's background.
				return this.HeaderBackgroundBrush;
			}
		}
		public Brush RowHeaderForeground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE1F3FC"));
			}
		}
		public Brush CurrentCellBorderBrush
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#2F5BB7"));
			}
		}
		public double CurrentCellBorderWidth
		{
			get
			{
				// Plain width value, returned alongside the separately supplied
				// CurrentCellBorderBrush.
				return 0.2;
			}
		}
		public Brush HighlightSelectionBackground
		{
			get
			{
				// Forwards to ValueBackgroundBrush (shared Brushes.White), so a highlighted
				// selection keeps the ordinary value background.
				return this.ValueBackgroundBrush;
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
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2F5C9E"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF548DD1"), 1.000)
				});
				// The start point at y 0.984 is near the bottom and the end point at y 0.001 is
				// near the top, so the first stop's color appears at the bottom of the popup.
				linearGradient.StartPoint = new Point(0.5, 0.984);
				linearGradient.EndPoint = new Point(0.5, 0.001);
				return linearGradient;
			}
		}
		public Brush ColumnOptionsPopupForeground
		{
			get
			{
				return new SolidColorBrush(Color.FromArgb(255, 208, 219, 229));
			}
		}
		public Brush ColumnOptionsButtonBackground
		{
			get
			{
				return new SolidColorBrush(Color.FromArgb(255, 225, 243, 252));
			}
		}
		public Brush ColumnOptionsCloseButtonBrush
		{
			get
			{
				return new SolidColorBrush(Color.FromArgb(255, 225, 243, 252));
			}
		}
		public Brush FilterButtonInnerBrush
		{
			get
			{
				// FilterButtonInnerBrush, FilterButtonOuterBrush and
				// ColumnOptionsButtonBorderBrush convert the same string separately, giving equal
				// but distinct brushes.
				return GridUtil.GetXamlConvertedValue<Brush>("#E1F3FC");
			}
		}
		public Brush FilterButtonOuterBrush
		{
			get
			{
				return GridUtil.GetXamlConvertedValue<Brush>("#E1F3FC");
			}
		}
		public Brush ColumnOptionsButtonBorderBrush
		{
			get
			{
				return GridUtil.GetXamlConvertedValue<Brush>("#E1F3FC");
			}
		}
		public Brush FilterButtonHoverInnerBrush
		{
			get
			{
				return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
			}
		}
		public Brush FilterButtonHoverOuterBrush
		{
			get
			{
				return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
			}
		}
		public Brush FilterButtonAppliedBrush
		{
			get
			{
				return Brushes.White;
			}
		}
		public Brush PlusMinusButtonBackground
		{
			get
			{
				// Uses the same six stops as HeaderHoverBackgroundBrush but different start and
				// end points, so the bands fall at other heights.
				LinearGradientBrush linearGradient = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF84EDF7"), 0.000),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF42B3DE"), 0.357143),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF429CC2"), 0.510964),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF2B8FBA"), 0.511014),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0085AA"), 0.604396),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF49B9E4"), 1.000)
				});
				linearGradient.StartPoint = new Point(0.500003, 0.032804);
				linearGradient.EndPoint = new Point(0.500003, 0.854236);
				return linearGradient;
			}
		}
		public Brush PlusMinusButtonForeground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
			}
		}
		public Brush PlusMinusButtonBorderBrush
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF305CB7"));
			}
		}
		public CellBordersInfo TopLeftCellHeaderCellBorder
		{
			get
			{
				// Top and left pens only, the edges the neighbouring header borders leave unset.
				return new CellBordersInfo
				{
					Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3),
					Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
				};
			}
		}
		public CellBordersInfo NestedHeaderCellBorder
		{
			get
			{
				return new CellBordersInfo
				{
					Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
				};
			}
		}
		public CellBordersInfo FirstHeaderColumnBorder
		{
			get
			{
				return new CellBordersInfo
				{
					Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
				};
			}
		}
		public CellBordersInfo LastHeaderColumnBorder
		{
			get
			{
				return new CellBordersInfo
				{
					Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")), 0.3)
				};
			}
		}
		public Brush DragDropIndicatorBrush
		{
			get
			{
				// Both drag-drop indicator properties forward to other properties: the inner one
				// to FilterButtonInnerBrush and the outer one to CurrentCellBorderBrush.
				return this.FilterButtonInnerBrush;
			}
		}
		public Brush DragDropIndicatorOuterBrush
		{
			get
			{
				return this.CurrentCellBorderBrush;
			}
		}
		public Brush HoveringRecordCellBackground
		{
			get
			{
				// A new SolidColorBrush on each read, unlike the Brushes.* values below, which are
				// shared frozen instances that throw if modified.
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
			get
			{
				// Follows the Windows system color setting, so the grid border changes with the
				// user's theme rather than matching the hex colors above.
				return SystemColors.WindowFrameBrush;
			}
		}
		public Thickness GridBorderThickness
		{
			get
			{
				// A uniform one-unit border on every side, paired with GridBorderBrush.
				return new Thickness(1.0);
			}
		}
	}
}
