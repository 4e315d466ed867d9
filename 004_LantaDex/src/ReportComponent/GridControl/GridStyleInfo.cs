using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridFormulas;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The values of a cell style.
    /// </summary>
    [Serializable]
    [StaticDataField("sd")]
    public class GridStyleInfoStore : StyleInfoStore
    {
        private static StaticData sd = new StaticData(typeof(GridStyleInfoStore), typeof(GridStyleInfo), false);

        public static readonly StyleInfoProperty CellValueProperty = sd.CreateStyleInfoProperty(typeof(object), "CellValue");
        public static readonly StyleInfoProperty CellValueTypeProperty = sd.CreateStyleInfoProperty(typeof(Type), "CellValueType");
        public static readonly StyleInfoProperty FormatProperty = sd.CreateStyleInfoProperty(typeof(string), "Format");
        public static readonly StyleInfoProperty FormatProviderProperty = sd.CreateStyleInfoProperty(typeof(IFormatProvider), "FormatProvider");
        public static readonly StyleInfoProperty CultureInfoProperty = sd.CreateStyleInfoProperty(typeof(CultureInfo), "CultureInfo");
        public static readonly StyleInfoProperty CellTypeProperty = sd.CreateStyleInfoProperty(typeof(string), "CellType");
        public static readonly StyleInfoProperty ReadOnlyProperty = sd.CreateStyleInfoProperty(typeof(bool), "ReadOnly");
        public static readonly StyleInfoProperty EnabledProperty = sd.CreateStyleInfoProperty(typeof(bool), "Enabled");
        public static readonly StyleInfoProperty BackgroundProperty = sd.CreateStyleInfoProperty(typeof(Brush), "Background");
        public static readonly StyleInfoProperty ForegroundProperty = sd.CreateStyleInfoProperty(typeof(Brush), "Foreground");
        public static readonly StyleInfoProperty FontProperty = sd.CreateStyleInfoProperty(typeof(GridFontInfo), "Font");
        public static readonly StyleInfoProperty BordersProperty = sd.CreateStyleInfoProperty(typeof(CellBordersInfo), "Borders");
        public static readonly StyleInfoProperty BorderMarginsProperty = sd.CreateStyleInfoProperty(typeof(CellMarginsInfo), "BorderMargins");
        public static readonly StyleInfoProperty HorizontalAlignmentProperty = sd.CreateStyleInfoProperty(typeof(HorizontalAlignment), "HorizontalAlignment");
        public static readonly StyleInfoProperty VerticalAlignmentProperty = sd.CreateStyleInfoProperty(typeof(VerticalAlignment), "VerticalAlignment");
        public static readonly StyleInfoProperty TextWrappingProperty = sd.CreateStyleInfoProperty(typeof(TextWrapping), "TextWrapping");
        public static readonly StyleInfoProperty TextTrimmingProperty = sd.CreateStyleInfoProperty(typeof(TextTrimming), "TextTrimming");
        public static readonly StyleInfoProperty FlowDirectionProperty = sd.CreateStyleInfoProperty(typeof(FlowDirection), "FlowDirection");
        public static readonly StyleInfoProperty FormulaTagProperty = sd.CreateStyleInfoProperty(typeof(GridFormulaTag), "FormulaTag");
        public static readonly StyleInfoProperty TagProperty = sd.CreateStyleInfoProperty(typeof(object), "Tag");
        public static readonly StyleInfoProperty ToolTipProperty = sd.CreateStyleInfoProperty(typeof(object), "ToolTip");
        public static readonly StyleInfoProperty ConditionalFormatProperty = sd.CreateStyleInfoProperty(typeof(GridConditionalFormat), "ConditionalFormat");
        public static readonly StyleInfoProperty ConditionalFormatsProperty = sd.CreateStyleInfoProperty(typeof(GridConditionalFormatCollection), "ConditionalFormats");
        public static readonly StyleInfoProperty NumberFormatProperty = sd.CreateStyleInfoProperty(typeof(NumberFormatInfo), "NumberFormat");
        public static readonly StyleInfoProperty IsBackGroundAnimationEnabledProperty = sd.CreateStyleInfoProperty(typeof(bool), "IsBackGroundAnimationEnabled");
        public static readonly StyleInfoProperty BackgroundAnimationFromColorProperty = sd.CreateStyleInfoProperty(typeof(Color), "BackgroundAnimationFromColor");
        public static readonly StyleInfoProperty BackgroundAnimationToColorProperty = sd.CreateStyleInfoProperty(typeof(Color), "BackgroundAnimationToColor");
        public static readonly StyleInfoProperty IsAutoReverseEnabledProperty = sd.CreateStyleInfoProperty(typeof(bool), "IsAutoReverseEnabled");
        public static readonly StyleInfoProperty AnimationDurationProperty = sd.CreateStyleInfoProperty(typeof(Duration), "AnimationDuration");

        static GridStyleInfoStore()
        {
            FormatProviderProperty.SerializeXmlBehavior = SerializeXmlBehavior.Skip;
            FormulaTagProperty.SerializeXmlBehavior = SerializeXmlBehavior.Skip;
            TagProperty.SerializeXmlBehavior = SerializeXmlBehavior.Skip;
        }

        protected override StaticData StaticDataStore
        {
            get { return sd; }
        }

        public override object Clone()
        {
            GridStyleInfoStore clone = new GridStyleInfoStore();
            CopyTo(clone);
            return clone;
        }
    }

    /// <summary>
    /// The style of a cell: its value and how it looks. A style got from a model writes through to
    /// the model's cell; a style made with new holds its own values.
    /// </summary>
    [Serializable]
    public class GridStyleInfo : StyleInfoBase
    {
        public GridStyleInfo()
            : base(new GridStyleInfoStore())
        {
        }

        public GridStyleInfo(GridStyleInfoStore store)
            : base(store)
        {
        }

        public GridStyleInfo(StyleInfoIdentityBase identity, GridStyleInfoStore store)
            : base(identity, store)
        {
        }

        /// <summary>
        /// A style holding a copy of another style's own values.
        /// </summary>
        public GridStyleInfo(GridStyleInfo style)
            : base(style != null && style.Store != null ? (GridStyleInfoStore)style.Store.Clone() : new GridStyleInfoStore())
        {
        }

        /// <summary>
        /// The store holding this style's values.
        /// </summary>
        public new GridStyleInfoStore Store
        {
            get { return (GridStyleInfoStore)base.Store; }
        }

        protected override StyleInfoStore CreateStore()
        {
            return new GridStyleInfoStore();
        }

        protected override object GetDefaultValue(StyleInfoProperty sip)
        {
            if (sip == GridStyleInfoStore.CellTypeProperty)
            {
                return "TextBox";
            }
            if (sip == GridStyleInfoStore.EnabledProperty)
            {
                return true;
            }
            if (sip == GridStyleInfoStore.ForegroundProperty)
            {
                return Brushes.Black;
            }
            if (sip == GridStyleInfoStore.VerticalAlignmentProperty)
            {
                return VerticalAlignment.Top;
            }
            if (sip == GridStyleInfoStore.TextWrappingProperty)
            {
                return TextWrapping.NoWrap;
            }
            if (sip == GridStyleInfoStore.CellValueTypeProperty)
            {
                return null;
            }
            if (sip == GridStyleInfoStore.NumberFormatProperty)
            {
                return GetCulture(true).NumberFormat;
            }
            return base.GetDefaultValue(sip);
        }

        /// <summary>A style with no values of its own: every property reads its default.</summary>
        public static GridStyleInfo Default { get; } = new GridStyleInfo();

        /// <summary>How numbers are written (default: the cell's culture's).</summary>
        public NumberFormatInfo NumberFormat
        {
            get { return GetValue<NumberFormatInfo>(GridStyleInfoStore.NumberFormatProperty); }
            set { SetValue(GridStyleInfoStore.NumberFormatProperty, value); }
        }

        /// <summary>A changed cell's background flashes (table style).</summary>
        public bool IsBackGroundAnimationEnabled
        {
            get { return GetValue<bool>(GridStyleInfoStore.IsBackGroundAnimationEnabledProperty); }
            set { SetValue(GridStyleInfoStore.IsBackGroundAnimationEnabledProperty, value); }
        }

        public Color BackgroundAnimationFromColor
        {
            get { return GetValue<Color>(GridStyleInfoStore.BackgroundAnimationFromColorProperty); }
            set { SetValue(GridStyleInfoStore.BackgroundAnimationFromColorProperty, value); }
        }

        public Color BackgroundAnimationToColor
        {
            get { return GetValue<Color>(GridStyleInfoStore.BackgroundAnimationToColorProperty); }
            set { SetValue(GridStyleInfoStore.BackgroundAnimationToColorProperty, value); }
        }

        public bool IsAutoReverseEnabled
        {
            get { return GetValue<bool>(GridStyleInfoStore.IsAutoReverseEnabledProperty); }
            set { SetValue(GridStyleInfoStore.IsAutoReverseEnabledProperty, value); }
        }

        public Duration AnimationDuration
        {
            get { return GetValue<Duration>(GridStyleInfoStore.AnimationDurationProperty); }
            set { SetValue(GridStyleInfoStore.AnimationDurationProperty, value); }
        }

        /// <summary>
        /// The cell this style belongs to; null for a free style.
        /// </summary>
        public GridStyleInfoIdentity CellIdentity
        {
            get { return Identity as GridStyleInfoIdentity; }
        }

        /// <summary>Row of the cell; -1 for a free style.</summary>
        public int RowIndex
        {
            get { return CellIdentity != null ? CellIdentity.RowIndex : -1; }
        }

        /// <summary>Column of the cell; -1 for a free style.</summary>
        public int ColumnIndex
        {
            get { return CellIdentity != null ? CellIdentity.ColumnIndex : -1; }
        }

        /// <summary>The model of the cell; null for a free style.</summary>
        public GridModel Model
        {
            get { return CellIdentity != null ? CellIdentity.Model : null; }
        }

        /// <summary>The value of the cell.</summary>
        public object CellValue
        {
            get { return GetValue(GridStyleInfoStore.CellValueProperty); }
            set { SetValue(GridStyleInfoStore.CellValueProperty, value); }
        }

        /// <summary>True when the cell holds a value.</summary>
        public bool HasCellValue
        {
            get { return HasValue(GridStyleInfoStore.CellValueProperty); }
        }

        /// <summary>The type the value is read as; null keeps the value as given.</summary>
        public Type CellValueType
        {
            get { return GetValue<Type>(GridStyleInfoStore.CellValueTypeProperty); }
            set { SetValue(GridStyleInfoStore.CellValueTypeProperty, value); }
        }

        /// <summary>
        /// The value as text (a formula keeps its "="); setting it sets the value.
        /// </summary>
        public string Text
        {
            get
            {
                object value = CellValue;
                if (value == null)
                {
                    return string.Empty;
                }
                return value is IFormattable ? ((IFormattable)value).ToString(null, GetCulture(true)) : value.ToString();
            }
            set { CellValue = value; }
        }

        /// <summary>
        /// The text the cell shows: the value, or the result of its formula, in the cell's format.
        /// </summary>
        public string FormattedText
        {
            get { return GetFormattedText(CellValue); }
            set { Text = value; }
        }

        /// <summary>The .NET format string of the value.</summary>
        public string Format
        {
            get { return GetValue<string>(GridStyleInfoStore.FormatProperty); }
            set { SetValue(GridStyleInfoStore.FormatProperty, value); }
        }

        /// <summary>The format provider of the value.</summary>
        public IFormatProvider FormatProvider
        {
            get { return GetValue<IFormatProvider>(GridStyleInfoStore.FormatProviderProperty); }
            set { SetValue(GridStyleInfoStore.FormatProviderProperty, value); }
        }

        /// <summary>The culture of the value.</summary>
        public CultureInfo CultureInfo
        {
            get { return GetValue<CultureInfo>(GridStyleInfoStore.CultureInfoProperty); }
            set { SetValue(GridStyleInfoStore.CultureInfoProperty, value); }
        }

        /// <summary>The kind of cell: "TextBox", "FormulaCell", "ImageCell"...</summary>
        public string CellType
        {
            get { return GetValue<string>(GridStyleInfoStore.CellTypeProperty); }
            set { SetValue(GridStyleInfoStore.CellTypeProperty, value); }
        }

        /// <summary>True when the cell cannot be edited.</summary>
        public bool ReadOnly
        {
            get { return GetValue<bool>(GridStyleInfoStore.ReadOnlyProperty); }
            set { SetValue(GridStyleInfoStore.ReadOnlyProperty, value); }
        }

        /// <summary>False when the cell cannot be activated.</summary>
        public bool Enabled
        {
            get { return GetValue<bool>(GridStyleInfoStore.EnabledProperty); }
            set { SetValue(GridStyleInfoStore.EnabledProperty, value); }
        }

        /// <summary>The fill; null for none.</summary>
        public Brush Background
        {
            get { return GetValue<Brush>(GridStyleInfoStore.BackgroundProperty); }
            set { SetValue(GridStyleInfoStore.BackgroundProperty, value); }
        }

        /// <summary>The text colour.</summary>
        public Brush Foreground
        {
            get { return GetValue<Brush>(GridStyleInfoStore.ForegroundProperty); }
            set { SetValue(GridStyleInfoStore.ForegroundProperty, value); }
        }

        /// <summary>The font.</summary>
        public GridFontInfo Font
        {
            get { return (GridFontInfo)GetValue(GridStyleInfoStore.FontProperty); }
            set { SetValue(GridStyleInfoStore.FontProperty, value); }
        }

        /// <summary>The borders.</summary>
        public CellBordersInfo Borders
        {
            get { return (CellBordersInfo)GetValue(GridStyleInfoStore.BordersProperty); }
            set { SetValue(GridStyleInfoStore.BordersProperty, value); }
        }

        /// <summary>The margins between border and text.</summary>
        public CellMarginsInfo BorderMargins
        {
            get { return (CellMarginsInfo)GetValue(GridStyleInfoStore.BorderMarginsProperty); }
            set { SetValue(GridStyleInfoStore.BorderMarginsProperty, value); }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return GetValue<HorizontalAlignment>(GridStyleInfoStore.HorizontalAlignmentProperty); }
            set { SetValue(GridStyleInfoStore.HorizontalAlignmentProperty, value); }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return GetValue<VerticalAlignment>(GridStyleInfoStore.VerticalAlignmentProperty); }
            set { SetValue(GridStyleInfoStore.VerticalAlignmentProperty, value); }
        }

        public TextWrapping TextWrapping
        {
            get { return GetValue<TextWrapping>(GridStyleInfoStore.TextWrappingProperty); }
            set { SetValue(GridStyleInfoStore.TextWrappingProperty, value); }
        }

        public TextTrimming TextTrimming
        {
            get { return GetValue<TextTrimming>(GridStyleInfoStore.TextTrimmingProperty); }
            set { SetValue(GridStyleInfoStore.TextTrimmingProperty, value); }
        }

        public FlowDirection FlowDirection
        {
            get { return GetValue<FlowDirection>(GridStyleInfoStore.FlowDirectionProperty); }
            set { SetValue(GridStyleInfoStore.FlowDirectionProperty, value); }
        }

        /// <summary>The parsed formula and its last result.</summary>
        public GridFormulaTag FormulaTag
        {
            get { return GetValue<GridFormulaTag>(GridStyleInfoStore.FormulaTagProperty); }
            set { SetValue(GridStyleInfoStore.FormulaTagProperty, value); }
        }

        /// <summary>Data of the caller's own.</summary>
        public object Tag
        {
            get { return GetValue(GridStyleInfoStore.TagProperty); }
            set { SetValue(GridStyleInfoStore.TagProperty, value); }
        }

        public object ToolTip
        {
            get { return GetValue(GridStyleInfoStore.ToolTipProperty); }
            set { SetValue(GridStyleInfoStore.ToolTipProperty, value); }
        }

        /// <summary>The conditional format of the cell; null for none.</summary>
        public GridConditionalFormat ConditionalFormat
        {
            get { return GetValue<GridConditionalFormat>(GridStyleInfoStore.ConditionalFormatProperty); }
            set { SetValue(GridStyleInfoStore.ConditionalFormatProperty, value); }
        }

        /// <summary>True when the cell has a conditional format.</summary>
        public bool HasConditionalFormat
        {
            get { return ConditionalFormat != null; }
        }

        /// <summary>The conditional formats of the cell; null for none.</summary>
        public GridConditionalFormatCollection ConditionalFormats
        {
            get { return GetValue<GridConditionalFormatCollection>(GridStyleInfoStore.ConditionalFormatsProperty); }
            set { SetValue(GridStyleInfoStore.ConditionalFormatsProperty, value); }
        }

        /// <summary>True when the cell has conditional formats.</summary>
        public bool HasConditionalFormats
        {
            get { return ConditionalFormats != null && ConditionalFormats.Count > 0; }
        }

        /// <summary>True when the cell sets borders of its own.</summary>
        public bool HasBorders
        {
            get { return HasValue(GridStyleInfoStore.BordersProperty); }
        }

        public void ResetFormulaTag()
        {
            ResetValue(GridStyleInfoStore.FormulaTagProperty);
        }

        public void ResetBackground()
        {
            ResetValue(GridStyleInfoStore.BackgroundProperty);
        }

        public void ResetForeground()
        {
            ResetValue(GridStyleInfoStore.ForegroundProperty);
        }

        public void ResetCellValue()
        {
            ResetValue(GridStyleInfoStore.CellValueProperty);
        }

        public void ResetFormat()
        {
            ResetValue(GridStyleInfoStore.FormatProperty);
        }

        public void ResetBorders()
        {
            ResetValue(GridStyleInfoStore.BordersProperty);
        }

        /// <summary>
        /// The culture the value is shown in: the cell's own, else the current one.
        /// </summary>
        public CultureInfo GetCulture(bool useCurrentCulture)
        {
            CultureInfo culture = CultureInfo;
            if (culture != null)
            {
                return culture;
            }
            return useCurrentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// The text the value shows in this cell's format; a formula cell shows its result.
        /// </summary>
        public string GetFormattedText(object value)
        {
            GridModel model = Model;
            if (model != null)
            {
                GridCellModelBase cellModel = model.CellModels[CellType];
                if (cellModel != null)
                {
                    return cellModel.GetFormattedText(this, value, 0);
                }
            }
            return ValueConvert.FormatValue(value, CellValueType, Format, GetCulture(true), NumberFormat, FormatProvider);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
