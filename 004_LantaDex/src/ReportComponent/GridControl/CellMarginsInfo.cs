using System;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The values of cell margins.
    /// </summary>
    [Serializable]
    [StaticDataField("sd")]
    public class CellMarginsInfoStore : StyleInfoStore
    {
        private static StaticData sd = new StaticData(typeof(CellMarginsInfoStore), typeof(CellMarginsInfo), true);

        public static readonly StyleInfoProperty LeftProperty = sd.CreateStyleInfoProperty(typeof(double), "Left");
        public static readonly StyleInfoProperty TopProperty = sd.CreateStyleInfoProperty(typeof(double), "Top");
        public static readonly StyleInfoProperty RightProperty = sd.CreateStyleInfoProperty(typeof(double), "Right");
        public static readonly StyleInfoProperty BottomProperty = sd.CreateStyleInfoProperty(typeof(double), "Bottom");

        protected override StaticData StaticDataStore
        {
            get { return sd; }
        }

        public override object Clone()
        {
            CellMarginsInfoStore clone = new CellMarginsInfoStore();
            CopyTo(clone);
            return clone;
        }
    }

    /// <summary>
    /// The margins between a cell's border and its text.
    /// </summary>
    [Serializable]
    public class CellMarginsInfo : StyleInfoBase
    {
        public CellMarginsInfo()
            : base(new CellMarginsInfoStore())
        {
        }

        /// <summary>Margins taken from a thickness.</summary>
        public CellMarginsInfo(System.Windows.Thickness thickness)
            : this()
        {
            Left = thickness.Left;
            Top = thickness.Top;
            Right = thickness.Right;
            Bottom = thickness.Bottom;
        }

        public CellMarginsInfo(StyleInfoIdentityBase identity, CellMarginsInfoStore store)
            : base(identity, store)
        {
        }

        protected override StyleInfoStore CreateStore()
        {
            return new CellMarginsInfoStore();
        }

        public double Left
        {
            get { return GetValue<double>(CellMarginsInfoStore.LeftProperty); }
            set { SetValue(CellMarginsInfoStore.LeftProperty, value); }
        }

        public double Top
        {
            get { return GetValue<double>(CellMarginsInfoStore.TopProperty); }
            set { SetValue(CellMarginsInfoStore.TopProperty, value); }
        }

        public double Right
        {
            get { return GetValue<double>(CellMarginsInfoStore.RightProperty); }
            set { SetValue(CellMarginsInfoStore.RightProperty, value); }
        }

        public double Bottom
        {
            get { return GetValue<double>(CellMarginsInfoStore.BottomProperty); }
            set { SetValue(CellMarginsInfoStore.BottomProperty, value); }
        }
    }
}
