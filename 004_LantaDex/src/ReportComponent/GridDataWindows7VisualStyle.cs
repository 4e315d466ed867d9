/*
 * Supplies a fixed set of colors, gradients, pens, margins and fonts that the grid control reads
 * through the IGridDataVisualStyle and IGridDataNestedVisualStyle contracts. Colors are written as
 * hex strings, turned into Color or Brush values by GridUtil.GetXamlConvertedValue, and then
 * wrapped in solid or linear gradient brushes. Most getters build a new object on each read, so a
 * caller can hold or alter a result without touching later reads. The exceptions are RowBackground
 * and AlternateRowBackground, which cache one instance in a field, and the shared Brushes,
 * SystemColors and GridFontInfo.Default values. Many members forward to others, so changing a base
 * member such as HeaderBackgroundBrush or ValueFont also changes its aliases.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Apart from the two lazily cached row brushes, the class keeps no state, so members can be
    /// read in any order and give the same values each time.
    /// </summary>
    public class GridDataWindows7VisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Row headers reuse the column header gradient. HeaderBackgroundBrush builds a new
        /// LinearGradientBrush on every call, so each read here also returns a fresh gradient.
        /// </summary>
        public Brush RowHeaderBackground => HeaderBackgroundBrush;

        public Brush HoveringRecordCellForeground => ValueForegroundBrush;

        /// <summary>
        /// A new black SolidColorBrush is created on each read. HighlightSelectionForeground and
        /// CurrentCellSelectionForeground both route through here, so each of them gets its own
        /// instance.
        /// </summary>
        public Brush InBuiltBlackBrush => new SolidColorBrush(Colors.Black);

        public Brush HoveringGroupCaptionCellBackground => Brushes.Transparent;

        /// <summary>
        /// The expanded plus/minus button looks the same as the normal one, because all three
        /// expanded members forward to the PlusMinusButton* members.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground => PlusMinusButtonBackground;

        public Brush PlusMinusExpandedButtonBorderBrush => PlusMinusButtonBorderBrush;

        public Brush PlusMinusExpandedButtonForeground => PlusMinusButtonForeground;

        public Brush PlusMinusHoverButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));

        /// <summary>
        /// Border and fill call the same getter, so the hover button shows no separate outline.
        /// Each call still yields a distinct brush object.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush => PlusMinusHoverButtonBackground;

        public Brush PlusMinusHoverButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));

        /// <summary>
        /// The selected-caption button uses one hex value for both background and foreground, and a
        /// separate value for the border.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));

        public Brush PlusMinusCaptionSelectedButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF252525"));

        public Brush PlusMinusCaptionSelectedButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF595959"));

        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Offsets 0 and 1 span the whole axis, so the blend runs from the first color to
                // the second across the span between StartPoint and EndPoint.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEEF4FA"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1EBF9"), 1)
                });
                // Points are relative to the painted area. The axis starts about a tenth of the
                // way down, so the top 10.1% is padded solid with the first stop's color before
                // the blend begins.
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // Stops at 0.028 and 0.03 are only 0.002 apart, which renders as a near-hard edge
                // between the first two colors. Past the last stop at 0.523 the color is padded,
                // so roughly the lower half of the axis is one flat color.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBAC9DB"), 0.028),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC9D4E4"), 0.03),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE1EBF5"), 0.136),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFCFDBEC"), 0.523)
                });
                // The axis is almost vertical: x moves only from 0.814 to 0.821 while y runs from
                // 0.041 to 0.904, so the color bands lie close to horizontal.
                brush.StartPoint = new Point(0.814, 0.041);
                brush.EndPoint = new Point(0.821, 0.904);
                return brush;
            }
        }

        public Brush HeaderOptionsBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF849DBD"));

        /// <summary>
        /// Backing field for RowBackground; it stays null until the first read.
        /// </summary>
        Brush rowBackground;
        public Brush RowBackground
        {
            get
            {
                // After the first read, every read returns this same SolidColorBrush, so a caller
                // that changes its Color changes the row background for all later readers. The
                // brush is not frozen, so under WPF threading rules it belongs to the thread that
                // first read it.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return rowBackground;
            }
        }

        /// <summary>
        /// Uses the same lazy pattern as rowBackground and the same hex value, so normal and
        /// alternate rows get an identical fill from this style.
        /// </summary>
        Brush alternateRowBackground;
        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }
                return alternateRowBackground;
            }
        }

        /// <summary>
        /// Only the Left pen is assigned; this initializer leaves the other sides of
        /// CellBordersInfo unset.
        /// </summary>
        public GridControl.CellBordersInfo TopLeftCellHeaderCellBorder => new GridControl.CellBordersInfo()
        {
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 1)
        };

        /// <summary>
        /// Nested headers draw with the value-cell borders, which are four 0.25-wide pens, rather
        /// than with HeaderCellBorders.
        /// </summary>
        public GridControl.CellBordersInfo NestedHeaderCellBorder => ValueCellBorders;

        public GridControl.CellBordersInfo FirstHeaderColumnBorder => new GridControl.CellBordersInfo()
        {
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFEDEDED")), 1)
        };

        public GridControl.CellBordersInfo LastHeaderColumnBorder => new GridControl.CellBordersInfo()
        {
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 1)
        };

        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Stops at 0.515 and 0.52 sit only 0.005 apart, giving a sharp split just below
                // the middle. The top 9.9% is solid in the first color, the fill blends to the
                // second color by 51.5%, and then it jumps to the third color, which fills the
                // rest.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5FAFF"), 0.099),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6F0FA"), 0.515),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCE6F4"), 0.52)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HeaderForegroundBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2A447F"));

        /// <summary>
        /// Has the same stops and axis as HeaderBackgroundBrush but is built separately, so the
        /// filter popup matches the header while editing one does not change the other.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5FAFF"), 0.099),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6F0FA"), 0.515),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCE6F4"), 0.52)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF2A447F"));

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF5FAFF"), 0.099),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE6F0FA"), 0.515),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDCE6F4"), 0.52)
                });
                // Uses the same stops as HeaderBackgroundBrush, but the axis spans y 0.101 to
                // 0.922, which compresses the gradient. For example, stop 0.515 lands at 0.101 +
                // 0.515 × 0.821 ≈ 0.524 of the height, and past about 0.528 the last color holds.
                brush.StartPoint = new Point(0.994, 0.101);
                brush.EndPoint = new Point(0.994, 0.922);
                return brush;
            }
        }

        public Brush HeaderHoverForegroundBrush => HeaderForegroundBrush;

        public GridControl.CellBordersInfo HeaderCellBorders => new GridControl.CellBordersInfo()
        {
            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF839CBC")), 0.25),
            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF839CBC")), 0.25),
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF839CBC")), 0.25)
        };

        public GridFontInfo HeaderFont => GridFontInfo.Default;

        /// <summary>
        /// Header text is inset by 3 on each side; Top and Bottom are not assigned here.
        /// </summary>
        public GridControl.CellMarginsInfo HeaderTextMargins => new GridControl.CellMarginsInfo()
        {
            Left = 3,
            Right = 3
        };

        /// <summary>
        /// All four sides get 0.25-wide pens in the same hex value, and each read creates four new
        /// pens and four new brushes.
        /// </summary>
        public GridControl.CellBordersInfo ValueCellBorders => new GridControl.CellBordersInfo()
        {
            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25),
            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25),
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25),
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3")), 0.25)
        };

        /// <summary>
        /// This value is converted straight to a Brush instead of being wrapped from a Color as
        /// elsewhere. HoveringRecordCellForeground forwards here, so hovered cells keep the normal
        /// text color.
        /// </summary>
        public Brush ValueForegroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#FF6C6D6F");

        /// <summary>
        /// Brushes.White is the predefined WPF brush, which is frozen, so unlike the
        /// SolidColorBrush members here it cannot be modified by callers.
        /// </summary>
        public Brush ValueBackgroundBrush => Brushes.White;


        public GridControl.CellMarginsInfo ValueTextMargins => new GridControl.CellMarginsInfo()
        {
            Left = 4
        };

        public GridFontInfo ValueFont => GridFontInfo.Default;

        public Brush SortWidgetBrush => GridUtil.GetXamlConvertedValue<Brush>("#FF849DBD");


        /// <summary>
        /// Has the same three stops and vertical axis as HighlightBrush. The 0.798 stop puts the
        /// first blend over the top four-fifths and a short second blend over the bottom fifth.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {

                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFAFBFD"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDF4FD"), 0.798),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F7FE"), 1)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFAFBFD"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEDF4FD"), 0.798),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F7FE"), 1)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush GroupAreaBackgroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFF4F4F5");

        public Brush GroupAreaForegroundBrush => GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");

        public GridFontInfo GroupHeaderFont => HeaderFont;

        public GridControl.CellBordersInfo GroupCellBorders => new GridControl.CellBordersInfo()
        {
            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2),
            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2),
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2),
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF829BBB")), 0.2)
        };

        /// <summary>
        /// Thickness(1, 1, 2, 2) means left 1, top 1, right 2 and bottom 2, so the right and bottom
        /// margins are twice the others.
        /// </summary>
        public GridControl.CellMarginsInfo GroupCellBorderMargins => new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2));

        public Brush SummaryCaptionBackground => GridUtil.GetXamlConvertedValue<Brush>("#FFF1F1F6");

        public Brush SummaryRowBackground => GridUtil.GetXamlConvertedValue<Brush>("#FFE8EEF7");

        public Brush SummaryCaptionForeground => GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");

        public GridFontInfo SummaryCaptionFont => ValueFont;

        public Brush SummaryRowForeground => GridUtil.GetXamlConvertedValue<Brush>("#FF1E395B");

        public GridFontInfo SummaryRowFont => ValueFont;

        /// <summary>
        /// Selected row headers get the same gradient as unselected ones, because both forward to
        /// HeaderBackgroundBrush.
        /// </summary>
        public Brush RowHeaderSelectionBackground => HeaderBackgroundBrush;

        public Brush RowHeaderForeground => Brushes.Gray;

        public Brush HeaderInnerBorder => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3E3E3"));

        /// <summary>
        /// Thickness order is left, top, right, bottom, which gives half-width side lines, no top
        /// line and a 1-wide bottom line.
        /// </summary>
        public Thickness HeaderInnerBorderThickness => new Thickness(0.5, 0, 0.5, 1);

        public Brush CurrentCellBorderBrush => GridUtil.GetXamlConvertedValue<Brush>("#FF7DA2CE");

        /// <summary>
        /// This width is used together with CurrentCellBorderBrush and is half the 1 used for
        /// GridBorderThickness.
        /// </summary>
        public double CurrentCellBorderWidth => 0.5;

        public Brush HighlightSelectionBackground
        {
            get
            {
                // Both stops are inset from the ends (0.07 and 0.9), so the top 7% and bottom 10%
                // are solid. CurrentCellSelectionBackground builds the same gradient on its own.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAF3FE"), 0.07),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD0E5FE"), 0.9)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush HighlightSelectionForeground => InBuiltBlackBrush;

        public Brush ColumnOptionsPopupBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFF4F4F5"));

        public Brush ColumnOptionsPopupForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));

        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"),0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"),1),
                });
                // Uses the same colors as FilterButtonInnerBrush, and its axis matches that brush
                // to within float rounding (0.360000014305115 against 0.36). The axis runs down
                // and slightly to the right.
                brush.StartPoint = new Point(0.360000014305115, 0.0740000009536743);
                brush.EndPoint = new Point(0.658999979496002, 0.939000010490417);
                return brush;
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                // Has the same stops and axis as FilterButtonOuterBrush, but the two are built
                // independently.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8F93A0"),0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF464B5C"),1),
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// Built from byte components through Color.FromArgb instead of a hex string; alpha 255
        /// makes it fully opaque.
        /// </summary>
        public Brush ColumnOptionsCloseButtonBrush => new SolidColorBrush(Color.FromArgb(255, 141, 154, 183));

        public Brush FilterButtonInnerBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"),0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"),1),
                });
                brush.StartPoint = new Point(0.36, 0.074);
                brush.EndPoint = new Point(0.659, 0.939);
                return brush;
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8F93A0"),0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF464B5C"),1),
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// This hex string and the next have six digits instead of eight, so the alpha they get
        /// depends on how GridUtil.GetXamlConvertedValue reads them.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#898989");

        public Brush FilterButtonHoverOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#000019");

        /// <summary>
        /// Taken from SystemColors, so this brush follows the system color scheme, while the other
        /// members use literal values or predefined Brushes.
        /// </summary>
        public Brush FilterButtonAppliedBrush => SystemColors.ControlDarkBrush;

        public Brush PlusMinusButtonBackground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF827E7E"));

        public Brush PlusMinusButtonForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));

        public Brush PlusMinusButtonBorderBrush => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFA8A8A8"));

        /// <summary>
        /// The drag-drop indicator reuses the filter button's inner gradient, so each read yields a
        /// new gradient with that brush's diagonal axis.
        /// </summary>
        public Brush DragDropIndicatorBrush => FilterButtonInnerBrush;

        public Brush DragDropIndicatorOuterBrush => Brushes.Gray;

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // Both stops share one hex value, so this LinearGradientBrush paints a single
                // uniform color. A gradient would only show if the two stops were given different
                // values.
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6F7F7"),0.072),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF6F7F7"),0.928),
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush GroupCaptionSelectionForeground => new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E395B"));

        /// <summary>
        /// Same stops and axis as HighlightSelectionBackground. The current cell and highlighted
        /// selection look alike, but each read is a separate brush.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection()
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAF3FE"),0.07),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD0E5FE"),0.9),
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush CurrentCellSelectionForeground => InBuiltBlackBrush;

        public Brush GridBorderBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFE2E2E2");

        /// <summary>
        /// A uniform 1 on all four sides of the grid outline, drawn with GridBorderBrush.
        /// </summary>
        public Thickness GridBorderThickness => new Thickness(1);
    }
}
