using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Visual style for legacy glassy green colro scheme
    /// </summary>
    public class GridDataLegacyGlassyGreenVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Two row brushes are cached here on first read and never reset, so RowBackground and
        /// AlternateRowBackground return one instance for the life of this object. Every other
        /// getter builds a new brush, pen or font on each call, so two reads never return the same
        /// reference. Brushes made here are unfrozen, and WPF lets only the thread that created one
        /// use it; the cached pair stay tied to the thread of their first reader.
        /// </summary>
        private Brush rowBackground;
        private Brush alternateRowBackground;

        /// <summary>
        /// Gets the row header background.
        /// </summary>
        /// <value>The row header background.</value>
        public System.Windows.Media.Brush RowHeaderBackground
        {
            get
            {
                // The row header reuses the column header gradient, rebuilt on each read.
                // RowHeaderSelectionBackground returns the same gradient, so a selected row header
                // looks the same as an unselected one.
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the hovering record cell foreground.
        /// </summary>
        /// <value>The hovering record cell foreground.</value>
        public System.Windows.Media.Brush HoveringRecordCellForeground
        {
            get
            {
                // Resolves through ValueForegroundBrush to InBuiltBlackBrush, so hovered text
                // stays black like ordinary cell text.
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the in built black brush.
        /// </summary>
        /// <value>The in built black brush.</value>
        public System.Windows.Media.Brush InBuiltBlackBrush
        {
            get
            {
                // A new unfrozen brush on each call, unlike the shared, frozen Brushes.Black, so a
                // caller may change what it gets without affecting other readers.
                // ValueForegroundBrush and HighlightSelectionForeground both route through here.
                return new SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button background.
        /// </summary>
        /// <value>The plus minus expanded button background.</value>
        public System.Windows.Media.Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // Diagonal from near the top-left to near the bottom-right corner. With the
                // default Pad spread, everything before offset 0.229 is solid white and everything
                // after 0.974 is solid #FF898F4A. The same stops and points are repeated literally
                // in PlusMinusCaptionSelectedButtonBackground and, with another end colour, in
                // PlusMinusHoverButtonBackground, so all three must be edited together to stay
                // matched.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.229), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF898F4A"), 0.974) }))
            {
                StartPoint = new Point(0.101000003516674, 0.0879999995231628),
                EndPoint = new Point(0.791999995708466, 0.860000014305115),
            };
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button border brush.
        /// </summary>
        /// <value>The plus minus expanded button border brush.</value>
        public System.Windows.Media.Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                // Border and foreground share #FF263007 but are separate brushes, so one can
                // change without the other.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF263007"));
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button foreground.
        /// </summary>
        /// <value>The plus minus expanded button foreground.</value>
        public System.Windows.Media.Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF263007"));
            }
        }

        /// <summary>
        /// Gets the plus minus hover button background.
        /// </summary>
        /// <value>The plus minus hover button background.</value>
        public System.Windows.Media.Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Same geometry and white start as the expanded state; only the end stop colour
                // differs.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.229), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFEAF390"), 0.974) }))
            {
                StartPoint = new Point(0.101000003516674, 0.0879999995231628),
                EndPoint = new Point(0.791999995708466, 0.860000014305115),
            };
            }
        }

        /// <summary>
        /// Gets the plus minus hover button border brush.
        /// </summary>
        /// <value>The plus minus hover button border brush.</value>
        public System.Windows.Media.Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Hover border and foreground share #FF3F576F, a different colour from the
                // expanded and caption-selected states.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Gets the plus minus hover button foreground.
        /// </summary>
        /// <value>The plus minus hover button foreground.</value>
        public System.Windows.Media.Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Gets the plus minus caption selected button background.
        /// </summary>
        /// <value>The plus minus caption selected button background.</value>
        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // Identical to PlusMinusExpandedButtonBackground, kept as its own copy.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.229), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF898F4A"), 0.974) }))
            {
                StartPoint = new Point(0.101000003516674, 0.0879999995231628),
                EndPoint = new Point(0.791999995708466, 0.860000014305115),
            };
            }
        }

        /// <summary>
        /// Gets the plus minus caption selected button border brush.
        /// </summary>
        /// <value>The plus minus caption selected button border brush.</value>
        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF263007"));
            }
        }

        /// <summary>
        /// Gets the plus minus caption selected button foreground.
        /// </summary>
        /// <value>The plus minus caption selected button foreground.</value>
        public System.Windows.Media.Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF263007"));
            }
        }

        /// <summary>
        /// Gets the header options hover background.
        /// </summary>
        /// <value>The header options hover background.</value>
        public System.Windows.Media.Brush HeaderOptionsHoverBackground
        {
            get
            {
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA1C240"), 0.16), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6B963A"), 0.991) }))
            {
                // Equal X values make this vertical. The gradient starts at 10.1% of the height,
                // so the strip above it is padded with the first stop colour.
                StartPoint = new Point(0.5, 0.101),
                EndPoint = new Point(0.5, 1),
            };
            }
        }

        /// <summary>
        /// Gets the header options checked background.
        /// </summary>
        /// <value>The header options checked background.</value>
        public System.Windows.Media.Brush HeaderOptionsCheckedBackground
        {
            get
            {
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF6E973A"), 0.013), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA0C140"), 0.782) }))
            {
                // Equal X values make this vertical, but EndPoint lies below the element. The axis
                // is 1.328 - 0.155 = 1.173 long, so the bottom edge sits at offset (1 - 0.155) /
                // 1.173 ≈ 0.72. That is short of the 0.782 stop, so pure #FFA0C140 is never shown
                // inside the element.
                StartPoint = new Point(0.823000013828278, 0.155000001192093),
                EndPoint = new Point(0.823000013828278, 1.32799994945526),
            };
            }
        }

        /// <summary>
        /// Gets the header options border brush.
        /// </summary>
        /// <value>The header options border brush.</value>
        public System.Windows.Media.Brush HeaderOptionsBorderBrush
        {
            get
            {
                // Same colour as GridBorderBrush, but built as a SolidColorBrush from a Color
                // rather than converted straight to a Brush.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF629110"));
            }
        }

        /// <summary>
        /// Gets the row background.
        /// </summary>
        /// <value>The row background.</value>
        public System.Windows.Media.Brush RowBackground
        {
            get
            {
                // Created once on first read; later reads return this same instance.
                if (rowBackground == null)
                {
                    rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                }

                return rowBackground;
            }
        }

        /// <summary>
        /// Gets the alternate row background.
        /// </summary>
        /// <value>The alternate row background.</value>
        public System.Windows.Media.Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // Aliases the row brush instead of making a second one. Both properties return
                    // the same reference, so alternate rows render the same as ordinary rows, and
                    // a change made to one instance shows on both. To give alternate rows their
                    // own colour, assign a new brush here instead of editing the one RowBackground
                    // creates.
                    alternateRowBackground = this.RowBackground;
                }

                return alternateRowBackground;
            }
        }

        /// <summary>
        /// Gets the header inner border.
        /// </summary>
        /// <value>The header inner border.</value>
        public System.Windows.Media.Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF586458"));
            }
        }

        /// <summary>
        /// Gets the header inner border thickness.
        /// </summary>
        /// <value>The header inner border thickness.</value>
        public System.Windows.Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Uniform 0.5 on all four sides.
                return new Thickness(0.5);
            }
        }

        /// <summary>
        /// Gets the header background brush.
        /// </summary>
        /// <value>The header background brush.</value>
        public System.Windows.Media.Brush HeaderBackgroundBrush
        {
            get
            {
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF657E66"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B543B"), 0.518681), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF243726"), 0.604396), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF19281C"), 1) }))
            {
                // The axis runs from slightly above the top to slightly above the bottom, so the
                // top edge sits at offset 0.0430693 / 0.9718953 ≈ 0.044. The bottom 7.1% of the
                // height (1 - 0.928826) lies past EndPoint and is padded with #FF19281C. The stops
                // at 0.518681 and 0.604396 squeeze the change from #FF3B543B to #FF243726 into
                // about 8.6% of the axis.
                StartPoint = new Point(0.5, -0.0430693),
                EndPoint = new Point(0.5, 0.928826),
            };
            }
        }

        /// <summary>
        /// Gets the header foreground brush.
        /// </summary>
        /// <value>The header foreground brush.</value>
        public System.Windows.Media.Brush HeaderForegroundBrush
        {
            get
            {
                // The shared, frozen Brushes.White, so modifying it throws.
                // HeaderHoverForegroundBrush, GroupAreaForegroundBrush and
                // ColumnOptionsPopupForeground all return this, so changing it recolours all of
                // them.
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the filter popup background brush.
        /// </summary>
        /// <value>The filter popup background brush.</value>
        public System.Windows.Media.Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Same stops and points as HeaderBackgroundBrush, written out as a separate copy;
                // edits to one do not reach the other.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF657E66"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B543B"), 0.518681), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF243726"), 0.604396), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF19281C"), 1) }))
            {
                StartPoint = new Point(0.5, -0.0430693),
                EndPoint = new Point(0.5, 0.928826),
            };
            }
        }

        /// <summary>
        /// Gets the filter popup foreground brush.
        /// </summary>
        /// <value>The filter popup foreground brush.</value>
        public System.Windows.Media.Brush FilterPopupForegroundBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Gets the header hover background brush.
        /// </summary>
        /// <value>The header hover background brush.</value>
        public System.Windows.Media.Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The stops at 0.510964 and 0.511014 are only 0.00005 apart. This produces an
                // abrupt switch from #FF29432A to #FF0D560E near mid-height, instead of a blend;
                // moving either stop opens that edge into a gradient. The top edge sits at offset
                // 0.0511562 / 1.0563362 ≈ 0.048 and the bottom edge at about 0.995, so the final
                // stop is almost, but not quite, reached.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF657E66"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B543B"), 0.357143), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF29432A"), 0.510964), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0D560E"), 0.511014), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF095F0D"), 0.604396), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF268D2A"), 1) }))
            {
                StartPoint = new Point(0.5, -0.0511562),
                EndPoint = new Point(0.5, 1.00518),
            };
            }
        }

        /// <summary>
        /// Gets the header hover foreground brush.
        /// </summary>
        /// <value>The header hover foreground brush.</value>
        public System.Windows.Media.Brush HeaderHoverForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the sort widget brush.
        /// </summary>
        /// <value>The sort widget brush.</value>
        public System.Windows.Media.Brush SortWidgetBrush
        {
            get
            {
                // SummaryCaptionForeground returns this property, so changing it also recolours
                // summary caption text. The same colour is typed again as #B08551 in the column
                // options and filter button brushes.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB08551"));
            }
        }

        /// <summary>
        /// Gets the value font.
        /// </summary>
        /// <value>The value font.</value>
        public LantaDex.ReportComponent.GridControl.GridFontInfo ValueFont
        {
            get
            {
                // Every member is set explicitly here, unlike HeaderFont. SummaryCaptionFont and
                // SummaryRowFont return this property, and each read gets its own new instance.
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = default(System.Windows.FontStretch),
                    FontStyle = default(System.Windows.FontStyle),
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// Gets the highlight brush.
        /// </summary>
        /// <value>The highlight brush.</value>
        public System.Windows.Media.Brush HighlightBrush
        {
            get
            {
                // Every stop has alpha 0x78 (120 of 255, about 47%), so the content beneath shows
                // through the highlight. The first two stops share one colour, so the band from
                // the top to 0.249451 is flat before the blend begins.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78BD9C79"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78BD9C79"), 0.249451), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78AB834C"), 0.549451), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#78A3773B"), 1) }))
            {
                StartPoint = new Point(0.5, -0.00285119),
                EndPoint = new Point(0.5, 0.825156),
            };
            }
        }

        /// <summary>
        /// Gets the group area background brush.
        /// </summary>
        /// <value>The group area background brush.</value>
        public System.Windows.Media.Brush GroupAreaBackgroundBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#627D63");
            }
        }

        /// <summary>
        /// Gets the group area foreground brush.
        /// </summary>
        /// <value>The group area foreground brush.</value>
        public System.Windows.Media.Brush GroupAreaForegroundBrush
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the header cell borders.
        /// </summary>
        /// <value>The header cell borders.</value>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo HeaderCellBorders
        {
            get
            {
                // There is no Left pen, so a header cell draws top, bottom and right only; the
                // neighbouring cell's right line separates columns. The bottom colour differs
                // slightly from top and right.
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E2D20")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF242D27")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E2D20")), 0.3)
                };
            }
        }

        /// <summary>
        /// Gets the header font.
        /// </summary>
        /// <value>The header font.</value>
        public LantaDex.ReportComponent.GridControl.GridFontInfo HeaderFont
        {
            get
            {
                // Only family, size and weight are set; the other members keep whatever
                // GridFontInfo starts with. GroupHeaderFont returns this property.
                return new GridControl.GridFontInfo()
                {
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI"),
                    FontSize = 14,
                    FontWeight = FontWeights.Normal
                };
            }
        }

        /// <summary>
        /// Gets the value cell borders.
        /// </summary>
        /// <value>The value cell borders.</value>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo ValueCellBorders
        {
            get
            {
                // Only horizontal lines at 0.15, half the header pen width; value cells get no
                // vertical separators.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.15),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.15)
                };
            }
        }

        /// <summary>
        /// Gets the value foreground brush.
        /// </summary>
        /// <value>The value foreground brush.</value>
        public System.Windows.Media.Brush ValueForegroundBrush
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the group header font.
        /// </summary>
        /// <value>The group header font.</value>
        public LantaDex.ReportComponent.GridControl.GridFontInfo GroupHeaderFont
        {
            get
            {
                return this.HeaderFont;
            }
        }

        /// <summary>
        /// Gets the group cell borders.
        /// </summary>
        /// <value>The group cell borders.</value>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo GroupCellBorders
        {
            get
            {
                // Same pens as HeaderCellBorders plus a Left pen, so group cells are closed on all
                // four sides.
                return new GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E2D20")), 0.3),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF242D27")), 0.3),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E2D20")), 0.3),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF1E2D20")), 0.3)
                };
            }
        }

        /// <summary>
        /// Gets the group cell border margins.
        /// </summary>
        /// <value>The group cell border margins.</value>
        public LantaDex.ReportComponent.GridControl.CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness takes left, top, right, bottom: 1 on the left and top, 2 on the right
                // and bottom.
                return new GridControl.CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }

        /// <summary>
        /// Gets the value background brush.
        /// </summary>
        /// <value>The value background brush.</value>
        public System.Windows.Media.Brush ValueBackgroundBrush
        {
            get
            {
                // The shared, frozen Brushes.White. HighlightSelectionBackground returns this, so
                // a highlighted selection has the same background as a plain cell.
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the header text margins.
        /// </summary>
        /// <value>The header text margins.</value>
        public LantaDex.ReportComponent.GridControl.CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Header text gets 4 on both sides; ValueTextMargins sets only Left, so value text
                // has no right inset from this style.
                return new GridControl.CellMarginsInfo()
                {
                    Left = 4,
                    Right = 4
                };
            }
        }

        /// <summary>
        /// Gets the value text margins.
        /// </summary>
        /// <value>The value text margins.</value>
        public LantaDex.ReportComponent.GridControl.CellMarginsInfo ValueTextMargins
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
        /// Gets the summary caption background.
        /// </summary>
        /// <value>The summary caption background.</value>
        public System.Windows.Media.Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#036F05"));
            }
        }

        /// <summary>
        /// Gets the summary row background.
        /// </summary>
        /// <value>The summary row background.</value>
        public System.Windows.Media.Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FEB74A"));
            }
        }

        /// <summary>
        /// Gets the summary caption foreground.
        /// </summary>
        /// <value>The summary caption foreground.</value>
        public System.Windows.Media.Brush SummaryCaptionForeground
        {
            get
            {
                // Tied to SortWidgetBrush rather than having its own colour.
                return this.SortWidgetBrush;
            }
        }

        /// <summary>
        /// Gets the summary caption font.
        /// </summary>
        /// <value>The summary caption font.</value>
        public LantaDex.ReportComponent.GridControl.GridFontInfo SummaryCaptionFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        /// <summary>
        /// Gets the summary row foreground.
        /// </summary>
        /// <value>The summary row foreground.</value>
        public System.Windows.Media.Brush SummaryRowForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the summary row font.
        /// </summary>
        /// <value>The summary row font.</value>
        public LantaDex.ReportComponent.GridControl.GridFontInfo SummaryRowFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        /// <summary>
        /// Gets the row header selection background.
        /// </summary>
        /// <value>The row header selection background.</value>
        public System.Windows.Media.Brush RowHeaderSelectionBackground
        {
            get
            {
                // Same gradient as RowHeaderBackground.
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the row header foreground.
        /// </summary>
        /// <value>The row header foreground.</value>
        public System.Windows.Media.Brush RowHeaderForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE1F3FC"));
            }
        }

        /// <summary>
        /// Gets the current cell border brush.
        /// </summary>
        /// <value>The current cell border brush.</value>
        public System.Windows.Media.Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#795737"));
            }
        }

        /// <summary>
        /// Gets the width of the current cell border.
        /// </summary>
        /// <value>The width of the current cell border.</value>
        public double CurrentCellBorderWidth
        {
            get
            {
                // Evaluates to about 0.2 (double arithmetic may not give exactly 0.2). This is
                // thinner than the 0.3 header pens and thicker than the 0.15 value cell pens.
                return 0.25 - 0.05;
            }
        }

        /// <summary>
        /// Gets the highlight selection background.
        /// </summary>
        /// <value>The highlight selection background.</value>
        public System.Windows.Media.Brush HighlightSelectionBackground
        {
            get
            {
                // Same reference as ValueBackgroundBrush, the frozen Brushes.White.
                return ValueBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the highlight selection foreground.
        /// </summary>
        /// <value>The highlight selection foreground.</value>
        public System.Windows.Media.Brush HighlightSelectionForeground
        {
            get
            {
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the column options popup background.
        /// </summary>
        /// <value>The column options popup background.</value>
        public System.Windows.Media.Brush ColumnOptionsPopupBackground
        {
            get
            {
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF657E66"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF19281C"), 1) }))
            {
                // StartPoint is below EndPoint, which reverses the axis. The lighter stop
                // (#FF657E66, offset 0) is at the bottom and #FF19281C is at the top, the opposite
                // of the header gradient.
                StartPoint = new Point(0.5, 0.984),
                EndPoint = new Point(0.5, 0.001),
            };
            }
        }

        /// <summary>
        /// Gets the column options popup foreground.
        /// </summary>
        /// <value>The column options popup foreground.</value>
        public System.Windows.Media.Brush ColumnOptionsPopupForeground
        {
            get
            {
                return this.HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the column options button background.
        /// </summary>
        /// <value>The column options button background.</value>
        public System.Windows.Media.Brush ColumnOptionsButtonBackground
        {
            get
            {
                // Same colour as SortWidgetBrush, written as a separate literal.
                // FilterButtonInnerBrush, FilterButtonOuterBrush and
                // ColumnOptionsButtonBorderBrush repeat it too, so a colour change has to be made
                // in all five places.
                return GridUtil.GetXamlConvertedValue<Brush>("#B08551");
            }
        }

        /// <summary>
        /// Gets the column options close button brush.
        /// </summary>
        /// <value>The column options close button brush.</value>
        public System.Windows.Media.Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// Gets the filter button inner brush.
        /// </summary>
        /// <value>The filter button inner brush.</value>
        public System.Windows.Media.Brush FilterButtonInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#B08551");
            }
        }

        /// <summary>
        /// Gets the filter button outer brush.
        /// </summary>
        /// <value>The filter button outer brush.</value>
        public System.Windows.Media.Brush FilterButtonOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#B08551");
            }
        }

        /// <summary>
        /// Gets the column options button border brush.
        /// </summary>
        /// <value>The column options button border brush.</value>
        public System.Windows.Media.Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#B08551");
            }
        }

        /// <summary>
        /// Gets the filter button hover inner brush.
        /// </summary>
        /// <value>The filter button hover inner brush.</value>
        public System.Windows.Media.Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// Gets the filter button hover outer brush.
        /// </summary>
        /// <value>The filter button hover outer brush.</value>
        public System.Windows.Media.Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#FFFFFF");
            }
        }

        /// <summary>
        /// Gets the filter button applied brush.
        /// </summary>
        /// <value>The filter button applied brush.</value>
        public System.Windows.Media.Brush FilterButtonAppliedBrush
        {
            get
            {
                return System.Windows.Media.Brushes.WhiteSmoke;
            }
        }

        /// <summary>
        /// Gets the plus minus button background.
        /// </summary>
        /// <value>The plus minus button background.</value>
        public System.Windows.Media.Brush PlusMinusButtonBackground
        {
            get
            {
                // Identical to HeaderHoverBackgroundBrush, including the hard edge near 0.511,
                // kept as its own copy.
                return new LinearGradientBrush(
                new GradientStopCollection(new[] { new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF657E66"), 0), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF3B543B"), 0.357143), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF29432A"), 0.510964), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0D560E"), 0.511014), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF095F0D"), 0.604396), new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF268D2A"), 1) }))
            {
                StartPoint = new Point(0.5, -0.0511562),
                EndPoint = new Point(0.5, 1.00518),
            };
            }
        }

        /// <summary>
        /// Gets the plus minus button foreground.
        /// </summary>
        /// <value>The plus minus button foreground.</value>
        public System.Windows.Media.Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets the plus minus button border brush.
        /// </summary>
        /// <value>The plus minus button border brush.</value>
        public System.Windows.Media.Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF141F17"));
            }
        }

        /// <summary>
        /// Gets the top left cell header cell border.
        /// </summary>
        /// <value>The top left cell header cell border.</value>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Pens of 0.1, the thinnest in this style. Left and FirstHeaderColumnBorder share
                // #FF98BEE5.
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB1C9DF")), 0.1),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1)
                };
            }
        }

        /// <summary>
        /// Gets the nested header cell borders.
        /// </summary>
        /// <value>The nested header cell borders.</value>
        /// <remarks>Applicable for nested grid. Used to add the borders to grid header in nested grid.</remarks>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFB1C9DF")), 0.1)
                };
            }
        }

        /// <summary>
        /// Gets the first header column border.
        /// </summary>
        /// <value>The first header column border.</value>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1)
                };
            }
        }

        /// <summary>
        /// Gets the last header column border.
        /// </summary>
        /// <value>The last header column border.</value>
        public LantaDex.ReportComponent.GridControl.CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new LantaDex.ReportComponent.GridControl.CellBordersInfo()
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF98BEE5")), 0.1)
                };
            }
        }

        /// <summary>
        /// Gets the drag drop indicator brush.
        /// </summary>
        /// <value>The drag drop indicator brush.</value>
        public System.Windows.Media.Brush DragDropIndicatorBrush
        {
            get
            {
                // Delegates to FilterButtonInnerBrush, so the indicator follows any change to the
                // filter button colour.
                return this.FilterButtonInnerBrush;
            }
        }

        /// <summary>
        /// Gets the drag drop indicator outer brush.
        /// </summary>
        /// <value>The drag drop indicator outer brush.</value>
        public System.Windows.Media.Brush DragDropIndicatorOuterBrush
        {
            get
            {
                return System.Windows.Media.Brushes.Gray;
            }
        }



        /// <summary>
        /// Gets the hovering record cell background.
        /// </summary>
        /// <value>The hovering record cell background.</value>
        public System.Windows.Media.Brush HoveringRecordCellBackground
        {
            get
            {
                // Colors.Chocolate is opaque, so unlike the translucent HighlightBrush it hides
                // the row background completely while hovering.
                return new SolidColorBrush(System.Windows.Media.Colors.Chocolate);
            }
        }

        /// <summary>
        /// Gets the hovering group caption cell background.
        /// </summary>
        /// <value>The hovering group caption cell background.</value>
        public System.Windows.Media.Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return new SolidColorBrush(System.Windows.Media.Colors.Yellow);
            }
        }

        /// <summary>
        /// Gets the group caption selection background.
        /// </summary>
        /// <value>The group caption selection background.</value>
        public System.Windows.Media.Brush GroupCaptionSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6D993A"));
            }
        }

        /// <summary>
        /// Gets the group caption selection foreground.
        /// </summary>
        /// <value>The group caption selection foreground.</value>
        public System.Windows.Media.Brush GroupCaptionSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the current cell selection background.
        /// </summary>
        /// <value>The current cell selection background.</value>
        public System.Windows.Media.Brush CurrentCellSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF8C8C8C"));
            }
        }

        /// <summary>
        /// Gets the current cell selection foreground.
        /// </summary>
        /// <value>The current cell selection foreground.</value>
        public System.Windows.Media.Brush CurrentCellSelectionForeground
        {
            get
            {
                return System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Gets the grid border brush.
        /// </summary>
        /// <value>The grid border brush.</value>
        public System.Windows.Media.Brush GridBorderBrush
        {
            get
            {
                // Converted from the string on each read; same colour as HeaderOptionsBorderBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FF629110");
            }
        }

        /// <summary>
        /// Gets the grid border thickness.
        /// </summary>
        /// <value>The grid border thickness.</value>
        public System.Windows.Thickness GridBorderThickness
        {
            get
            {
                // Uniform 1 on all four sides.
                return new Thickness(1);
            }
        }
    }
}
