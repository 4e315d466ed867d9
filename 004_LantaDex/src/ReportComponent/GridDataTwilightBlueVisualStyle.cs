/*
 * Supplies one fixed colour, font, border and margin theme for a grid control through the two
 * visual-style interfaces it implements. Nearly every getter builds a fresh brush, pen or font
 * object on each read, so callers never share mutable instances, except for the two row
 * backgrounds, which are created once and then reused. Many properties simply forward to another
 * property, so changing one source getter also changes every property that forwards to it. The
 * class has no setters, no required call order, and no state beyond the two cached row brushes.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{
  /// <summary>
  /// The getters can be read in any order because none of them depends on another having run first;
  /// the only side effect is filling the two row-background caches on first access.
  /// </summary>
  public class GridDataTwilightBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle

      {
          /// <summary>
          /// Forwards to HeaderBackgroundBrush, so row headers get a new vertical gradient on each
          /// read and change whenever the column header gradient is edited.
          /// </summary>
          public Brush RowHeaderBackground => HeaderBackgroundBrush;


          /// <summary>
          /// Text under the hover highlight reuses the normal value text brush, so hovering changes
          /// only the cell background (HoveringRecordCellBackground), not the text colour.
          /// </summary>
          public Brush HoveringRecordCellForeground => ValueForegroundBrush;


          /// <summary>
          /// Unlike the static Brushes.Black used by FilterPopupForegroundBrush, this returns a new
          /// unfrozen SolidColorBrush on every read, so a caller may modify it without affecting
          /// other cells.
          /// </summary>
          public Brush InBuiltBlackBrush
          {
              get
              {
                  return new SolidColorBrush(Colors.Black);
              }
          }


          /// <summary>
          /// Brushes.Transparent is a frozen shared instance, so hovering over a group caption
          /// shows whatever is drawn beneath it.
          /// </summary>
          public Brush HoveringGroupCaptionCellBackground => Brushes.Transparent;


          /// <summary>
          /// The three expanded-state properties forward to the normal plus/minus properties, which
          /// all resolve to PlusMinusButtonBackground, so expanded and collapsed buttons look the
          /// same and share one source colour.
          /// </summary>
          public Brush PlusMinusExpandedButtonBackground => PlusMinusButtonBackground;


          public Brush PlusMinusExpandedButtonBorderBrush => PlusMinusButtonBorderBrush;


          public Brush PlusMinusExpandedButtonForeground => PlusMinusButtonForeground;


          public Brush PlusMinusHoverButtonBackground
          {
              get
              {
                  // The stops run from offset 0.0 to 0.998, so the last 0.2% of the axis is filled
                  // with the second colour rather than blended.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2E2F9"), 0.0),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF00AFF0"), 0.998)
                  });
                  // With relative coordinates, the axis runs from the right edge (x 0.832) to the
                  // left edge (x 0.168) with a slight downward tilt (y 0.472 to 0.528). The first
                  // stop therefore appears on the right, and the gradient is close to horizontal,
                  // unlike the top-to-bottom header gradients.
                  val.StartPoint = new Point(0.832, 0.472);
                  val.EndPoint = new Point(0.168, 0.528);
                  return val;
              }
          }


          /// <summary>
          /// The hover border reuses the hover background gradient, so the border and fill blend
          /// together; each read still builds two separate gradient objects.
          /// </summary>
          public Brush PlusMinusHoverButtonBorderBrush => PlusMinusHoverButtonBackground;


          public Brush PlusMinusHoverButtonForeground
          {
              get
              {
                  // This string also appears in the caption-selected brushes and in several other
                  // white-backed properties. Each getter parses it separately, so editing one
                  // leaves the others unchanged.
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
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


          public Brush HeaderOptionsHoverBackground
          {
              get
              {
                  // The stops are listed out of offset order (0.992 first, then 0.0). Offsets
                  // decide placement, not list order, so the second colour sits at the top and the
                  // first colour fills from 99.2% down to the bottom edge.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF9CE0F8"), 0.992),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF05B0E2"), 0.0)
                  });
                  val.StartPoint = new Point(0.5, 0.0);
                  val.EndPoint = new Point(0.5, 1.0);
                  return val;
              }
          }


          public Brush HeaderOptionsCheckedBackground
          {
              get
              {
                  // The first stop starts at offset 0.08, so the top 8% of the checked background
                  // is a solid band of the first colour before the blend begins.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF99DDF7"), 0.08),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF09B0EE"), 1.0)
                  });
                  val.StartPoint = new Point(0.5, 0.0);
                  val.EndPoint = new Point(0.5, 1.0);
                  return val;
              }
          }


          public Brush HeaderOptionsBorderBrush
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7"));
              }
          }

          /// <summary>
          /// Lazily created cache behind RowBackground; it stays null until the property is first
          /// read.
          /// </summary>
          private Brush rowBackground;

          public Brush RowBackground
          {
              get
              {
                  // The cast to object makes this a plain reference check against null. The brush
                  // is created on the first read and the same instance is returned afterwards, so
                  // any change made to it shows on every row that uses it.
                  if ((object)rowBackground == null)
                  {
                      rowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
                  }
                  return rowBackground;
              }
          }

          /// <summary>
          /// Lazily created cache behind AlternateRowBackground, filled on first read like
          /// rowBackground.
          /// </summary>
          private Brush alternateRowBackground;

          public Brush AlternateRowBackground
          {
              get
              {
                  if ((object)alternateRowBackground == null)
                  {
                      // Alternate rows use a different string from RowBackground, so adjacent rows
                      // differ only slightly; both brushes are cached separately.
                      alternateRowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFAFAFA"));
                  }
                  return alternateRowBackground;
              }
          }


          public Brush HeaderInnerBorder
          {
              get
              {
                  // This is the same string used by HeaderOptionsBorderBrush, the header, value
                  // and group cell pens, and GridBorderBrush. Each is parsed independently, so a
                  // theme-wide border change must edit every occurrence.
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7"));
              }
          }


          public Thickness HeaderInnerBorderThickness
          {
              get
              {
                  // Thickness takes left, top, right, bottom, so the inner border is 0.5 on three
                  // sides and 1.0 on the bottom, giving the header a heavier lower edge.
                  return new Thickness(0.5, 0.5, 0.5, 1.0);
              }
          }


          public Brush HeaderBackgroundBrush
          {
              get
              {
                  // This vertical gradient (StartPoint y 0 to EndPoint y 1) is the base for
                  // RowHeaderBackground and RowHeaderSelectionBackground, which forward here.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2E2F9"), 0.0),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF00AFF0"), 0.999)
                  });
                  val.StartPoint = new Point(0.5, 0.0);
                  val.EndPoint = new Point(0.5, 1.0);
                  return val;
              }
          }


          public Brush HeaderForegroundBrush => Brushes.White;


          public Brush FilterPopupBackgroundBrush
          {
              get
              {
                  // The stops and points are written out again here rather than forwarding to
                  // HeaderBackgroundBrush, so the filter popup and the header can be changed
                  // independently.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFA2E2F9"), 0.0),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF00AFF0"), 0.999)
                  });
                  val.StartPoint = new Point(0.5, 0.0);
                  val.EndPoint = new Point(0.5, 1.0);
                  return val;
              }
          }


          public Brush FilterPopupForegroundBrush => Brushes.Black;


          public Brush HeaderHoverBackgroundBrush
          {
              get
              {
                  // Same layout as HeaderBackgroundBrush but with different stop colours, so
                  // hovering over a header changes only the colours, not the direction of the
                  // gradient.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC6F0FF"), 0.0),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF07B0EF"), 0.999)
                  });
                  val.StartPoint = new Point(0.5, 0.0);
                  val.EndPoint = new Point(0.5, 1.0);
                  return val;
              }
          }


          /// <summary>
          /// Forwards to HeaderForegroundBrush, so header text keeps the same static white brush
          /// whether hovered or not.
          /// </summary>
          public Brush HeaderHoverForegroundBrush => HeaderForegroundBrush;


          public Brush SortWidgetBrush => Brushes.White;


          public GridFontInfo ValueFont
          {
              get
              {
                  // A new GridFontInfo is built on each read. SummaryCaptionFont and
                  // SummaryRowFont forward here, so all three always match. default(Orientation)
                  // is Horizontal, the enum's zero value.
                  return new GridFontInfo
                  {
                      FontFamily = new FontFamily("Segoe UI"),
                      FontSize = 12.0,
                      FontStretch = default(FontStretch),
                      FontStyle = default(FontStyle),
                      FontWeight = FontWeights.Normal,
                      TextDecorations = null,
                      Orientation = default(System.Windows.Controls.Orientation)
                  };
              }
          }


          public Brush HoveringRecordCellBackground
          {
              get
              {
                  // Uses the same string as HighlightBrush; the two are parsed separately, so they
                  // can be changed on their own.
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7FD7F7"));
              }
          }


          public Brush HighlightBrush
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF7FD7F7"));
              }
          }


          public Brush GroupAreaBackgroundBrush
          {
              get
              {
                  // Converts the string straight to a Brush through the helper, instead of
                  // wrapping a converted Color in a new SolidColorBrush as most getters here do.
                  return GridUtil.GetXamlConvertedValue<Brush>("#FFE5F7FD");
              }
          }


          public Brush GroupAreaForegroundBrush => Brushes.White;


          public CellBordersInfo HeaderCellBorders
          {
              get
              {
                  // Only Top, Bottom and Right are set, each at 0.3 with its own brush instance.
                  // Left is left unset, so adjacent header cells share a single divider drawn by
                  // the right pen.
                  return new CellBordersInfo
                  {
                      Top = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3),
                      Bottom = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3),
                      Right = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3)
                  };
              }
          }


          public GridFontInfo HeaderFont
          {
              get
              {
                  // Only the family and size are set; every other GridFontInfo member keeps its
                  // default. GroupHeaderFont forwards here, so group headers use this font.
                  return new GridFontInfo
                  {
                      FontFamily = new FontFamily("Segoe UI Semibold"),
                      FontSize = 12.0
                  };
              }
          }


          public CellBordersInfo ValueCellBorders
          {
              get
              {
                  // All four sides are set at 0.23, thinner than the 0.3 header pens.
                  // NestedHeaderCellBorder forwards here, so nested headers get these value-cell
                  // borders.
                  return new CellBordersInfo
                  {
                      Top = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.23),
                      Bottom = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.23),
                      Left = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.23),
                      Right = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.23)
                  };
              }
          }


          public Brush ValueForegroundBrush
          {
              get
              {
                  // This brush is also returned by HoveringRecordCellForeground.
                  // SummaryCaptionForeground uses the same string, but builds its own
                  // SolidColorBrush from a converted Color.
                  return GridUtil.GetXamlConvertedValue<Brush>("#FF49535C");
              }
          }


          public GridFontInfo GroupHeaderFont => HeaderFont;


          public CellBordersInfo GroupCellBorders
          {
              get
              {
                  // Unlike HeaderCellBorders, this sets all four sides, including Left, each at
                  // 0.3.
                  return new CellBordersInfo
                  {
                      Top = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3),
                      Bottom = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3),
                      Right = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3),
                      Left = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 0.3)
                  };
              }
          }


          public CellMarginsInfo GroupCellBorderMargins
          {
              get
              {
                  // Thickness order is left, top, right, bottom, so the group cell border is inset
                  // 1 on the top and left and 2 on the bottom and right.
                  return new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));
              }
          }


          public Brush ValueBackgroundBrush
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFEFEFE"));
              }
          }


          public CellMarginsInfo HeaderTextMargins
          {
              get
              {
                  // Only Left and Right are set, giving 4 units of horizontal text padding in
                  // header cells; Top and Bottom keep their defaults.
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
                  // Value cells get 4 units of left padding only, so right-aligned values sit
                  // against the right border.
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
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE5F7FD"));
              }
          }


          public Brush SummaryRowBackground
          {
              get
              {
                  // The summary row uses its own background value, separate from the summary
                  // caption background string above.
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE2E2E2"));
              }
          }


          public Brush SummaryCaptionForeground
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF49535C"));
              }
          }


          public GridFontInfo SummaryCaptionFont => ValueFont;


          public Brush SummaryRowForeground
          {
              get
              {
                  // This string differs slightly from SummaryCaptionForeground, so the summary
                  // caption and the summary row values can end up with slightly different text
                  // colours.
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF48525B"));
              }
          }


          public GridFontInfo SummaryRowFont => ValueFont;


          public Brush RowHeaderSelectionBackground => HeaderBackgroundBrush;


          /// <summary>
          /// Forwards to SortWidgetBrush, so row header text and the sort glyph share the static
          /// white brush.
          /// </summary>
          public Brush RowHeaderForeground => SortWidgetBrush;


          public Brush CurrentCellBorderBrush
          {
              get
              {
                  // This string is shared by HighlightSelectionBackground but parsed separately
                  // here. The border is drawn at width 0.5 (CurrentCellBorderWidth).
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF44AEEC"));
              }
          }


          public double CurrentCellBorderWidth => 0.5;


          public Brush HighlightSelectionBackground
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF44AEEC"));
              }
          }


          public Brush HighlightSelectionForeground => Brushes.White;


          public Brush ColumnOptionsPopupBackground
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE5F7FD"));
              }
          }


          public Brush ColumnOptionsPopupForeground
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000000"));
              }
          }


          public Brush ColumnOptionsButtonBackground
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
              }
          }


          public Brush ColumnOptionsButtonBorderBrush => Brushes.Transparent;


          public Brush ColumnOptionsCloseButtonBrush => Brushes.MidnightBlue;


          public Brush FilterButtonInnerBrush
          {
              get
              {
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
              }
          }


          public Brush FilterButtonOuterBrush => Brushes.Transparent;


          public Brush FilterButtonHoverInnerBrush
          {
              get
              {
                  // The hex string has six digits, not the eight used elsewhere, and is converted
                  // straight to a Brush like FilterButtonHoverOuterBrush below.
                  return GridUtil.GetXamlConvertedValue<Brush>("#858584");
              }
          }


          public Brush FilterButtonHoverOuterBrush
          {
              get
              {
                  return GridUtil.GetXamlConvertedValue<Brush>("#ACB2BD");
              }
          }


          public Brush FilterButtonAppliedBrush => Brushes.WhiteSmoke;


          public Brush PlusMinusButtonBackground
          {
              get
              {
                  // PlusMinusButtonForeground, PlusMinusButtonBorderBrush and the three
                  // expanded-state properties all resolve here, so this one string sets the fill,
                  // glyph and border colour of the plus/minus button.
                  return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5B5B5B"));
              }
          }


          public Brush PlusMinusButtonForeground => PlusMinusButtonBackground;


          public Brush PlusMinusButtonBorderBrush => PlusMinusButtonBackground;


          public CellBordersInfo TopLeftCellHeaderCellBorder
          {
              get
              {
                  // Only a 1.0-wide Left pen is set, so the top-left corner header cell draws a
                  // single left edge.
                  return new CellBordersInfo
                  {
                      Left = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFAFE4F7")), 1.0)
                  };
              }
          }


          public CellBordersInfo NestedHeaderCellBorder => ValueCellBorders;


          public CellBordersInfo FirstHeaderColumnBorder
          {
              get
              {
                  // The first header column gets a 1.0 left edge in a colour not used elsewhere in
                  // the theme.
                  return new CellBordersInfo
                  {
                      Left = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFDBF0F9")), 1.0)
                  };
              }
          }


          public CellBordersInfo LastHeaderColumnBorder
          {
              get
              {
                  // The last header column gets a 1.0 right edge, closing off the header row.
                  return new CellBordersInfo
                  {
                      Right = new Pen((Brush)new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 1.0)
                  };
              }
          }


          /// <summary>
          /// Forwards to FilterButtonInnerBrush, so the drag-drop indicator's inner colour changes
          /// whenever the filter button's inner colour does.
          /// </summary>
          public Brush DragDropIndicatorBrush => FilterButtonInnerBrush;


          public Brush DragDropIndicatorOuterBrush => Brushes.Gray;


          public Brush GroupCaptionSelectionBackground
          {
              get
              {
                  // Five vertical stops, packed near the bottom (0.874, 0.906, 0.979, 1.0), create
                  // a narrow band of colour shifts in the lowest eighth, after a long blend from
                  // the 0.01 stop. CurrentCellSelectionBackground forwards here.
                  LinearGradientBrush val = new LinearGradientBrush(new GradientStopCollection
                  {
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBBD878"), 0.01),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8ACB22"), 0.874),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF92CA11"), 0.906),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF8DC61E"), 0.979),
                      new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF83CA0E"), 1.0)
                  });
                  val.StartPoint = new Point(0.5, 0.0);
                  val.EndPoint = new Point(0.5, 1.0);
                  return val;
              }
          }


          public Brush GroupCaptionSelectionForeground => Brushes.White;


          /// <summary>
          /// The current cell's selection background is the same gradient as the group caption
          /// selection, rebuilt on each read.
          /// </summary>
          public Brush CurrentCellSelectionBackground => GroupCaptionSelectionBackground;


          public Brush CurrentCellSelectionForeground => Brushes.White;


          public Brush GridBorderBrush
          {
              get
              {
                  // The outer grid border uses the recurring border string, converted directly to
                  // a Brush, and is drawn at the uniform 1.0 thickness below.
                  return GridUtil.GetXamlConvertedValue<Brush>("#FFAFE4F7");
              }
          }


          public Thickness GridBorderThickness
          {
              get
              {
                  // The single-argument Thickness sets all four sides to 1.0.
                  return new Thickness(1.0);
              }
          }
      }
}
