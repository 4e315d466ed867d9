/*
 * Supplies the fixed brushes, pens, fonts, margins and thicknesses that the grid control reads to
 * paint headers, value cells, group areas, summaries, selection states and the expand/collapse,
 * filter and column-option buttons. Most getters build a new brush or border object on every read,
 * so a caller that changes the returned object does not change later reads. Many properties return
 * another property of this class, such as the header, value or black brush, so changing one base
 * getter changes all the properties that reuse it. Only the two row background properties cache
 * their brush, in private fields that are filled on first read.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
	/// <summary>
	/// Implements both the flat and the nested style interface from one set of values, so one
	/// instance can be supplied wherever either interface is expected.
	/// </summary>
	public class GridDataLegacyDefaultGridVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
	{
		/// <summary>
		/// Row headers reuse the column header background, so both follow the system control color.
		/// </summary>
		public Brush RowHeaderBackground
		{
			get
			{
				return HeaderBackgroundBrush;
			}
		}

		/// <summary>
		/// The foreground while hovering matches normal value text; only the hover background
		/// differs, set further down.
		/// </summary>
		public Brush HoveringRecordCellForeground
		{
			get
			{
				return ValueForegroundBrush;
			}
		}

		/// <summary>
		/// A new SolidColorBrush is returned on every read, so every Pen built from it in this
		/// class gets its own brush instance.
		/// </summary>
		public Brush InBuiltBlackBrush
		{
			get
			{
				return new SolidColorBrush(Colors.Black);
			}
		}

		/// <summary>
		/// The expanded state's background, border and foreground all use the same opaque white
		/// literal.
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

		public Brush PlusMinusHoverButtonBackground
		{
			get
			{
				// Vertical gradient: with StartPoint (0.5, 0) and EndPoint (0.5, 1), offsets 0.08
				// and 0.97 mean the top 8% is the first stop's solid color and the last 3% the
				// second's.
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF2860D"), 0.08),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD9600F"), 0.97)
				});
				linearGradientBrush.StartPoint = new Point(0.5, 0.0);
				linearGradientBrush.EndPoint = new Point(0.5, 1.0);
				return linearGradientBrush;
			}
		}

		public Brush PlusMinusHoverButtonBorderBrush
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC1DFF6"));
			}
		}

		public Brush PlusMinusHoverButtonForeground
		{
			get
			{
				// Same gradient as the hover background, built again so the two properties never
				// share an instance.
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF2860D"), 0.08),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD9600F"), 0.97)
				});
				linearGradientBrush.StartPoint = new Point(0.5, 0.0);
				linearGradientBrush.EndPoint = new Point(0.5, 1.0);
				return linearGradientBrush;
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

		public CellBordersInfo TopLeftCellHeaderCellBorder
		{
			get
			{
				// All four sides at 0.2 thickness, giving the top-left header cell a full box.
				return new CellBordersInfo
				{
					Top = new Pen(InBuiltBlackBrush, 0.2),
					Right = new Pen(InBuiltBlackBrush, 0.2),
					Bottom = new Pen(InBuiltBlackBrush, 0.2),
					Left = new Pen(InBuiltBlackBrush, 0.2)
				};
			}
		}

		public CellBordersInfo NestedHeaderCellBorder
		{
			get
			{
				// Left is not set, unlike the top-left cell, so only top, right and bottom pens
				// are supplied.
				return new CellBordersInfo
				{
					Top = new Pen(InBuiltBlackBrush, 0.2),
					Right = new Pen(InBuiltBlackBrush, 0.2),
					Bottom = new Pen(InBuiltBlackBrush, 0.2)
				};
			}
		}

		public CellBordersInfo FirstHeaderColumnBorder
		{
			get
			{
				// Only the left edge is set here; HeaderCellBorders supplies right and bottom, so
				// the first column adds the outer left line.
				return new CellBordersInfo
				{
					Left = new Pen(InBuiltBlackBrush, 0.2)
				};
			}
		}

		public CellBordersInfo LastHeaderColumnBorder
		{
			get
			{
				// Only the right edge is set, the mirror of FirstHeaderColumnBorder for the last
				// column.
				return new CellBordersInfo
				{
					Right = new Pen(InBuiltBlackBrush, 0.2)
				};
			}
		}

		public Brush HeaderBackgroundBrush
		{
			get
			{
				// A system brush that follows the Windows theme; row headers and the group area
				// reuse it through this property.
				return SystemColors.ControlBrush;
			}
		}

		public Brush HeaderForegroundBrush
		{
			get
			{
				return InBuiltBlackBrush;
			}
		}

		public Brush FilterPopupBackgroundBrush
		{
			get
			{
				return SystemColors.ControlBrush;
			}
		}

		public Brush FilterPopupForegroundBrush
		{
			get
			{
				return InBuiltBlackBrush;
			}
		}

		public Brush HeaderHoverBackgroundBrush
		{
			get
			{
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA0A0BA"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4F6F7"), 1.0)
				});
				// The start point sits near the bottom (y ≈ 0.967) and the end point near the top
				// (y ≈ 0.115), so offset 0 is painted at the bottom and offset 1 at the top;
				// outside that span the end colors extend.
				linearGradientBrush.StartPoint = new Point(0.503593, 0.966534);
				linearGradientBrush.EndPoint = new Point(0.503593, 0.11463);
				return linearGradientBrush;
			}
		}

		public Brush HeaderHoverForegroundBrush
		{
			get
			{
				return HeaderForegroundBrush;
			}
		}

		public CellBordersInfo HeaderCellBorders
		{
			get
			{
				return new CellBordersInfo
				{
					Right = new Pen(InBuiltBlackBrush, 0.2),
					Bottom = new Pen(InBuiltBlackBrush, 0.2)
				};
			}
		}

		public GridFontInfo HeaderFont
		{
			get
			{
				return GridFontInfo.Default;
			}
		}

		public CellMarginsInfo HeaderTextMargins
		{
			get
			{
				// Three units of left and right padding; top and bottom are not set.
				return new CellMarginsInfo
				{
					Left = 3.0,
					Right = 3.0
				};
			}
		}

		public CellBordersInfo ValueCellBorders
		{
			get
			{
				// Horizontal lines are 0.1 thick, half the 0.2 used for the right edge, and no
				// left pen is set.
				return new CellBordersInfo
				{
					Top = new Pen(InBuiltBlackBrush, 0.1),
					Right = new Pen(InBuiltBlackBrush, 0.2),
					Bottom = new Pen(InBuiltBlackBrush, 0.1)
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

		public Brush ValueBackgroundBrush
		{
			get
			{
				return Brushes.White;
			}
		}

		public CellMarginsInfo ValueTextMargins
		{
			get
			{
				// Value text is indented 4 units on the left, one more than header text.
				return new CellMarginsInfo
				{
					Left = 4.0
				};
			}
		}

		public GridFontInfo ValueFont
		{
			get
			{
				return GridFontInfo.Default;
			}
		}

		public Brush SortWidgetBrush
		{
			get
			{
				return Brushes.Gray;
			}
		}

		public Brush HighlightBrush
		{
			get
			{
				Color highlightColor = SystemColors.HighlightColor;
				// Keeps the system highlight's RGB but sets alpha to 96 of 255, about 38% opacity,
				// so cell content shows through the highlight.
				return new SolidColorBrush(Color.FromArgb(96, highlightColor.R, highlightColor.G, highlightColor.B));
			}
		}

		public Brush GroupAreaBackgroundBrush
		{
			get
			{
				return HeaderBackgroundBrush;
			}
		}

		public Brush GroupAreaForegroundBrush
		{
			get
			{
				return HeaderForegroundBrush;
			}
		}

		public GridFontInfo GroupHeaderFont
		{
			get
			{
				// Group headers reuse HeaderFont, which resolves to GridFontInfo.Default.
				return HeaderFont;
			}
		}

		public CellBordersInfo GroupCellBorders
		{
			get
			{
				return new CellBordersInfo
				{
					Right = new Pen(InBuiltBlackBrush, 0.2),
					Bottom = new Pen(InBuiltBlackBrush, 0.2),
					Top = new Pen(InBuiltBlackBrush, 0.2),
					Left = new Pen(InBuiltBlackBrush, 0.2)
				};
			}
		}

		public CellMarginsInfo GroupCellBorderMargins
		{
			get
			{
				// Thickness order is left, top, right, bottom: 1 on the left and top, 2 on the
				// right and bottom.
				return new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));
			}
		}

		public Brush SummaryCaptionBackground
		{
			get
			{
				// Summary caption and summary row share a gray background; their text reuses the
				// value foreground and font.
				return Brushes.Gray;
			}
		}

		public Brush SummaryRowBackground
		{
			get
			{
				return Brushes.Gray;
			}
		}

		public Brush SummaryCaptionForeground
		{
			get
			{
				return ValueForegroundBrush;
			}
		}

		public GridFontInfo SummaryCaptionFont
		{
			get
			{
				return ValueFont;
			}
		}

		public Brush SummaryRowForeground
		{
			get
			{
				return ValueForegroundBrush;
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
				return InBuiltBlackBrush;
			}
		}

		public Brush RowHeaderForeground
		{
			get
			{
				return Brushes.Gray;
			}
		}

		public Brush HeaderInnerBorder
		{
			get
			{
				// Transparent inner border: its 0.2 thickness still takes space but draws nothing
				// visible.
				return Brushes.Transparent;
			}
		}

		public Thickness HeaderInnerBorderThickness
		{
			get
			{
				return new Thickness(0.2);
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
			get
			{
				// Matches the 0.2 pen width used for header borders.
				return 0.2;
			}
		}

		public Brush HighlightSelectionBackground
		{
			get
			{
				return SystemColors.HighlightBrush;
			}
		}

		public Brush HighlightSelectionForeground
		{
			get
			{
				return SystemColors.HighlightTextBrush;
			}
		}

		public Brush ColumnOptionsPopupBackground
		{
			get
			{
				// Both stops use the same color, so this gradient paints as a solid fill whatever
				// its start and end points.
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F0F0"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F0F0"), 1.0)
				});
				linearGradientBrush.StartPoint = new Point(0.5, 0.016);
				linearGradientBrush.EndPoint = new Point(0.5, 0.999);
				return linearGradientBrush;
			}
		}

		public Brush ColumnOptionsButtonBorderBrush
		{
			get
			{
				// A six-digit hex string converts to a fully opaque color.
				return GridUtil.GetXamlConvertedValue<Brush>("#000019");
			}
		}

		public Brush ColumnOptionsPopupForeground
		{
			get
			{
				// Alpha byte.MaxValue (255) makes the color fully opaque.
				return new SolidColorBrush(Color.FromArgb(byte.MaxValue, 69, 70, 71));
			}
		}

		public Brush ColumnOptionsButtonBackground
		{
			get
			{
				return new SolidColorBrush(Color.FromArgb(byte.MaxValue, 215, 215, 215));
			}
		}

		public Brush ColumnOptionsCloseButtonBrush
		{
			get
			{
				return new SolidColorBrush(Color.FromArgb(byte.MaxValue, 141, 154, 183));
			}
		}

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

		public Brush FilterButtonAppliedBrush
		{
			get
			{
				return SystemColors.ControlDarkBrush;
			}
		}

		public Brush PlusMinusButtonBackground
		{
			get
			{
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8C8C8"), 0.0),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF323232"), 1.0)
				});
				// Both points share x = 0.569377, so the gradient is vertical; the y values sit
				// just past 0 and 1, spanning about the full height.
				linearGradientBrush.StartPoint = new Point(0.569377, 3.01722E-05);
				linearGradientBrush.EndPoint = new Point(0.569377, 1.00003);
				return linearGradientBrush;
			}
		}

		public Brush PlusMinusButtonForeground
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
			}
		}

		public Brush PlusMinusButtonBorderBrush
		{
			get
			{
				return new SolidColorBrush(Colors.Transparent);
			}
		}

		public Brush DragDropIndicatorBrush
		{
			get
			{
				// The drag indicator follows the filter button's inner brush, so changing that
				// getter changes both.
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

		public Brush HoveringRecordCellBackground
		{
			get
			{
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

		public Brush HeaderOptionsHoverBackground
		{
			get
			{
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1F65A9"), 0.009),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF144691"), 0.991)
				});
				linearGradientBrush.StartPoint = new Point(0.5, 0.0);
				linearGradientBrush.EndPoint = new Point(0.5, 1.0);
				return linearGradientBrush;
			}
		}

		public Brush HeaderOptionsCheckedBackground
		{
			get
			{
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
				{
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF1F62A7"), 0.051),
					new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF154792"), 0.987)
				});
				linearGradientBrush.StartPoint = new Point(0.5, 0.0);
				linearGradientBrush.EndPoint = new Point(0.5, 1.0);
				return linearGradientBrush;
			}
		}

		public Brush HeaderOptionsBorderBrush
		{
			get
			{
				return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF628CB6"));
			}
		}

		public Brush RowBackground
		{
			get
			{
				// Lazily created on first read; later reads return the same cached instance, so
				// edits to it persist across reads.
				if (rowBackground == null)
				{
					rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
				}
				return rowBackground;
			}
		}

		public Brush AlternateRowBackground
		{
			get
			{
				if (alternateRowBackground == null)
				{
					// Defaults to the very same instance as RowBackground. The private field is
					// assigned nowhere else, so alternate rows always share the plain row brush.
					alternateRowBackground = RowBackground;
				}
				return alternateRowBackground;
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
				// The grid's outer frame uses the system window-frame brush at a uniform thickness
				// of 1.
				return SystemColors.WindowFrameBrush;
			}
		}

		public Thickness GridBorderThickness
		{
			get
			{
				return new Thickness(1.0);
			}
		}

		/// <summary>
		/// Cache for RowBackground; null until that property is first read.
		/// </summary>
		private Brush rowBackground;

		/// <summary>
		/// Cache for AlternateRowBackground; after the first read it holds the same reference as
		/// rowBackground.
		/// </summary>
		private Brush alternateRowBackground;
	}
}
