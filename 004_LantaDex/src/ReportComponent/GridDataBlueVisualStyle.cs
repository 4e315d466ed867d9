/*
 * Supplies a fixed palette of brushes, pens, fonts, margins and thicknesses for a grid through the
 * two style interfaces the class implements. Most getters build a new object on each call, so a
 * caller that changes a returned gradient, solid brush, font or border set changes only its own
 * copy. The named WPF brushes, the system window-frame brush and the two cached row backgrounds
 * are shared instead. Many properties forward to another one, so the header brushes, the value
 * brushes, InBuiltBlackBrush and the two fonts act as roots that several others inherit from. No
 * call order is needed, and the only state kept is the two lazily filled row-background fields.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;


namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Holds no configuration of its own: apart from two private fields, every value is hard-coded
    /// in a getter. Changing the look means editing those getters, and the same literal colors
    /// recur in several properties that are built separately rather than shared.
    /// </summary>
    public class GridDataBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region fields

        /// <summary>
        /// Cache for RowBackground. It is null until that getter first runs, then set to the shared
        /// Brushes.White instance and never reassigned anywhere in this class.
        /// </summary>
        private Brush rowBackground;

        /// <summary>
        /// Cache for AlternateRowBackground. On first read it copies whatever RowBackground
        /// returns, so both properties end up holding the very same brush object.
        /// </summary>
        private Brush alternateRowBackground;

        #endregion

        #region properties

        /// <summary>
        /// Gets the row header background.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                // Row headers reuse the header gradient. HeaderBackgroundBrush builds a new brush
                // per call, so each read here also yields a separate instance, and editing that
                // gradient changes row and column headers together.
                return this.HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Gets the hovering record cell foreground.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                // Forwards through ValueForegroundBrush to InBuiltBlackBrush, so hovering does not
                // change the text color. Editing InBuiltBlackBrush also changes this property and
                // the summary and selection foregrounds.
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the in built black brush.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                // Returns a new, unfrozen SolidColorBrush on each call rather than the shared
                // Brushes.Black, so a caller may alter the returned brush without touching any
                // other cell that read this property.
                return new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Gets the hovering group caption cell background.
        /// </summary>
        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                // Brushes.Transparent is a frozen shared instance. The hovered group caption
                // therefore shows whatever is painted beneath it, and callers cannot modify the
                // returned brush.
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button background.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // Offsets 0.304 and 0.31 are almost equal, which gives a hard color edge instead
                // of a smooth blend. Stops are fractions along the axis set below: 0.101 + 0.304 ×
                // 0.899 ≈ 0.374 and 0.101 + 0.31 × 0.899 ≈ 0.380, so the edge sits between about
                // 37 and 38 percent of the button's height.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFD4A1"),
                                                                                              0.012),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFBA6B"),
                                                                                              0.304),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFEAE42"),
                                                                                              0.31),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFBA6B"),
                                                                                              1)
                                                                                      });
                // With the default relative mapping these points are fractions of the painted
                // bounds. Equal x values make the gradient run straight down, and the default pad
                // spread fills everything above 10.1 percent of the height with the first stop's
                // color.
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button border brush.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                // A two-stop border that moves from the first color at the start point to the
                // second at offset 0.996, reaching it just before the bottom edge. The same pair
                // of stops is built separately for the hover and caption-selected borders below.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFD4A1"),
                                                                                              0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFA48D62"),
                                                                                              0.996)
                                                                                      });
                // Same axis as the background gradients, so border and fill line up vertically.
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus expanded button foreground.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                // The same literal color is repeated in the hover and caption-selected
                // foregrounds. Each property builds its own brush, so all three must be edited
                // together to stay matched.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Gets the plus minus hover button background.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Hover variant of the expanded background with the same axis. The near-coincident
                // stops at 0.499 and 0.507 put a hard edge at about 0.101 + 0.5 × 0.899 ≈ 0.55 of
                // the height, lower than the expanded button's edge near 0.38.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFFBDA"),
                                                                                              0.022),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFE8A8"),
                                                                                              0.499),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFD767"),
                                                                                              0.507),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFE59C"),
                                                                                              1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus hover button border brush.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                // Identical stops, points and direction to PlusMinusExpandedButtonBorderBrush, so
                // the border does not change on hover; only the background differs between the two
                // states.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFD4A1"),
                                                                                              0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFA48D62"),
                                                                                              0.996)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus hover button foreground.
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                // Same color as the expanded foreground, so the glyph color stays constant when
                // the pointer moves over the button.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }

        /// <summary>
        /// Gets the Plus Minus Caption Selected Button Background
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // A separate copy of PlusMinusExpandedButtonBackground with the same four stops
                // and points. A selected caption button looks the same as an expanded one unless
                // one copy is changed on its own.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFD4A1"),
                                                                                              0.012),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFBA6B"),
                                                                                              0.304),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFEAE42"),
                                                                                              0.31),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFBA6B"),
                                                                                              1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus caption selected button border brush.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                // The same two-stop border as the expanded and hover states, built again on each
                // read.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFFFD4A1"),
                                                                                              0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFA48D62"),
                                                                                              0.996)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the plus minus caption selected button foreground.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F"));
            }
        }


        /// <summary>
        /// Gets the header options hover background.
        /// </summary>
        public Brush HeaderOptionsHoverBackground
        {
            get
            {
                // Two stops at the ends of the axis, so the blend spans from 10.1 percent of the
                // height to the bottom, and the strip above is padded with the first color.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFF6FBFE"),0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFC3D8FE"),1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, 0.101);
                linearGradientBrush.EndPoint = new Point(0.5, 1);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the header options checked background.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                // The stops are listed with offset 0.996 first and 0 second. WPF orders gradient
                // stops by offset when rendering, so the second-listed color is the one at the
                // start point.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"),
                                                                                              0.996),
                                                                                          new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"),
                                                                                              0)
                                                                                      });
                // The end point lies past the bottom edge at 1.328. Inside the bounds the gradient
                // therefore covers only (1 − 0.155) / (1.328 − 0.155) ≈ 0.72 of its axis, and the
                // color at 0.996 is never fully reached. The x of 0.823 does not tilt the gradient
                // because both points share it.
                linearGradientBrush.StartPoint = new Point(0.823, 0.155);
                linearGradientBrush.EndPoint = new Point(0.823, 1.328);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the header options border brush.
        /// </summary>
        public Brush HeaderOptionsBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1"));
            }
        }

        /// <summary>
        /// Gets the row background.
        /// </summary>
        public Brush RowBackground
        {
            get
            {
                // Lazy fill: the first read stores the shared Brushes.White in the field, and
                // later reads return that same object. Every caller of RowBackground gets one
                // identical, frozen instance.
                if (this.rowBackground == null)
                {
                    this.rowBackground = Brushes.White;
                }

                return this.rowBackground;
            }
        }

        /// <summary>
        /// Gets the alternate row background.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                if (this.alternateRowBackground == null)
                {
                    // Falls back to RowBackground, which also fills its own field if that is still
                    // null. Neither field is set anywhere else, so alternate rows are painted with
                    // the same brush object as ordinary rows.
                    this.alternateRowBackground = this.RowBackground;
                }

                return this.alternateRowBackground;
            }
        }

        /// <summary>
        /// Gets the header inner border.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7380A3"));
            }
        }

        /// <summary>
        /// Gets the header inner border thickness.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // A uniform half-unit line: Thickness with one argument applies the value to left,
                // top, right and bottom alike.
                return new Thickness(0.5);
            }
        }

        /// <summary>
        /// Brush for header background
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                // Two-stop vertical gradient used for column headers and, through
                // RowHeaderBackground, for row headers. The filter popup builds the same stops
                // separately.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF395286"), 0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF111E4D"), 1)
                                                                                      });
                // Start and end sit at about 6 and 91 percent of the height. The blend covers
                // 0.9116 − 0.0597 ≈ 0.85 of the header, and the strips above and below are padded
                // with the end colors.
                linearGradientBrush.StartPoint = new Point(0.5, 0.0597032);
                 linearGradientBrush.EndPoint = new Point(0.5, 0.911615);
                 return linearGradientBrush;
             }  
        }

        /// <summary>
        /// Brush for header foreground
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            // A shared frozen named brush. The header hover foreground and the group area
            // foreground both forward here, so changing it recolors all three.
            get { return Brushes.White; }
        }

        /// <summary>
        /// Gets the filter popup background brush.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                // Same stops and points as HeaderBackgroundBrush but built separately, so editing
                // the header gradient does not carry over to the filter popup.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF395286"), 0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF111E4D"), 1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0597032);
                linearGradientBrush.EndPoint = new Point(0.5, 0.911615);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the filter popup foreground brush.
        /// </summary>
        public Brush FilterPopupForegroundBrush
        {
            get
            {
                // Returns Brushes.White directly rather than going through HeaderForegroundBrush,
                // so it stays white even if the header foreground is changed.
                return Brushes.White;
            }
        }

        /// <summary>
        /// Brush for header hover background
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // Hover counterpart of the header gradient with nearly the same start and end
                // points. Both points share the x value 0.499998, so the direction is still
                // straight down.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF4877B3"), 0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF173D8C"),
                                                                                              1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.499998, 0.0596964);
                linearGradientBrush.EndPoint = new Point(0.499998, 0.911608);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Brush for header hover foreground
        /// </summary>
        public Brush HeaderHoverForegroundBrush
        {
            // Hover leaves the header text color unchanged by reusing HeaderForegroundBrush.
            get { return this.HeaderForegroundBrush; }
        }

        /// <summary>
        /// Brush for SortWidget
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF"));
            }
        }

        /// <summary>
        /// Grids font
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                // Builds a new GridFontInfo on every read, so callers can adjust size or weight on
                // their copy. The summary caption and summary row fonts forward here and also get
                // their own new instance.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI"),
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = 0
                };
            }
        }

        /// <summary>
        /// Brush for hovering record cell background
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get
            {
                // Three stops with a lighter middle at 0.549451. In the #AARRGGBB notation these
                // strings use, the leading 78 is an alpha of 120 out of 255, about 47 percent, so
                // whatever is drawn beneath shows through partly.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#78DCEFFF"), 0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#78FFFFFF"),
                                                                                              0.549451),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#78E0F1FF"), 1)
                                                                                      });
                // The start point sits just above the top edge at −0.00285 and the end at about
                // 82.5 percent of the height, so the bottom 17.5 percent is padded with the last
                // stop's color.
                linearGradientBrush.StartPoint = new Point(0.5, -0.00285119);
                linearGradientBrush.EndPoint = new Point(0.5, 0.825156);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the highlight brush.
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                // Uses exactly the same stops and points as HoveringRecordCellBackground but as a
                // separate object, so highlight and hover look alike yet can be changed
                // independently.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#78DCEFFF"), 0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#78FFFFFF"),
                                                                                              0.549451),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#78E0F1FF"), 1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.5, -0.00285119);
                linearGradientBrush.EndPoint = new Point(0.5, 0.825156);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets the group area background brush.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the hex text straight to a Brush, rather than wrapping a converted
                // Color in a new SolidColorBrush as most other properties here do.
                return GridUtil.GetXamlConvertedValue<Brush>("#7687A5");
            }
        }

        /// <summary>
        /// Gets the group area foreground brush.
        /// </summary>
        public Brush GroupAreaForegroundBrush
        {
            get
            {
                // Group area text follows the header text color.
                return HeaderForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the header cell borders.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                // One Pen on the All side with thickness 0.3. The group cell borders forward here,
                // and the single-edge header borders further down use the same color and
                // thickness, so their lines match.
                return new CellBordersInfo
                {
                    All = new Pen(
                        new SolidColorBrush(
                            GridUtil.GetXamlConvertedValue<Color>("#000019")),0.3)
                };
            }
        }

        /// <summary>
        /// The header font.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                // Only family, size and weight are set; the other GridFontInfo properties keep
                // whatever defaults that type has. The weight stays Normal while the family name
                // itself names the semibold face, and GroupHeaderFont returns this same
                // construction.
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Segoe UI Semibold"),
                    FontSize=12,
                    FontWeight = FontWeights.Normal
                };
            }
        }

        /// <summary>
        /// Gets the value cell borders.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                // Horizontal and vertical edges use different colors, all at 0.25 thickness, and
                // each read creates four separate Pen and SolidColorBrush objects. The left and
                // right color matches SummaryCaptionBackground and the channel values of
                // ColumnOptionsPopupForeground.
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#B3C3D6")), 0.25),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#B3C3D6")), 0.25),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.25),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5")), 0.25)
                };
            }
        }

        /// <summary>
        /// Gets the value foreground brush.
        /// </summary>
        /// <returns>The Brush</returns>
        public Brush ValueForegroundBrush
        {
            get
            {
                // Root of the black text chain: hovering record cells, summary captions and rows,
                // and highlighted selections all end here, either through this property or
                // directly through InBuiltBlackBrush.
                return this.InBuiltBlackBrush;
            }
        }

        /// <summary>
        /// Gets the group header font.
        /// </summary>
        public GridFontInfo GroupHeaderFont
        {
            get
            {
                // Group headers use the header font. HeaderFont builds a new object each call, so
                // this property does too.
                return this.HeaderFont;
            }
        }

        /// <summary>
        /// Gets the group cell borders.
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                // Group cells take the header border, one 0.3-wide pen on every side, as a new
                // CellBordersInfo per read.
                return this.HeaderCellBorders;
            }
        }

        /// <summary>
        /// Gets the group cell border margins.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get
            {
                // Thickness arguments are in left, top, right, bottom order, so this gives 1 on
                // the left and top and 2 on the right and bottom.
                return new CellMarginsInfo(new Thickness(1, 1, 2, 2));
            }
        }
        /// <summary>
        /// Gets the value background brush.
        /// </summary>
        /// <returns>The brush</returns>
        public Brush ValueBackgroundBrush
        {
            get
            {
                // The shared frozen white, the same object RowBackground caches, unlike the black
                // foreground that is built new per call.
                return Brushes.White;
            }
        }
        /// <summary>
        /// Gets the header text margins.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get
            {
                // Only Left is set, to 12; the other sides keep CellMarginsInfo's defaults. Header
                // text is therefore indented three times as far as value text, whose left margin
                // is 4.
                return new CellMarginsInfo
                {
                    Left = 12
                };
            }
        }

        /// <summary>
        /// Gets the value text margins.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get
            {
                return new CellMarginsInfo
                {
                    Left = 4
                };
            }
        }

        /// <summary>
        /// Gets the summary caption background.
        /// </summary>
        public Brush SummaryCaptionBackground
        {
            get
            {
                // Same literal color as the left and right value cell borders, but built as its
                // own brush.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#D0DBE5"));
            }
        }

        /// <summary>
        /// Gets the summary row background.
        /// </summary>
        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FAAF40"));
            }
        }

        /// <summary>
        /// Gets the summary caption foreground.
        /// </summary>
        public Brush SummaryCaptionForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the summary caption font.
        /// </summary>
        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                // Summary captions and summary rows share the value font, and each read returns a
                // new GridFontInfo.
                return this.ValueFont;
            }
        }

        /// <summary>
        /// Gets the summary row foreground.
        /// </summary>
        public Brush SummaryRowForeground
        {
            get
            {
                return this.ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Gets the summary row font.
        /// </summary>
        public GridFontInfo SummaryRowFont
        {
            get
            {
                return this.ValueFont;
            }
        }

        /// <summary>
        /// Gets the row header selection background.
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get
            {
                // Same RGB text as the header border pens written as #000019, here with an
                // explicit FF alpha prefix.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF000019"));
            }
        }

        /// <summary>
        /// Gets the row header foreground.
        /// </summary>
        public Brush RowHeaderForeground
        {
            get
            {
                // Row header text uses this solid brush, while the row header background comes
                // from the header gradient.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6F7DA4"));
            }
        }

        /// <summary>
        /// Gets the current cell border brush.
        /// </summary>
        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#69A2E8"));
            }
        }

        /// <summary>
        /// Gets the current cell border width.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get
            {
                // A 0.2-wide line, thinner than the 0.25 value borders and the 0.3 header borders.
                return 0.2;
            }
        }

        /// <summary>
        /// Gets the highlight selection background.
        /// </summary>
        public Brush HighlightSelectionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F3F6F9"));
            }
        }

        /// <summary>
        /// Gets the highlight selection foreground.
        /// </summary>
        public Brush HighlightSelectionForeground
        {
            get
            {
                // Goes straight to InBuiltBlackBrush rather than through ValueForegroundBrush;
                // both paths end at a new black brush.
                return this.InBuiltBlackBrush;
            }
        }

        #region Column Options

        /// <summary>
        /// Gets the column options popup background.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                // A two-stop gradient with hex values close to, but not equal to, the header
                // colors, running from 1.6 to 99.9 percent of the height.
                var columActionPopupBackground = new LinearGradientBrush(new GradientStopCollection()
                                                                              {
                                                                                  new GradientStop(
                                                                                                      GridUtil.GetXamlConvertedValue
                                                                                                      <Color>("#FF385186"),
                                                                                                      0),
                                                                                  new GradientStop(
                                                                                                      GridUtil.GetXamlConvertedValue
                                                                                                      <Color>("#FF101E4C"),
                                                                                                      1)
                                                                              });
                columActionPopupBackground.StartPoint = new Point(0.5, 0.016);
                columActionPopupBackground.EndPoint = new Point(0.5, 0.999);
                return columActionPopupBackground;
            }
        }

        /// <summary>
        /// Gets the column options popup foreground.
        /// </summary>
        public Brush ColumnOptionsPopupForeground
        {
            get
            {
                // Built from byte channels rather than a hex string; 208, 219 and 229 are the same
                // values as the #D0DBE5 text used for the value cell side borders.
                return new SolidColorBrush(Color.FromArgb(255, 208, 219, 229));
            }
        }

        /// <summary>
        /// Gets the column options button background.
        /// </summary>
        public Brush ColumnOptionsButtonBackground
        {
            get
            {
                // Same channel values as ColumnOptionsCloseButtonBrush, but each brush is built
                // separately.
                return new SolidColorBrush(Color.FromArgb(255, 102, 146, 201));
            }
        }

        /// <summary>
        /// Gets the column options button border brush.
        /// </summary>
        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// Gets the column options close button brush.
        /// </summary>
        public Brush ColumnOptionsCloseButtonBrush
        {
            get
            {
                return new SolidColorBrush(Color.FromArgb(255, 102, 146, 201));
            }
        }

        /// <summary>
        /// Gets the filter button inner Brush
        /// </summary>
        public Brush FilterButtonInnerBrush
        {
            get
            {
                // DragDropIndicatorBrush also reads this property, so changing this color changes
                // the drag-drop indicator as well.
                return GridUtil.GetXamlConvertedValue<Brush>("#C2CFDE");
            }
        }

        /// <summary>
        /// Gets the filter button outer brush.
        /// </summary>
        public Brush FilterButtonOuterBrush
        {
            get
            {
                // Same hex text as FilterButtonHoverOuterBrush, so the outer brush does not change
                // on hover; only the inner brush does.
                return GridUtil.GetXamlConvertedValue<Brush>("#000019");
            }
        }

        /// <summary>
        /// Gets the filter button hover inner brush.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#6F7DA4");
            }
        }

        /// <summary>
        /// Gets the filter button hover outer brush.
        /// </summary>
        public Brush FilterButtonHoverOuterBrush
        {
            get
            {
                return GridUtil.GetXamlConvertedValue<Brush>("#000019");
            }
        }

        /// <summary>
        /// Gets the filter button applied brush.
        /// </summary>
        public Brush FilterButtonAppliedBrush
        {
            get
            {
                return Brushes.White;
            }
        }
        #endregion

        #region Plus Minus Btn Visual

        /// <summary>
        /// Gets the Leaf nodeplus minus button background.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                // A vertical two-stop gradient. Both points share x 0.570556, and the start y of
                // 2.58505e-05 is effectively the top edge, so the blend covers nearly the full
                // height.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection()
                                                                                      {
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FFB3C3D6"), 0),
                                                                                          new GradientStop(
                                                                                              GridUtil.GetXamlConvertedValue
                                                                                              <Color>("#FF6A7D99"), 1)
                                                                                      });
                linearGradientBrush.StartPoint = new Point(0.570556, 2.58505e-05);
                linearGradientBrush.EndPoint = new Point(0.570556, 0.99999);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Gets Foreground of the Plus Minus BUtton
        /// </summary>
        public Brush PlusMinusButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Gets BorderBrush of the Plus Minus Bbutton
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                // A new transparent SolidColorBrush rather than the shared Brushes.Transparent
                // used elsewhere in this class, so the returned object is not frozen.
                return new SolidColorBrush(Colors.Transparent);
            }
        }
        #endregion

        /// <summary>
        /// Gets header cell border containing left header and column header.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                // Only Top and Left get pens; Right and Bottom are left unassigned here. The color
                // and 0.3 width match HeaderCellBorders, so the corner lines up with the headers.
                return new CellBordersInfo
                {
                    Top =
                        new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#000019")), 0.3),
                    Left =
                        new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#000019")), 0.3)
                };
            }
        }

        /// <summary>
        /// Gets the nested header cell border.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                // Top edge only, with the same pen settings as the other header borders.
                return new CellBordersInfo
                {
                    Top =
                        new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#000019")), 0.3),
                };
            }
        }

        /// <summary>
        /// Gets the first header column border.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                // Left edge only, the mirror of LastHeaderColumnBorder, which sets only the right
                // edge with the same pen settings.
                return new CellBordersInfo
                {
                    Left =
                        new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#000019")), 0.3)
                };
            }
        }

        /// <summary>
        /// Gets the last header column border.
        /// </summary>
        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Right =
                        new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#000019")), 0.3)
                };
            }
        }

        #region Drop Dow Indicator

        /// <summary>
        /// Gets the drag drop indicator brush.
        /// </summary>
        public Brush DragDropIndicatorBrush
        {
            get
            {
                // Reuses the filter button inner brush rather than having a color of its own.
                return this.FilterButtonInnerBrush;
            }
        }

        /// <summary>
        /// Gets the drag drop indicator outer brush.
        /// </summary>
        public Brush DragDropIndicatorOuterBrush
        {
            get
            {
                // The shared frozen Brushes.Gray, not derived from any other property in this
                // class.
                return Brushes.Gray;
            }
        }

        #endregion

        /// <summary>
        /// Gets the Selected Group Caption Cell Background
        /// </summary>
        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // The selection brushes in this group are named WPF brushes, shared and frozen,
                // unlike the hex-based brushes built per call.
                return Brushes.BlanchedAlmond;
            }
        }

        /// <summary>
        /// Gets Group Caption Cell Selection Foreground
        /// </summary>
        public Brush GroupCaptionSelectionForeground
        {
            get
            {
                return Brushes.Green;
            }
        }

        /// <summary>
        /// Gets the Current Cell Background
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                return Brushes.Yellow;
            }
        }

        /// <summary>
        /// Gets the Current Cell Selection Foreground
        /// </summary>
        public Brush CurrentCellSelectionForeground
        {
            get
            {
                return Brushes.Brown;
            }
        }

        /// <summary>
        /// Gets the grid border brush.
        /// </summary>
        public Brush GridBorderBrush
        {
            get
            {
                // Comes from the system color settings rather than a literal, so the grid border
                // follows the operating system's window-frame color instead of this palette.
                return SystemColors.WindowFrameBrush;
            }
        }

        /// <summary>
        /// Gets the grid border thickness.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get
            {
                // A uniform one-unit border on all sides, thicker than any cell or header line in
                // this style.
                return new Thickness(1);
            }
        }

        #endregion
    }
}
