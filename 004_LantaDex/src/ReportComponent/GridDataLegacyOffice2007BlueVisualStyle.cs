/*
 * Supplies one fixed colour scheme for a data grid. Every member is a read-only property with no
 * input, returning brushes, pens, fonts, margins or thicknesses built from literal colour strings
 * and numbers. Most getters construct a new object on every read, so two reads of the same
 * property give distinct instances, and editing a returned brush changes only that copy. Many
 * properties only forward to another one, such as the black-brush group or the header background,
 * so a change to the target property reaches every property that forwards to it. Only
 * RowBackground and AlternateRowBackground keep state: they cache a brush in a private field on
 * first read and share it afterwards.
 */
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// One set of public properties serves both style interfaces, so renaming or removing a public
    /// property can break either interface implementation.
    /// </summary>
    public class GridDataLegacyOffice2007BlueVisualStyle : IGridDataVisualStyle, IGridDataNestedVisualStyle
    {
        #region RowHeaderBrushes
        /// <summary>
        /// Forwards to HeaderBackgroundBrush, so row headers get the same vertical gradient as
        /// column headers, freshly built on each read.
        /// </summary>
        public Brush RowHeaderBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        public Brush HoveringRecordCellForeground
        {
            get { return ValueForegroundBrush; }
        }

        /// <summary>
        /// Allocates a new black SolidColorBrush on each read. HeaderForegroundBrush,
        /// ValueForegroundBrush, CurrentCellBorderBrush and several other properties return this
        /// brush, directly or through another property, so changing its colour changes the colour
        /// of all of them.
        /// </summary>
        public Brush InBuiltBlackBrush
        {
            get { return new SolidColorBrush(Colors.Black); }
        }
        #endregion

        #region ColumnOptionsButtonBrushes
        /// <summary>
        /// Builds a four-stop vertical gradient. The stops at 0.304 and 0.31 are only 0.006 apart,
        /// so the colour changes almost abruptly there. That step lands at roughly 0.101 + 0.304 ×
        /// 0.899 ≈ 0.374 of the height, giving a hard band instead of a smooth blend.
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 0.304),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFEAE42"), 0.31),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBA6B"), 1)
                });
                // StartPoint and EndPoint are in the brush's default relative coordinates. Equal X
                // values make the gradient run straight down. Starting at Y 0.101 leaves the top
                // tenth painted in the first stop's colour under the default Pad spread.
                brush.StartPoint = new Point(0.5, 0.101);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// The expanded, hover and caption-selected border properties declare identical stops and
        /// points, but each builds its own brush, so all three must be edited to keep them
        /// matching.
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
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
        /// Uses the same colour string as the hover and caption-selected foregrounds, though each
        /// read constructs a separate SolidColorBrush.
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        /// <summary>
        /// Same layout as the expanded background, with a sharp step between offsets 0.499 and
        /// 0.507. That step lands near 0.101 + 0.499 × 0.899 ≈ 0.55 of the height.
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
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
                var brush = new LinearGradientBrush(new GradientStopCollection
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
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }

        /// <summary>
        /// The stops and points repeat PlusMinusExpandedButtonBackground exactly, so the
        /// caption-selected state looks the same as the expanded state. The two definitions are
        /// independent and must be changed together to stay alike.
        /// </summary>
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD4A1"), 0.012),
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
                var brush = new LinearGradientBrush(new GradientStopCollection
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
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF3F576F")); }
        }
        #endregion

        #region HeaderBrushes
        /// <summary>
        /// Its colour string differs from the one used by the header border pens only in the first
        /// two hex digits.
        /// </summary>
        public Brush HeaderInnerBorder
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#006593CF")); }
        }

        /// <summary>
        /// Assigns pens for Top, Bottom and Right only; no Left pen is set here.
        /// FirstHeaderColumnBorder and TopLeftCellHeaderCellBorder are the properties that define a
        /// Left pen for header cells. Each read creates three separate brushes of the same colour.
        /// </summary>
        public CellBordersInfo HeaderCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
                };
            }
        }

        /// <summary>
        /// Gives 0.5 on all four sides, because Thickness(double) applies one value to left, top,
        /// right and bottom.
        /// </summary>
        public Thickness HeaderInnerBorderThickness
        {
            get { return new Thickness(0.5); }
        }

        /// <summary>
        /// The stops are listed with offset 1 before offset 0. WPF places stops by offset, not list
        /// order, so the second-listed colour is still at the top and the first-listed at the
        /// bottom. Both colours use full 255 alpha through Color.FromArgb rather than parsed
        /// strings.
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(Color.FromArgb(255, 197, 222, 255), 1),
                    new GradientStop(Color.FromArgb(255, 249, 252, 255), 0)
                });
                // Spans the full height from Y 0 to Y 1, unlike the plus-minus gradients that
                // start at 0.101, so no strip is padded with a flat colour.
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        /// <summary>
        /// Returns InBuiltBlackBrush, a new black brush per read. HeaderHoverForegroundBrush reads
        /// through this property and changes along with it.
        /// </summary>
        public Brush HeaderForegroundBrush
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Declares the same stops and points as HeaderBackgroundBrush but does not forward to it,
        /// so changing the header gradient leaves the filter popup unchanged.
        /// </summary>
        public Brush FilterPopupBackgroundBrush
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(Color.FromArgb(255, 197, 222, 255), 1),
                    new GradientStop(Color.FromArgb(255, 249, 252, 255), 0)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush FilterPopupForegroundBrush
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Four stops with a sharp step between offsets 0.518 and 0.522.
        /// </summary>
        public Brush HeaderHoverBackgroundBrush
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFEE4"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE9A8"), 0.518),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFD767"), 0.522),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFE69F"), 1)
                });
                // Start and end lie slightly outside the 0 to 1 box, so only the interior of the
                // gradient is visible. The gradient length is 1.00518 + 0.0511562 = 1.0563362. The
                // top edge sits about 0.048 along it and the bottom edge about 0.995 along it.
                brush.StartPoint = new Point(0.5, -0.0511562);
                brush.EndPoint = new Point(0.5, 1.00518);
                return brush;
            }
        }

        public Brush HeaderHoverForegroundBrush
        {
            get { return HeaderForegroundBrush; }
        }

        /// <summary>
        /// Uses the same colour string as RowHeaderForeground and ColumnOptionsButtonBackground,
        /// each built separately.
        /// </summary>
        public Brush SortWidgetBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9AC6FF")); }
        }
        #endregion

        #region TableValueBrushes
        public Brush CurrentCellBorderBrush
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Matches the 0.2 width used by the header and group border pens.
        /// </summary>
        public double CurrentCellBorderWidth
        {
            get { return 0.2; }
        }

        /// <summary>
        /// Returns a new GridFontInfo on each read with size 12, normal weight, style and stretch,
        /// explicitly null TextDecorations and horizontal orientation. SummaryRowFont forwards
        /// here.
        /// </summary>
        public GridFontInfo ValueFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 12,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    FontWeight = FontWeights.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        public Brush HighlightBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#7FC0D8F1")); }
        }

        public Brush HighlightSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#A7CDF0")); }
        }

        public Brush HighlightSelectionForeground
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Parsed straight into a Brush from a string, rather than wrapping a parsed Color in a new
        /// SolidColorBrush as most properties do.
        /// </summary>
        public Brush GroupAreaBackgroundBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FFE3EFFF"); }
        }

        public Brush GroupAreaForegroundBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF154A93"); }
        }

        /// <summary>
        /// Unlike ValueFont, FontWeight is not set here, so it keeps whatever value a new
        /// GridFontInfo starts with. GroupHeaderFont forwards here, so both change together.
        /// </summary>
        public GridFontInfo HeaderFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 14,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        /// <summary>
        /// The top and bottom pens are 0.25 wide and the right pen is 0.5, so vertical separators
        /// draw twice as thick as horizontal ones. No Left pen is assigned.
        /// </summary>
        public CellBordersInfo ValueCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.25),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.25),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE3EFFF")), 0.5)
                };
            }
        }

        public Brush ValueForegroundBrush
        {
            get { return InBuiltBlackBrush; }
        }

        public GridFontInfo GroupHeaderFont
        {
            get { return HeaderFont; }
        }

        /// <summary>
        /// The only border set in this class that assigns all four sides, each 0.2 wide in the
        /// header border colour.
        /// </summary>
        public CellBordersInfo GroupCellBorders
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
                    Bottom = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
                };
            }
        }

        /// <summary>
        /// Thickness(1, 1, 2, 2) means left 1, top 1, right 2, bottom 2, so the right and bottom
        /// values are twice the others.
        /// </summary>
        public CellMarginsInfo GroupCellBorderMargins
        {
            get { return new CellMarginsInfo(new Thickness(1, 1, 2, 2)); }
        }

        /// <summary>
        /// Returns the shared Brushes.White instance, which WPF freezes, so callers cannot modify
        /// it. FilterButtonAppliedBrush returns the same object.
        /// </summary>
        public Brush ValueBackgroundBrush
        {
            get { return Brushes.White; }
        }

        /// <summary>
        /// Sets only Left and Right to 4; Top and Bottom keep the initial values of a new
        /// CellMarginsInfo.
        /// </summary>
        public CellMarginsInfo HeaderTextMargins
        {
            get { return new CellMarginsInfo { Left = 4, Right = 4 }; }
        }

        /// <summary>
        /// Only Left is set, so value text gets no right margin here, unlike header text.
        /// </summary>
        public CellMarginsInfo ValueTextMargins
        {
            get { return new CellMarginsInfo { Left = 4 }; }
        }

        public Brush SummaryCaptionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFFF")); }
        }

        public Brush SummaryRowBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFE7A2")); }
        }

        public Brush SummaryCaptionForeground
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#3764B0"); }
        }

        public GridFontInfo SummaryCaptionFont
        {
            get
            {
                return new GridFontInfo
                {
                    FontFamily = new FontFamily("Calibri"),
                    FontSize = 13,
                    FontStretch = FontStretches.Normal,
                    FontStyle = FontStyles.Normal,
                    TextDecorations = null,
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
            }
        }

        public Brush SummaryRowForeground
        {
            get { return ValueForegroundBrush; }
        }

        /// <summary>
        /// Forwards to ValueFont, so summary rows get a fresh copy of the value font on each read.
        /// </summary>
        public GridFontInfo SummaryRowFont
        {
            get { return ValueFont; }
        }
        #endregion

        #region ColumnHeaderSortBrushes
        /// <summary>
        /// Reuses the header gradient, so a selected row header has the same background as
        /// RowHeaderBackground.
        /// </summary>
        public Brush RowHeaderSelectionBackground
        {
            get { return HeaderBackgroundBrush; }
        }

        public Brush RowHeaderForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9AC6FF")); }
        }

        /// <summary>
        /// Both points sit at X 0.570556, so the gradient runs vertically. It runs from just below
        /// Y 0 to just above Y 1, covering virtually the whole height.
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFF8FF"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC0C8F0"), 1)
                });
                brush.StartPoint = new Point(0.570556, 2.58505E-05);
                brush.EndPoint = new Point(0.570556, 0.99999);
                return brush;
            }
        }

        public Brush PlusMinusButtonForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF304860")); }
        }

        public Brush PlusMinusButtonBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF90A8C0")); }
        }
        #endregion

        #region ColumnOptions
        /// <summary>
        /// Starts at Y 0.016 and ends at 0.999, so only a thin top strip is padded with the first
        /// stop's colour.
        /// </summary>
        public Brush ColumnOptionsPopupBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFFFFF"), 0),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC8DFFF"), 1)
                });
                brush.StartPoint = new Point(0.5, 0.016);
                brush.EndPoint = new Point(0.5, 0.999);
                return brush;
            }
        }

        public Brush ColumnOptionsPopupForeground
        {
            get { return InBuiltBlackBrush; }
        }

        public Brush ColumnOptionsButtonBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF9AC6FF")); }
        }

        public Brush ColumnOptionsCloseButtonBrush
        {
            get { return InBuiltBlackBrush; }
        }

        /// <summary>
        /// Shares its colour string with FilterButtonHoverInnerBrush. DragDropIndicatorBrush
        /// forwards here, so editing it also recolours the drag-drop indicator.
        /// </summary>
        public Brush FilterButtonInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#9AC6FF"); }
        }

        public Brush ColumnOptionsButtonBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#6593CF"); }
        }

        public Brush FilterButtonOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#6593CF"); }
        }

        /// <summary>
        /// The hover inner and outer brushes repeat the non-hover colour strings, so hovering does
        /// not change the filter button's colours.
        /// </summary>
        public Brush FilterButtonHoverInnerBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#9AC6FF"); }
        }

        public Brush FilterButtonHoverOuterBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#6593CF"); }
        }

        public Brush FilterButtonAppliedBrush
        {
            get { return Brushes.White; }
        }
        #endregion



        #region Borders
        /// <summary>
        /// Supplies only Top and Left, covering the left edge that HeaderCellBorders leaves without
        /// a pen.
        /// </summary>
        public CellBordersInfo TopLeftCellHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2),
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
                };
            }
        }
        #endregion

        #region Hovering
        /// <summary>
        /// Only a Top pen is assigned; the other sides stay at the CellBordersInfo defaults.
        /// </summary>
        public CellBordersInfo NestedHeaderCellBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Top = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
                };
            }
        }

        /// <summary>
        /// Assigns only a Left pen, mirroring LastHeaderColumnBorder, which assigns only a Right
        /// pen.
        /// </summary>
        public CellBordersInfo FirstHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Left = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
                };
            }
        }

        public CellBordersInfo LastHeaderColumnBorder
        {
            get
            {
                return new CellBordersInfo
                {
                    Right = new Pen(new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6593CF")), 0.2)
                };
            }
        }
        #endregion

        #region DragDropIndicatorBrush
        public Brush DragDropIndicatorBrush
        {
            get { return FilterButtonInnerBrush; }
        }

        /// <summary>
        /// Resolves through CurrentCellBorderBrush to InBuiltBlackBrush, so each read yields a new
        /// black brush.
        /// </summary>
        public Brush DragDropIndicatorOuterBrush
        {
            get { return CurrentCellBorderBrush; }
        }
        #endregion

        #region HoveringStylePropeties
        /// <summary>
        /// Builds a new SolidColorBrush from a named colour on each read.
        /// </summary>
        public Brush HoveringRecordCellBackground
        {
            get { return new SolidColorBrush(Colors.Chocolate); }
        }

        public Brush HoveringGroupCaptionCellBackground
        {
            get { return new SolidColorBrush(Colors.Yellow); }
        }

        public Brush HeaderOptionsHoverBackground
        {

            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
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
        /// The stop at offset 0.996 is listed first; this ordering has no effect, since WPF places
        /// stops by offset.
        /// </summary>
        public Brush HeaderOptionsCheckedBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFF7FBFD"), 0.996),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFC3D8FD"), 0)
                });
                // EndPoint Y 1.328 lies below the area, so the bottom edge reaches only (1 −
                // 0.155) / (1.328 − 0.155) ≈ 0.72 along the gradient. The colour at offset 0.996
                // is therefore never fully shown. The top 0.155 of the height is padded with the
                // offset-0 colour.
                brush.StartPoint = new Point(0.823, 0.155);
                brush.EndPoint = new Point(0.823, 1.328);
                return brush;
            }
        }

        public Brush HeaderOptionsBorderBrush
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF6C98D1")); }
        }

        #region BackgroundProperties
        /// <summary>
        /// Backing cache for RowBackground; it stays null until the first read and nothing in this
        /// class resets it.
        /// </summary>
        Brush rowBackground;
        /// <summary>
        /// Builds the brush once and then returns the same instance on every read, unlike most
        /// properties here. A caller that modifies the returned brush therefore changes it for
        /// every later reader.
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
        /// Backing cache for AlternateRowBackground; after the first read it holds the very same
        /// object as rowBackground.
        /// </summary>
        Brush alternateRowBackground;

        public Brush AlternateRowBackground
        {
            get
            {
                if (alternateRowBackground == null)
                {
                    // Copies the RowBackground reference instead of building a new brush, so
                    // alternate rows share the identical instance and look the same as ordinary
                    // rows. Reading AlternateRowBackground first also creates and caches
                    // RowBackground.
                    alternateRowBackground = RowBackground;
                }
                return alternateRowBackground;
            }    

        }

        public Brush GroupCaptionSelectionBackground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FFFFBD69")); }
        }

        public Brush GroupCaptionSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF15428B")); }
        }

        /// <summary>
        /// Five stops with a sharp step between offsets 0.298 and 0.304. Because the points span Y
        /// 0 to 1, that step sits at about 30% of the height.
        /// </summary>
        public Brush CurrentCellSelectionBackground
        {
            get
            {
                var brush = new LinearGradientBrush(new GradientStopCollection
                {
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFE8A567"), 0.006),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFA83D"), 0.298),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFF8D00"), 0.304),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFC551"), 0.963),
                    new GradientStop(GridUtil.GetXamlConvertedValue<Color>("#FFFFBC35"), 1)
                });
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
                return brush;
            }
        }

        public Brush CurrentCellSelectionForeground
        {
            get { return new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#FF485565")); }
        }

        /// <summary>
        /// Parsed directly into a Brush from the same colour string as HeaderOptionsBorderBrush,
        /// which instead wraps a parsed Color in a SolidColorBrush.
        /// </summary>
        public Brush GridBorderBrush
        {
            get { return GridUtil.GetXamlConvertedValue<Brush>("#FF6C98D1"); }
        }

        /// <summary>
        /// Thickness(1) gives one unit on every side.
        /// </summary>
        public Thickness GridBorderThickness
        {
            get { return new Thickness(1); }
        }

        #endregion

        #endregion

    }
}
