using System;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The values of a cell font.
    /// </summary>
    [Serializable]
    [StaticDataField("sd")]
    public class GridFontInfoStore : StyleInfoStore
    {
        private static StaticData sd = new StaticData(typeof(GridFontInfoStore), typeof(GridFontInfo), true);

        public static readonly StyleInfoProperty FontFamilyProperty = sd.CreateStyleInfoProperty(typeof(FontFamily), "FontFamily");
        public static readonly StyleInfoProperty FontSizeProperty = sd.CreateStyleInfoProperty(typeof(double), "FontSize");
        public static readonly StyleInfoProperty FontWeightProperty = sd.CreateStyleInfoProperty(typeof(FontWeight), "FontWeight");
        public static readonly StyleInfoProperty FontStyleProperty = sd.CreateStyleInfoProperty(typeof(FontStyle), "FontStyle");
        public static readonly StyleInfoProperty FontStretchProperty = sd.CreateStyleInfoProperty(typeof(FontStretch), "FontStretch");
        public static readonly StyleInfoProperty TextDecorationsProperty = sd.CreateStyleInfoProperty(typeof(TextDecorationCollection), "TextDecorations");
        public static readonly StyleInfoProperty OrientationProperty = sd.CreateStyleInfoProperty(typeof(System.Windows.Controls.Orientation), "Orientation");

        protected override StaticData StaticDataStore
        {
            get { return sd; }
        }

        public override object Clone()
        {
            GridFontInfoStore clone = new GridFontInfoStore();
            CopyTo(clone);
            return clone;
        }
    }

    /// <summary>
    /// The font of a cell; an unset value comes from the base styles' fonts.
    /// </summary>
    [Serializable]
    public class GridFontInfo : StyleInfoBase
    {
        public GridFontInfo()
            : base(new GridFontInfoStore())
        {
        }

        public GridFontInfo(StyleInfoIdentityBase identity, GridFontInfoStore store)
            : base(identity, store)
        {
        }

        protected override StyleInfoStore CreateStore()
        {
            return new GridFontInfoStore();
        }

        protected override object GetDefaultValue(StyleInfoProperty sip)
        {
            if (sip == GridFontInfoStore.FontFamilyProperty)
            {
                return new FontFamily("Segoe UI");
            }
            if (sip == GridFontInfoStore.FontSizeProperty)
            {
                return 12.0;
            }
            if (sip == GridFontInfoStore.FontWeightProperty)
            {
                return FontWeights.Normal;
            }
            if (sip == GridFontInfoStore.FontStyleProperty)
            {
                return FontStyles.Normal;
            }
            if (sip == GridFontInfoStore.FontStretchProperty)
            {
                return FontStretches.Normal;
            }
            return base.GetDefaultValue(sip);
        }

        /// <summary>The font family.</summary>
        public FontFamily FontFamily
        {
            get { return GetValue<FontFamily>(GridFontInfoStore.FontFamilyProperty); }
            set { SetValue(GridFontInfoStore.FontFamilyProperty, value); }
        }

        /// <summary>The size in pixels.</summary>
        public double FontSize
        {
            get { return GetValue<double>(GridFontInfoStore.FontSizeProperty); }
            set { SetValue(GridFontInfoStore.FontSizeProperty, value); }
        }

        /// <summary>The weight.</summary>
        public FontWeight FontWeight
        {
            get { return GetValue<FontWeight>(GridFontInfoStore.FontWeightProperty); }
            set { SetValue(GridFontInfoStore.FontWeightProperty, value); }
        }

        /// <summary>The style (normal, italic).</summary>
        public FontStyle FontStyle
        {
            get { return GetValue<FontStyle>(GridFontInfoStore.FontStyleProperty); }
            set { SetValue(GridFontInfoStore.FontStyleProperty, value); }
        }

        /// <summary>The stretch.</summary>
        public FontStretch FontStretch
        {
            get { return GetValue<FontStretch>(GridFontInfoStore.FontStretchProperty); }
            set { SetValue(GridFontInfoStore.FontStretchProperty, value); }
        }

        /// <summary>Underline and the like; null for none.</summary>
        public TextDecorationCollection TextDecorations
        {
            get { return GetValue<TextDecorationCollection>(GridFontInfoStore.TextDecorationsProperty); }
            set { SetValue(GridFontInfoStore.TextDecorationsProperty, value); }
        }

        /// <summary>The direction the text runs in.</summary>
        public System.Windows.Controls.Orientation Orientation
        {
            get { return GetValue<System.Windows.Controls.Orientation>(GridFontInfoStore.OrientationProperty); }
            set { SetValue(GridFontInfoStore.OrientationProperty, value); }
        }

        /// <summary>A new font with no value set, so every property reads its default.</summary>
        public static GridFontInfo Default
        {
            get { return new GridFontInfo(); }
        }

        /// <summary>Clears the weight.</summary>
        public void ResetFontWeight()
        {
            ResetValue(GridFontInfoStore.FontWeightProperty);
        }

        /// <summary>Clears the decorations.</summary>
        public void ResetTextDecorations()
        {
            ResetValue(GridFontInfoStore.TextDecorationsProperty);
        }
    }
}
