using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using LantaDex.ReportComponent.Commands;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A style: reads a property from its own store, else from its base styles in order, else
    /// gives the property's default.
    /// </summary>
    public interface IStyleInfo
    {
        /// <summary>True when the style's own store holds the property.</summary>
        bool HasValue(StyleInfoProperty sip);

        /// <summary>The value of the property, looked up through the base styles.</summary>
        object GetValue(StyleInfoProperty sip);

        /// <summary>True when no value is set on the style itself.</summary>
        bool IsEmpty { get; }
    }

    /// <summary>
    /// Gives a style its base styles and hears of its changes.
    /// </summary>
    public abstract class StyleInfoIdentityBase : IDisposable
    {
        /// <summary>
        /// The styles the given style takes unset values from, nearest first.
        /// </summary>
        public virtual IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return new IStyleInfo[0];
        }

        /// <summary>
        /// Called after a property of the style changed (sip null: several).
        /// </summary>
        public virtual void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
        }

        /// <summary>
        /// Called before a property of the style changes.
        /// </summary>
        public virtual void OnStyleChanging(StyleInfoBase style, StyleInfoProperty sip)
        {
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// The identity of a part style (font, borders, margins) held by an owner style under a
    /// property: its base styles are the same parts of the owner's base styles, and its changes
    /// are changes of the owner.
    /// </summary>
    public class StyleInfoSubObjectIdentity : StyleInfoIdentityBase
    {
        public StyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip)
        {
            Owner = owner;
            Sip = sip;
        }

        /// <summary>The style that holds the part.</summary>
        public StyleInfoBase Owner { get; private set; }

        /// <summary>The property the part is held under.</summary>
        public StyleInfoProperty Sip { get; private set; }

        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            List<IStyleInfo> result = new List<IStyleInfo>();
            if (Owner != null)
            {
                foreach (IStyleInfo baseStyle in Owner.GetBaseStyles())
                {
                    StyleInfoBase sub = baseStyle.GetValue(Sip) as StyleInfoBase;
                    if (sub != null)
                    {
                        result.Add(sub);
                    }
                }
            }
            return result.ToArray();
        }

        public override void OnStyleChanging(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (Owner != null)
            {
                Owner.OnStyleChanging(Sip);
            }
        }

        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (Owner != null)
            {
                Owner.OnStyleChanged(Sip);
            }
        }

        public override void Dispose()
        {
            Owner = null;
        }
    }

    /// <summary>
    /// The base of every style: a store of values, an identity giving base styles, and the
    /// default value of each property.
    /// </summary>
    [Serializable]
    public abstract class StyleInfoBase : IStyleInfo, INotifyPropertyChanged, ICloneable
    {
        private StyleInfoStore store;

        protected StyleInfoBase(StyleInfoStore store)
        {
            this.store = store;
        }

        protected StyleInfoBase(StyleInfoIdentityBase identity, StyleInfoStore store)
        {
            Identity = identity;
            this.store = store;
        }

        /// <summary>
        /// Raised after a property changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gives the base styles and hears of changes; may be null.
        /// </summary>
        [Browsable(false)]
        public StyleInfoIdentityBase Identity { get; set; }

        /// <summary>
        /// The values set on this style. A part style's store lives in its owner's store and is
        /// created there on the first write.
        /// </summary>
        [Browsable(false)]
        public StyleInfoStore Store
        {
            get
            {
                StyleInfoSubObjectIdentity sub = Identity as StyleInfoSubObjectIdentity;
                if (sub != null && sub.Owner != null)
                {
                    StyleInfoStore held = sub.Owner.Store.GetValue(sub.Sip) as StyleInfoStore;
                    if (held != null)
                    {
                        store = held;
                    }
                }
                return store;
            }
        }

        /// <summary>
        /// A new empty store of this style's kind.
        /// </summary>
        protected abstract StyleInfoStore CreateStore();

        /// <summary>
        /// The default value of a property no style sets.
        /// </summary>
        protected virtual object GetDefaultValue(StyleInfoProperty sip)
        {
            if (sip.IsSubObject)
            {
                return null;
            }
            return sip.PropertyType.IsValueType ? Activator.CreateInstance(sip.PropertyType) : null;
        }

        /// <summary>
        /// Creates the part style held under sip, bound to this style.
        /// </summary>
        protected virtual StyleInfoBase CreateSubObject(StyleInfoProperty sip, StyleInfoStore subStore)
        {
            StyleInfoBase sub = (StyleInfoBase)Activator.CreateInstance(sip.PropertyType);
            sub.store = subStore ?? sub.store;
            sub.Identity = new StyleInfoSubObjectIdentity(this, sip);
            return sub;
        }

        [Browsable(false)]
        public bool IsEmpty
        {
            get { return Store == null || Store.IsEmpty; }
        }

        /// <summary>
        /// The base styles, nearest first.
        /// </summary>
        public IStyleInfo[] GetBaseStyles()
        {
            return Identity != null ? Identity.GetBaseStyles(this) : new IStyleInfo[0];
        }

        public bool HasValue(StyleInfoProperty sip)
        {
            return Store != null && Store.IsValueSet(sip);
        }

        public object GetValue(StyleInfoProperty sip)
        {
            if (sip.IsSubObject)
            {
                return CreateSubObject(sip, Store != null ? Store.GetValue(sip) as StyleInfoStore : null);
            }
            object value;
            return TryGetValue(sip, out value) ? value : GetDefaultValue(sip);
        }

        /// <summary>
        /// The value set on this style or, failing that, on its base styles (nearest first).
        /// </summary>
        internal bool TryGetValue(StyleInfoProperty sip, out object value)
        {
            if (HasValue(sip))
            {
                value = Store.GetValue(sip);
                return true;
            }
            foreach (IStyleInfo baseStyle in GetBaseStyles())
            {
                StyleInfoBase styleBase = baseStyle as StyleInfoBase;
                if (styleBase != null)
                {
                    if (styleBase.TryGetValue(sip, out value))
                    {
                        return true;
                    }
                }
                else if (baseStyle.HasValue(sip))
                {
                    value = baseStyle.GetValue(sip);
                    return true;
                }
            }
            value = null;
            return false;
        }

        /// <summary>
        /// The value of the property as T.
        /// </summary>
        protected T GetValue<T>(StyleInfoProperty sip)
        {
            object value = GetValue(sip);
            return value is T ? (T)value : default(T);
        }

        public void SetValue(StyleInfoProperty sip, object value)
        {
            OnStyleChanging(sip);
            EnsureStore();
            StyleInfoBase sub = value as StyleInfoBase;
            if (sub != null)
            {
                StyleInfoStore subStore = sub.Store != null ? (StyleInfoStore)sub.Store.Clone() : null;
                if (subStore == null)
                {
                    store.ResetValue(sip);
                }
                else
                {
                    store.SetValue(sip, subStore);
                }
            }
            else
            {
                store.SetValue(sip, value);
            }
            OnStyleChanged(sip);
        }

        public void ResetValue(StyleInfoProperty sip)
        {
            if (Store == null || !Store.IsValueSet(sip))
            {
                return;
            }
            OnStyleChanging(sip);
            Store.ResetValue(sip);
            OnStyleChanged(sip);
        }

        /// <summary>
        /// Makes sure this style holds a store, creating a part style's store in its owner.
        /// </summary>
        private void EnsureStore()
        {
            StyleInfoSubObjectIdentity sub = Identity as StyleInfoSubObjectIdentity;
            if (sub != null && sub.Owner != null)
            {
                StyleInfoStore held = sub.Owner.Store.GetValue(sub.Sip) as StyleInfoStore;
                if (held == null)
                {
                    held = store ?? CreateStore();
                    sub.Owner.EnsureStore();
                    sub.Owner.store.SetValue(sub.Sip, held);
                }
                store = held;
            }
            if (store == null)
            {
                store = CreateStore();
            }
        }

        /// <summary>
        /// Applies the values of another style of the same kind.
        /// </summary>
        public void ModifyStyle(IStyleInfo style, StyleModifyType type)
        {
            StyleInfoBase source = style as StyleInfoBase;
            if (source == null || source.Store == null)
            {
                return;
            }
            OnStyleChanging(null);
            EnsureStore();
            store.ModifyStyle(source.Store, type);
            OnStyleChanged(null);
        }

        /// <summary>
        /// Copies the values of another style of the same kind, replacing this style's.
        /// </summary>
        public void CopyFrom(IStyleInfo style)
        {
            ModifyStyle(style, StyleModifyType.Copy);
        }

        internal void OnStyleChanging(StyleInfoProperty sip)
        {
            if (Identity != null)
            {
                Identity.OnStyleChanging(this, sip);
            }
        }

        internal void OnStyleChanged(StyleInfoProperty sip)
        {
            if (Identity != null)
            {
                Identity.OnStyleChanged(this, sip);
            }
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(sip != null ? sip.PropertyName : null));
            }
        }

        /// <summary>
        /// A style of the same kind holding a copy of this style's own values and no identity.
        /// </summary>
        public virtual object Clone()
        {
            StyleInfoBase copy = (StyleInfoBase)MemberwiseClone();
            copy.PropertyChanged = null;
            copy.Identity = null;
            copy.store = Store != null ? (StyleInfoStore)Store.Clone() : CreateStore();
            return copy;
        }
    }

    /// <summary>
    /// Shows a style in property editors as the list of its set values.
    /// </summary>
    public class StyleInfoBaseConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            StyleInfoBase style = value as StyleInfoBase;
            if (destinationType == typeof(string) && style != null && style.Store != null)
            {
                List<string> parts = new List<string>();
                foreach (StyleInfoProperty sip in style.Store.SetProperties)
                {
                    parts.Add(sip.PropertyName + "=" + Convert.ToString(style.Store.GetValue(sip), culture));
                }
                return string.Join("; ", parts);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
