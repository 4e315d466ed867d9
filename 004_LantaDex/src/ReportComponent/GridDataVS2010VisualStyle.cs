using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Collections.Generic;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
	/// <summary>
	/// This class has default setting of Grid_Control control and it has values for different property.
	/// </summary>
	public class GridDataVS2010VisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
	{
        /// <summary>
        /// Get Cell Row Header Background
        /// </summary>
		public Brush RowHeaderBackground
		{
			get { return HeaderBackgroundBrush; }
		}

        /// <summary>
        /// Gets Hovering Record Cell Foreground
        /// </summary>
		public Brush HoveringRecordCellForeground
		{
			get { return ValueForegroundBrush; }
		}

        /// <summary>
        /// Gets In Built Black Brush
        /// </summary>
		public Brush InBuiltBlackBrush
		{
			// A new unfrozen brush on every read. FilterPopupForegroundBrush instead uses
			// Brushes.Black, a single shared frozen instance. Callers may modify this result
			// without affecting other reads, but two reads never compare equal by reference.
			get { return new SolidColorBrush(Colors.Black); }
		}

        /// <summary>
        /// Gets Hovering Group Caption CellBackground
        /// </summary>
		public Brush HoveringGroupCaptionCellBackground
		{
			// Brushes.Transparent is a shared frozen brush, and modifying it throws
			// InvalidOperationException. A caller that needs a mutable brush must clone it.
			get { return Brushes.Transparent; }
		}

        /// <summary>
        /// Gets Plus Minus Expanded Button background
        /// </summary>
		public Brush PlusMinusExpandedButtonBackground
		{
			get { return PlusMinusButtonBackground; }
		}

        /// <summary>
        /// Gets Plus Minus Expanded Button Border
        /// </summary>
		public Brush PlusMinusExpandedButtonBorderBrush
		{
			get { return PlusMinusButtonBorderBrush; }
		}

        /// <summary>
        /// Gets PlusMinus Expanded Button Foreground
        /// </summary>
		public Brush PlusMinusExpandedButtonForeground
		{
			get { return PlusMinusButtonForeground; }
		}

        /// <summary>
        /// Gets PlusMinus Hover Button Background
        /// </summary>
		public Brush PlusMinusHoverButtonBackground
		{
			// A vertical gradient running top to bottom. The stops at 0.0–0.01 and 0.958–1.0 form
			// thin edge bands. On a 20-unit button the top blend spans 0.2 units and the closing
			// band about 0.84 units, while the run from 0.484 to 0.958 holds one color.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAEB3B8"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0EEE7"), 0.01), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.042), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.422), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.484), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.958), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF293955"), 0.99), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF47566E"), 1.0) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets PlusMinus Hover Button BorderBrush
        /// </summary>
		public Brush PlusMinusHoverButtonBorderBrush
		{
			get { return PlusMinusButtonBackground; }
		}

        /// <summary>
        /// Gets PlusMinus Hover Button Foreground
        /// </summary>
		public Brush PlusMinusHoverButtonForeground
		{
			// Same stops and direction as PlusMinusHoverButtonBackground but written out
			// separately, so a change to one is not carried to the other.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFAEB3B8"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0EEE7"), 0.01), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.042), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.422), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.484), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.958), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF293955"), 0.99), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF47566E"), 1.0) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets PlusMinus Selected Button Background
        /// </summary>
		public Brush PlusMinusCaptionSelectedButtonBackground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D")); }
		}

        /// <summary>
        /// Gets PlusMinus Selected Button BorderBrush
        /// </summary>
		public Brush PlusMinusCaptionSelectedButtonBorderBrush
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D")); }
		}

        /// <summary>
        /// Gets PlusMinus Selected Button Foreground
        /// </summary>
		public Brush PlusMinusCaptionSelectedButtonForeground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1A283D")); }
		}

        /// <summary>
        /// Gets HeaderOptionsHover Background
        /// </summary>
		public Brush HeaderOptionsHoverBackground
		{
			// Same stops as HeaderHoverBackgroundBrush, kept as separate literals. The last stop
			// is at 0.551, so under Pad spread the lower 44.9 percent of the area is flat in that
			// stop's color.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB3B8BF"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE5E5E1"), 0.01), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBF2"), 0.02), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.459), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.551) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets HeaderOptionsChecked Background
        /// </summary>
		public Brush HeaderOptionsCheckedBackground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6")); }
		}

        /// <summary>
        /// Gets HeaderOptions BorderBrush
        /// </summary>
		public Brush HeaderOptionsBorderBrush
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE4C365")); }
		}
		private Brush rowBackground;

        /// <summary>
        /// Gets Row Background
        /// </summary>
		public Brush RowBackground
		{
			get
			{
				// Only this brush and AlternateRowBackground are cached. Every other member builds
				// a new object on each read. This one is created on first read and then shared by
				// all callers, so a caller that changes it changes every row using it. As an
				// unfrozen WPF object it can only be used from the thread that first read it.
				if (rowBackground == null)
				{
					rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
				}
				return rowBackground;
			}
		}
		private Brush alternateRowBackground;

        /// <summary>
        /// Gets Alternate Row Background
        /// </summary>
		public Brush AlternateRowBackground
		{
			get
			{
				// Cached like RowBackground but in its own field, so the two are always separate
				// instances. Changing one never changes the other, even though both start as the
				// same white.
				if (alternateRowBackground == null)
				{
					alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
				}
				return alternateRowBackground;
			}
		}

        /// <summary>
        /// Gets Header Inner Border
        /// </summary>
		public Brush HeaderInnerBorder
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")); }
		}

        /// <summary>
        /// Gets Header Inner BorderThickness
        /// </summary>
		public Thickness HeaderInnerBorderThickness
		{
			// Thickness arguments are left, top, right, bottom: half a unit on the sides, a
			// quarter on top and a full unit at the bottom.
			get { return new Thickness(0.5, 0.25, 0.5, 1); }
		}

        /// <summary>
        /// Gets Header Background Brush
        /// </summary>
		public Brush HeaderBackgroundBrush
		{
			// The stops start at 0.225 and end at 0.885, and the default Pad spread fills the area
			// outside them with the end colors. On a 24-unit header the top 5.4 units are flat in
			// the first color and the last 2.76 units are flat in the second, leaving a blend over
			// the middle 15.84.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4A5D80"), 0.225), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3E5378"), 0.885) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets Header Foreground Brush
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
        }

        /// <summary>
        /// Gets Filter Popup Background Brush 
        /// </summary>
		public Brush FilterPopupBackgroundBrush
		{
            // Same gradient as HeaderBackgroundBrush but built as its own literal, so changing the
            // header does not change this popup.
            get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF4A5D80"), 0.225), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3E5378"), 0.885) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets Filter Popup Foreground Brush
        /// </summary>
        public Brush FilterPopupForegroundBrush
		{
			// A shared frozen brush that cannot be modified, unlike the per-read
			// InBuiltBlackBrush.
			get { return Brushes.Black; }
		}

        /// <summary>
        /// Gets Header Hover Background Brush
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
		{
			// Same gradient as HeaderOptionsHoverBackground; edit both to keep them matching.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB3B8BF"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE5E5E1"), 0.01), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBF2"), 0.02), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF4D0"), 0.459), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE8A6"), 0.551) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets Header Hover Foreground Brush
        /// </summary>
		public Brush HeaderHoverForegroundBrush
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000")); }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the Sort Widget in Header of a Grid control
		/// </summary>
		public Brush SortWidgetBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFFFF"); }
		}

        /// <summary>
		/// Gets the value font information for drawing the cell value of a Grid control
        /// </summary>
		public GridFontInfo ValueFont
		{
			get
			{
				return new GridFontInfo
				{
					FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
					FontSize = 12,
					FontStretch = System.Windows.FontStretches.Normal,
					FontStyle = System.Windows.FontStyles.Normal,
					FontWeight = FontWeights.Regular,
					TextDecorations = null,
					Orientation = System.Windows.Controls.Orientation.Horizontal
				};
			}
		}

        /// <summary>
        /// Gets the brush to be used for drawing the background of a Hovering Record Cell
        /// of a Grid control
        /// </summary>
		public Brush HoveringRecordCellBackground
		{
			// The stops at 0.485 and 0.491 are only 0.006 apart, which gives a near-hard split at
			// mid-height. On a 22-unit row the change happens over about 0.13 units. Above 0.064
			// the area is flat in the first color.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEF"), 0.064), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF3CF"), 0.485), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFECB5"), 0.491) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets the brush to be used for drawing the background of a Highlight Cell
        /// of a Grid control
        /// </summary>
		public Brush HighlightBrush
		{
			// Same gradient as HoveringRecordCellBackground, built separately.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFBEF"), 0.064), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF3CF"), 0.485), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFECB5"), 0.491) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
        /// Gets the brush to be used for drawing the background of Group Area
        /// of a Grid control
        /// </summary>
		public Brush GroupAreaBackgroundBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FF9CAAC1"); }
		}

        /// <summary>
        /// Gets the borders of the Header cell
        /// of a Grid control
        /// </summary>
		public CellBordersInfo HeaderCellBorders
		{
			get
			{
				// Each side gets its own pen and brush, so one side can be changed without
				// touching the others. All four are 0.3 units wide; at 96 DPI that is under a
				// third of a pixel, so WPF anti-aliases them rather than drawing a solid line.
				return new CellBordersInfo
				{
					Left = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), Thickness = 0.3 },
					Top = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), Thickness = 0.3 },
					Bottom = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), Thickness = 0.3 },
					Right = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8495A9")), Thickness = 0.3 }
				};
			}
		}

        /// <summary>
		/// Gets the header font information for drawing the text of a Header cell of a Grid control
        /// </summary>
		public GridFontInfo HeaderFont
		{
			get
			{
				// FontWeight is not set here, unlike ValueFont, so the weight comes from the
				// "Segoe UI Semibold" family together with GridFontInfo's default.
				return new GridFontInfo
				{
					FontFamily = new System.Windows.Media.FontFamily("Segoe UI Semibold"),
					FontSize = 12,
					FontStretch = System.Windows.FontStretches.Normal,
					FontStyle = System.Windows.FontStyles.Normal,
					TextDecorations = null,
					Orientation = System.Windows.Controls.Orientation.Horizontal
				};
			}
		}

        /// <summary>
		/// Gets the cell borders to be used for drawing the borders of the Value cells of a Grid control
        /// </summary>
		public CellBordersInfo ValueCellBorders
		{
			get
			{
				// At 0.18 units these are thinner than the header's 0.3, so value grid lines
				// render fainter than header lines.
				return new CellBordersInfo
				{
					Top = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")), Thickness = 0.18 },
					Bottom = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")), Thickness = 0.18 },
					Left = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")), Thickness = 0.18 },
					Right = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")), Thickness = 0.18 }
				};
			}
		}

        /// <summary>
		/// Gets the brush for drawing the foreground of the Value cell of a Grid control
        /// </summary>
		public Brush ValueForegroundBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FF1B293E"); }
		}

        #region IGridDataNestedVisualStyle Members

        /// <summary>
        /// Gets the font information of the group header
        /// </summary>
		public GridFontInfo GroupHeaderFont
		{
			// Each read is a new GridFontInfo from HeaderFont, so changes to the header font carry
			// over to group headers.
			get { return HeaderFont; }
		}

        /// <summary>
        /// Gets the cell borders of the group cell
        /// </summary>
		public CellBordersInfo GroupCellBorders
		{
			// Each read builds new pens through HeaderCellBorders, so group cells follow header
			// border color and width.
			get { return HeaderCellBorders; }
		}

        /// <summary>
        /// Gets the cell border margins of the group cell
        /// </summary>
		public CellMarginsInfo GroupCellBorderMargins
		{
			// Thickness arguments are left 1, top 1, right 2, bottom 2.
			get { return new CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
		}

        /// <summary>
        /// Gets the brush for drawing the background of the Value cell of a Grid control
        /// </summary>
		public Brush ValueBackgroundBrush
		{
			// A shared frozen brush; modifying it throws InvalidOperationException.
			get { return Brushes.White; }
		}
        #endregion

        /// <summary>
		/// Gets the header text margin information for a Header cell of a Grid control
        /// </summary>
		public CellMarginsInfo HeaderTextMargins
		{
			// Only Left is set; the other sides keep CellMarginsInfo's defaults. Header text is
			// inset 12 units, against 4 for value text.
			get { return new CellMarginsInfo { Left = 12 }; }
		}

        /// <summary>
        /// Gets the value text margin information for Value cell(s) of a Grid control
        /// </summary>
		public CellMarginsInfo ValueTextMargins
		{
			get { return new CellMarginsInfo { Left = 4 }; }
		}

        #region IGridDataNestedVisualStyle members

        /// <summary>
		/// Gets the brush to be used for drawing the background of the Summary caption cells of a Grid control
        /// </summary>
		public Brush SummaryCaptionBackground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFBCC7D8")); }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the background of the Summary Row in the Summary fixed area of a Grid control
        /// </summary>
		public Brush SummaryRowBackground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFEECA6")); }
		}

        /// <summary>
        /// Gets the brush to be used for drawing the foreground of the Summary caption cells of a Grid control
        /// </summary>
		public Brush SummaryCaptionForeground
		{
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2C367E")); }
		}

        /// <summary>
		/// Gets the font information of the text of the Summary caption cells of a Grid control
        /// </summary>
		public GridFontInfo SummaryCaptionFont
		{
			// Returns ValueFont, so changes there also apply to summary captions; each read is a
			// new GridFontInfo.
			get { return ValueFont; }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the foreground of the Summary Row in the Summary fixed area of a Grid control
        /// </summary>
		public Brush SummaryRowForeground
		{
			get { return InBuiltBlackBrush; }
		}

        /// <summary>
        /// Gets the font information of the Summary Row of the Summary fixed area of a Grid control
        /// </summary>
		public GridFontInfo SummaryRowFont
		{
			get
			{
				// Same family and size as ValueFont but built separately and without FontWeight,
				// so editing ValueFont does not change summary rows.
				return new GridFontInfo
				{
					FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
					FontSize = 12,
					FontStretch = System.Windows.FontStretches.Normal,
					FontStyle = System.Windows.FontStyles.Normal,
					TextDecorations = null,
					Orientation = System.Windows.Controls.Orientation.Horizontal
				};
			}
		}

        /// <summary>
		/// Gets the brush to be used for drawing the background of the Row Header of an active/selected record of a Grid control
        /// </summary>
		public Brush RowHeaderSelectionBackground
		{
			get { return HeaderBackgroundBrush; }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the foreground of the Row Header of an active/selected record of a Grid control
        /// </summary>
		public Brush RowHeaderForeground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFCED4DD")); }
		}

        /// <summary>
		/// Gets the border brush used for the Current Cell indication of a Grid control
        /// </summary>
		public Brush CurrentCellBorderBrush
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE9C256")); }
		}

        /// <summary>
		/// Gets the border thickness used for the Current Cell indication of a Grid control
        /// </summary>
		public double CurrentCellBorderWidth
		{
			// Half a unit, thinner than the 1-unit grid border.
			get { return 0.5; }
		}

        /// <summary>
		/// Gets the background brush to be used for drawing the background of a selected cell within the selected cell region of a Grid control.
		/// This background brush is used if the Grid control doesn't have the input focus currently 
        /// </summary>
		public Brush HighlightSelectionBackground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE9ECEE")); }
		}

        /// <summary>
		/// Gets the foreground brush to be used for drawing the foreground of a selected cell within the selected cell region of a Grid control.
		/// This foreground brush is used if the Grid control doesn't have the input focus currently.
        /// </summary>
		public Brush HighlightSelectionForeground
		{
			get { return InBuiltBlackBrush; }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the background of the ColumnOptionsPopup object of a Grid control
        /// </summary>
		public Brush ColumnOptionsPopupBackground
		{
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE9ECEE"), 0.012), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD0D7E2"), 0.998), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9BA7B7"), 1.0) })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) }; }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the foreground of the ColumnOptionsPopup object of a Grid control
        /// </summary>
		public Brush ColumnOptionsPopupForeground
		{
			get { return InBuiltBlackBrush; }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the background of the ColumnOptions opening button of a Grid control
        /// </summary>
		public Brush ColumnOptionsButtonBackground
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
		}

        /// <summary>
		/// Gets the border brush to be used for drawing the border of the ColumnOptions opening button of a Grid control
        /// </summary>
		public Brush ColumnOptionsButtonBorderBrush
		{
			// The axis runs only from y 0.196 to y 0.762, drifting slightly in x from 0.388 to
			// 0.394. It is therefore tilted a fraction off vertical, and the areas above and below
			// are padded flat with the end colors. FilterButtonOuterBrush has the same values,
			// built separately.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFADADAD"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF838383"), 1.0) })) { StartPoint = new Point(0.388, 0.196), EndPoint = new Point(0.394, 0.762) }; }
		}

        /// <summary>
		/// Gets the brush to be used for drawing the close button style within the ColumnOptionsPopup of a Grid control
        /// </summary>
		public Brush ColumnOptionsCloseButtonBrush
		{
			// Six hex digits with no alpha pair, unlike the eight-digit values elsewhere in this
			// class.
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF"); }
		}
        
        /// <summary>
        /// Gets the brush for drawing the inner border of the Filter button of a Grid control
        /// </summary>
		public Brush FilterButtonInnerBrush
		{
			get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF")); }
		}

        /// <summary>
        /// Gets the brush for drawing the outer border of the Filter button of a Grid control
        /// </summary>
        public Brush FilterButtonOuterBrush
		{
			// Same values as ColumnOptionsButtonBorderBrush; edit both to keep them matching.
			get { return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFADADAD"), 0.0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF838383"), 1.0) })) { StartPoint = new Point(0.388, 0.196), EndPoint = new Point(0.394, 0.762) }; }
		}

        /// <summary>
        /// Gets the brush for drawing the background of the Plus Minus button of a Grid control
        /// </summary>
		public Brush PlusMinusButtonBackground
		{
			// Returns the header gradient, so editing HeaderBackgroundBrush also changes
			// RowHeaderBackground, RowHeaderSelectionBackground, this brush,
			// PlusMinusExpandedButtonBackground and PlusMinusHoverButtonBorderBrush.
			get { return HeaderBackgroundBrush; }
		}

        /// <summary>
        /// Gets the brush for drawing the foreground of the Plus Minus button of a Grid control
        /// </summary>
		public Brush PlusMinusButtonForeground
		{
			// Editing HeaderForegroundBrush also changes PlusMinusExpandedButtonForeground through
			// this member.
			get { return HeaderForegroundBrush; }
		}

        /// <summary>
        /// Gets the brush for drawing the border of the Plus Minus button of a Grid control
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
		{
			// Editing HeaderInnerBorder also changes PlusMinusExpandedButtonBorderBrush through
			// this member.
			get { return HeaderInnerBorder; }
		}

        /// <summary>
		/// Gets the brush for drawing the inner border of the Filter button when the mouse is hovered over the Filter button of a Grid control
        /// </summary>
		public Brush FilterButtonHoverInnerBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FF323C4F"); }
		}

        /// <summary>
		/// Gets the brush for drawing the outer border of the Filter button when the mouse is hovered over the Filter button of a Grid control
        /// </summary>
		public Brush FilterButtonHoverOuterBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FF323C4F"); }
		}

        /// <summary>
        /// Gets the brush for drawing the foreground of the Group Area of a Grid control
        /// </summary>
		public Brush GroupAreaForegroundBrush
		{
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF000000"); }
        }

		/// <summary>
		/// Gets the brush for drawing the background of the Filter button of a Grid control when a filter is applied using the Filter button
		/// </summary>
		public Brush FilterButtonAppliedBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FF4B5975"); }
		}

        /// <summary>
        /// Gets the style of the border of the cell area of a cell in the top left
        /// corner of Grid control.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
		{
			get
			{
				// Only Left is assigned; the other sides keep whatever CellBordersInfo starts
				// with.
				return new CellBordersInfo
				{
					Left = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")), Thickness = 1 }
				};
			}
		}

		/// <summary>
		/// Gets the cell border of the nested header of the faying ColumnChooser column of a Grid control
		/// </summary>
		public CellBordersInfo NestedHeaderCellBorder
		{
            // Reuses ValueCellBorders, so nested headers follow the 0.18-unit value-cell lines.
            get { return ValueCellBorders; }
		}

		/// <summary>
		/// Gets the first column header border
		/// </summary>
		public CellBordersInfo FirstHeaderColumnBorder
		{
			// Only the left edge is set, in a different color from the right edge in
			// LastHeaderColumnBorder.
			get { return new CellBordersInfo { Left = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFCECECE")), Thickness = 1 } }; }
		}

		/// <summary>
		/// Gets the last column header border
		/// </summary>
		public CellBordersInfo LastHeaderColumnBorder
		{
			get { return new CellBordersInfo { Right = new Pen { Brush = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8591A2")), Thickness = 1 } }; }
		}

		/// <summary>
		/// Gets the visual style of the Drag and Drop Indicator
		/// </summary>
		public Brush DragDropIndicatorBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FFD6DFF2"); }
		}

		/// <summary>
		/// Gets the visual style of the Drag and Drop Indicator outer border
		/// </summary>
		public Brush DragDropIndicatorOuterBrush
		{
			// A shared frozen brush; modifying it throws InvalidOperationException.
			get { return Brushes.Gray; }
		}

		/// <summary>
		/// Gets the style of the background of a Group Caption element of a nested Grid control that is
		/// selected
		/// </summary>
		public Brush GroupCaptionSelectionBackground
		{
			get
			{
				// The last stop is at 0.584, so the lower 41.6 percent of the caption is flat in
				// that color.
				return new LinearGradientBrush(new GradientStopCollection(new List<GradientStop> 
                { 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFAEF"), 0.0), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEF3CF"), 0.416), 
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEE7A5"), 0.584)
                })) { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };
			}
		}

		/// <summary>
		/// Gets the style of the foreground of a Group Caption element of a nested Grid control that is
		/// selected.
		/// </summary>
		public Brush GroupCaptionSelectionForeground
		{
			get { return InBuiltBlackBrush; }
		}

		/// <summary>
		/// Gets the style of the background of the current cell of a Grid control when the Grid control has
		/// the focus (selected)
		/// </summary>
		public Brush CurrentCellSelectionBackground
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FFF5E9C5"); }
		}

        /// <summary>
        /// Gets the style of the foreground of the current cell of a Grid control when the Grid
        /// control has the focus (selected).
        /// </summary>
		public Brush CurrentCellSelectionForeground
		{
			get { return InBuiltBlackBrush; }
		}

		/// <summary>
		/// Gets the style of the border of the Grid control
		/// </summary>
		public Brush GridBorderBrush
		{
			get { return GridUtil.GetXamlConvertedValue<Brush>("#FF8591A2"); }
		}

		/// <summary>
		/// Gets the thickness of the border of the Grid control
		/// </summary>
		public Thickness GridBorderThickness
		{
			// Uniform 1 unit on all four sides.
			get { return new Thickness(1); }
		}
		#endregion
	}
}
