/*
 * Supplies one fixed set of brushes, fonts, pens, margins and thicknesses that a grid control
 * reads through the two visual-style interfaces this class implements. Nothing depends on grid
 * state: each getter builds a value from literal hex color strings via
 * GridUtil.GetXamlConvertedValue, returns a shared WPF brush, or forwards to another getter here.
 * Most getters build a new object on every read, so each caller gets its own instance. Only the
 * plain and alternate row backgrounds are created once and cached in fields. Because many
 * properties forward to others, editing one getter can restyle several parts of the grid at once.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;
using System.Windows.Media;
namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Holds no state apart from the two cached row brushes, so it needs no setup and its getters
    /// can be read in any order.
    /// </summary>
    public class GridDataBureauBlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        /// <summary>
        /// Cache for RowBackground. It stays null until that getter is first read; after that,
        /// every read returns this same object, so a change a caller makes to it shows wherever it
        /// is used.
        /// </summary>
        private Brush rowBackground;

        /// <summary>
        /// Cache for AlternateRowBackground, filled lazily in the same way as rowBackground.
        /// </summary>
        private Brush alternaterowBackground;

        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get the header gradient as a fresh
        /// instance on each read. RowHeaderSelectionBackground forwards there too, so selected and
        /// unselected row headers look the same.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get
            {
                return HeaderBackgroundBrush;
            }
        }

        /// <summary>
        /// Forwards to ValueForegroundBrush, so hovering over a record leaves its text color
        /// unchanged.
        /// </summary>
        public Brush HoveringRecordCellForeground
        {
            get
            {
                return ValueForegroundBrush;
            }
        }

        /// <summary>
        /// Builds a new black SolidColorBrush on each read instead of returning the shared
        /// Brushes.Black; SummaryCaptionForeground reads it.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get
            {
                return new SolidColorBrush(Colors.Black);
            }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get
            {
                return Brushes.Transparent;
            }
        }

        /// <summary>
        /// The three expanded-state plus/minus getters forward to the plain PlusMinusButton
        /// getters, so an expanded button is drawn exactly like a collapsed one.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                return PlusMinusButtonBackground;
            }
        }

        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return PlusMinusButtonBorderBrush;
            }
        }

        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return PlusMinusButtonForeground;
            }
        }

        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // Offsets run from 0 to 1 along the gradient axis. The first color fills the span
                // up to 0.015, shifts to the second by 0.029, blends slowly to the third at 0.985,
                // then takes a short final step to the fourth at 1.0.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEBA50"), 0.015),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE9A05"), 0.029),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE6800"), 0.985),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD85800"), 1.0)
                });
                // Points are relative to the painted element's bounding box, which is WPF's
                // default mapping mode. Fixing x at 0.5 and running y from 0 to 1 therefore makes
                // the gradient go straight from top edge to bottom edge at any element size; most
                // gradients below use the same pair.
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Reads PlusMinusHoverButtonBackground, so the hover border is a second copy of the fill
        /// gradient and does not stand out from it.
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return PlusMinusHoverButtonBackground;
            }
        }

        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Background, border and foreground in this caption-selected state all use one color
        /// string, so the glyph and border are the same color as the fill.
        /// </summary>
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
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7F7F7"), 0.23),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE8E8E8"), 0.991),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBCBCBC"), 1.0)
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
                // The last stop sits at 0.961, so the band from 0.961 to 1.0 is filled with that
                // last color, because WPF's default spread method pads past the final stop.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFBEBEBE"), 0.022),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFDEDEDE"), 0.249),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD5D5D5"), 0.956),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC6C6C6"), 0.961)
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
                // Same color string as HeaderInnerBorder, the cell border pens and
                // GridBorderBrush. No shared constant exists, so changing the grid line color
                // means editing each literal.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB"));
            }
        }

        public Brush RowBackground
        {
            get
            {
                // Lazy creation: the first read builds and stores the brush, and later reads skip
                // this branch and return the stored instance.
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
                if (alternaterowBackground == null)
                {
                    // Built only once, like RowBackground; alternating rows differ from plain rows
                    // only by this color.
                    alternaterowBackground = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFAFAFA"));
                }

                return alternaterowBackground;
            }
        }

        public Brush HeaderInnerBorder
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB"));
            }
        }

        public Thickness HeaderInnerBorderThickness
        {
            get
            {
                // Thickness takes left, top, right, bottom, so every side is 0.5 except the bottom
                // edge, which is 1.0.
                return new Thickness(0.5, 0.5, 0.5, 1.0);
            }
        }

        /// <summary>
        /// A two-stop vertical gradient. RowHeaderBackground and RowHeaderSelectionBackground
        /// forward here, and FilterPopupBackgroundBrush repeats the same stops, so all of them
        /// share this look.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F0F0"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD9D9D9"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush HeaderForegroundBrush => Brushes.MidnightBlue;

        /// <summary>
        /// Duplicates HeaderBackgroundBrush stop for stop rather than forwarding to it, so editing
        /// one gradient leaves the other as it was.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF0F0F0"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD9D9D9"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush FilterPopupForegroundBrush => Brushes.MidnightBlue;

        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                // The last stop is at 0.993, so the bottom 0.007 of the height is padded with its
                // color. An element 100 units tall gets a band about 0.7 units high.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF8F8F8"), 0.202),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFECECEC"), 0.986),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFB8B8B8"), 0.993)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// Forwards to HeaderForegroundBrush, so header text keeps its color on hover;
        /// GroupAreaForegroundBrush forwards there too.
        /// </summary>
        public Brush HeaderHoverForegroundBrush => HeaderForegroundBrush;

        /// <summary>
        /// Start of a forwarding chain: RowHeaderForeground reads this, PlusMinusButtonForeground
        /// reads RowHeaderForeground, and PlusMinusExpandedButtonForeground reads that. Changing
        /// this color therefore restyles all four.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF323232"));
            }
        }

        /// <summary>
        /// Returns a new GridFontInfo with a new FontFamily on each read. SummaryCaptionFont and
        /// SummaryRowFont forward here, and each read of them gets its own instance too.
        /// </summary>
        public GridFontInfo ValueFont => new GridFontInfo
        {
            FontFamily = new FontFamily("Segoe UI"),
            FontSize = 12.0,
            FontStretch = FontStretches.Normal,
            FontStyle = FontStyles.Normal,
            FontWeight = FontWeights.Normal,
            TextDecorations = null,
            Orientation = System.Windows.Controls.Orientation.Horizontal
        };

        public Brush HoveringRecordCellBackground
        {
            get
            {
                // Same three stops as HighlightBrush but built separately, so both must be edited
                // if they are meant to stay alike.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFEFE"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7F7F7"), 0.207),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4F4F4"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush HighlightBrush
        {
            get
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEFEFE"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7F7F7"), 0.207),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF4F4F4"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush GroupAreaBackgroundBrush
        {
            get
            {
                // Converts the string straight to a Brush, unlike most getters here, which convert
                // to a Color and wrap it in a new SolidColorBrush.
                return GridUtil.GetXamlConvertedValue<Brush>("#FFC6DFFF");
            }
        }

        public Brush GroupAreaForegroundBrush => HeaderForegroundBrush;

        /// <summary>
        /// Each side gets a new pen of width 0.0. Value cells use 0.22 and group cells 0.3.
        /// </summary>
        public CellBordersInfo HeaderCellBorders => new CellBordersInfo
        {
            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.0),
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.0),
            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.0),
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.0)
        };

        /// <summary>
        /// Sets only family and size, leaving every other font member at its GridFontInfo default,
        /// whereas ValueFont sets them all. GroupHeaderFont forwards here.
        /// </summary>
        public GridFontInfo HeaderFont => new GridFontInfo
        {
            FontFamily = new FontFamily("Segoe UI"),
            FontSize = 12.0
        };

        /// <summary>
        /// Four pens of width 0.22. NestedHeaderCellBorder forwards here, so nested headers use
        /// these value-cell lines instead of the header pens.
        /// </summary>
        public CellBordersInfo ValueCellBorders => new CellBordersInfo
        {
            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.22),
            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.22),
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.22),
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.22)
        };

        public Brush ValueForegroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF48525B"));
            }
        }

        public GridFontInfo GroupHeaderFont => HeaderFont;

        public CellBordersInfo GroupCellBorders => new CellBordersInfo
        {
            Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.3),
            Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.3),
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.3),
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 0.3)
        };

        /// <summary>
        /// In left, top, right, bottom order, group borders are inset 1 unit at the left and top
        /// and 2 units at the right and bottom.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins => new CellMarginsInfo(new Thickness(1.0, 1.0, 2.0, 2.0));

        public Brush ValueBackgroundBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"));
            }
        }

        /// <summary>
        /// Only Left is set, so header text starts 12 units in. That is three times the 4-unit
        /// inset of value text below.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins => new CellMarginsInfo
        {
            Left = 12.0
        };

        public CellMarginsInfo ValueTextMargins => new CellMarginsInfo
        {
            Left = 4.0
        };

        public Brush SummaryCaptionBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE6EEF7"));
            }
        }

        public Brush SummaryRowBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFEECA6"));
            }
        }

        /// <summary>
        /// Summary captions read InBuiltBlackBrush, while summary rows use MidnightBlue; both
        /// summary fonts are ValueFont.
        /// </summary>
        public Brush SummaryCaptionForeground => InBuiltBlackBrush;

        public GridFontInfo SummaryCaptionFont => ValueFont;

        public Brush SummaryRowForeground => Brushes.MidnightBlue;

        public GridFontInfo SummaryRowFont => ValueFont;

        public Brush RowHeaderSelectionBackground => HeaderBackgroundBrush;

        public Brush RowHeaderForeground => SortWidgetBrush;

        public Brush CurrentCellBorderBrush
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFD7401"));
            }
        }

        /// <summary>
        /// Width of the current-cell outline drawn with CurrentCellBorderBrush.
        /// </summary>
        public double CurrentCellBorderWidth => 0.5;

        public Brush HighlightSelectionBackground
        {
            get
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF96DDF7"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF0BB2F0"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush HighlightSelectionForeground => Brushes.White;

        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE6EEF7"));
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
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1.0)
                });
                // The axis runs from (0.168, 0.081) to (0.603, 0.712) of the bounding box, so the
                // gradient goes diagonally down and to the right. Points before the start or
                // beyond the end take the padded end colors, so the lower right area is a flat
                // fill of the second stop.
                linearGradientBrush.StartPoint = new Point(0.168, 0.081);
                linearGradientBrush.EndPoint = new Point(0.603, 0.712);
                return linearGradientBrush;
            }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFADADAD"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF838383"), 1.0)
                });
                // Here x moves only from 0.388 to 0.394, so the axis is nearly vertical and spans
                // y from 0.196 to 0.762. Above and below that span, the end colors are padded.
                linearGradientBrush.StartPoint = new Point(0.388, 0.196);
                linearGradientBrush.EndPoint = new Point(0.394, 0.762);
                return linearGradientBrush;
            }
        }

        public Brush ColumnOptionsCloseButtonBrush => Brushes.AliceBlue;

        public Brush FilterButtonInnerBrush
        {
            get
            {
                // Same stops and axis as ColumnOptionsButtonBackground. DragDropIndicatorBrush
                // forwards here, so editing this gradient also changes the drag-drop indicator.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD6D6D6"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.168, 0.081);
                linearGradientBrush.EndPoint = new Point(0.603, 0.712);
                return linearGradientBrush;
            }
        }

        public Brush FilterButtonOuterBrush
        {
            get
            {
                // Same stops and axis as ColumnOptionsButtonBorderBrush.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFADADAD"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FF838383"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.388, 0.196);
                linearGradientBrush.EndPoint = new Point(0.394, 0.762);
                return linearGradientBrush;
            }
        }

        /// <summary>
        /// These two hover strings have six hex digits and no alpha pair, unlike the eight-digit
        /// strings used elsewhere here.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush => GridUtil.GetXamlConvertedValue<Brush>("#6F9DDA");

        public Brush FilterButtonHoverOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#3E6398");

        public Brush FilterButtonAppliedBrush => Brushes.White;

        public Brush PlusMinusButtonBackground
        {
            get
            {
                // Shared by the collapsed and expanded plus/minus buttons.
                // PlusMinusButtonBorderBrush reads it, so border and fill are the same color.
                return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF5B5B5B"));
            }
        }

        public Brush PlusMinusButtonForeground => RowHeaderForeground;

        public Brush PlusMinusButtonBorderBrush => PlusMinusButtonBackground;

        /// <summary>
        /// Only the left pen is set, at width 1.0; top, right and bottom keep their CellBordersInfo
        /// defaults.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder => new CellBordersInfo
        {
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 1.0)
        };

        public CellBordersInfo NestedHeaderCellBorder => ValueCellBorders;

        /// <summary>
        /// Left edge only, at width 1.0, in a color none of the other pens use;
        /// LastHeaderColumnBorder below sets only the right edge.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder => new CellBordersInfo
        {
            Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE4E4E4")), 1.0)
        };

        public CellBordersInfo LastHeaderColumnBorder => new CellBordersInfo
        {
            Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFC7C8CB")), 1.0)
        };

        public Brush DragDropIndicatorBrush => FilterButtonInnerBrush;

        public Brush DragDropIndicatorOuterBrush => GridUtil.GetXamlConvertedValue<Brush>("#FF000000");

        public Brush GroupCaptionSelectionBackground
        {
            get
            {
                // Same four stops and vertical axis as PlusMinusHoverButtonBackground, but rebuilt
                // here rather than forwarded, so the two differ if only one is edited.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEBA50"), 0.015),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE9A05"), 0.029),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFE6800"), 0.985),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFD85800"), 1.0)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush GroupCaptionSelectionForeground => Brushes.White;

        public Brush CurrentCellSelectionBackground
        {
            get
            {
                // The last stop is at 0.918, so the bottom 8.2 percent is padded with its color.
                // For a 20-unit cell that band is about 1.6 units high.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFD9605"), 0.0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFD6D01"), 0.918)
                });
                linearGradientBrush.StartPoint = new Point(0.5, 0.0);
                linearGradientBrush.EndPoint = new Point(0.5, 1.0);
                return linearGradientBrush;
            }
        }

        public Brush CurrentCellSelectionForeground => GridUtil.GetXamlConvertedValue<Brush>("#FFFFFFFF");

        public Brush GridBorderBrush => GridUtil.GetXamlConvertedValue<Brush>("#FFC7C8CB");

        /// <summary>
        /// Uniform 1.0 on all four sides of the outer grid border.
        /// </summary>
        public Thickness GridBorderThickness => new Thickness(1.0);
    }
}
