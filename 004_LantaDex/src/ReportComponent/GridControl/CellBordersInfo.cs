using System;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The four border pens of a cell; an unset side comes from the base styles' borders.
    /// </summary>
    [Serializable]
    public class CellBordersInfo : StyleInfoBase
    {
        public CellBordersInfo()
            : base(new CellBordersInfoStore())
        {
        }

        public CellBordersInfo(StyleInfoIdentityBase identity, CellBordersInfoStore store)
            : base(identity, store)
        {
        }

        protected override StyleInfoStore CreateStore()
        {
            return new CellBordersInfoStore();
        }

        /// <summary>The top pen; null for no line.</summary>
        public Pen Top
        {
            get { return GetValue<Pen>(CellBordersInfoStore.TopProperty); }
            set { SetValue(CellBordersInfoStore.TopProperty, value); }
        }

        /// <summary>The left pen.</summary>
        public Pen Left
        {
            get { return GetValue<Pen>(CellBordersInfoStore.LeftProperty); }
            set { SetValue(CellBordersInfoStore.LeftProperty, value); }
        }

        /// <summary>The bottom pen.</summary>
        public Pen Bottom
        {
            get { return GetValue<Pen>(CellBordersInfoStore.BottomProperty); }
            set { SetValue(CellBordersInfoStore.BottomProperty, value); }
        }

        /// <summary>The right pen.</summary>
        public Pen Right
        {
            get { return GetValue<Pen>(CellBordersInfoStore.RightProperty); }
            set { SetValue(CellBordersInfoStore.RightProperty, value); }
        }

        /// <summary>Sets the four pens at once; reads the top pen.</summary>
        public Pen All
        {
            get { return Top; }
            set
            {
                Top = value;
                Left = value;
                Bottom = value;
                Right = value;
            }
        }

        /// <summary>Sets the outer pens of a range: all four for a single cell.</summary>
        public Pen Outer
        {
            get { return Top; }
            set { All = value; }
        }

        /// <summary>Thickness of the top line, as text.</summary>
        public string TopThickness
        {
            get { return GetValue<string>(CellBordersInfoStore.TopThicknessProperty); }
            set { SetValue(CellBordersInfoStore.TopThicknessProperty, value); }
        }

        /// <summary>Thickness of the left line, as text.</summary>
        public string LeftThickness
        {
            get { return GetValue<string>(CellBordersInfoStore.LeftThicknessProperty); }
            set { SetValue(CellBordersInfoStore.LeftThicknessProperty, value); }
        }

        /// <summary>Thickness of the bottom line, as text.</summary>
        public string BottomThickness
        {
            get { return GetValue<string>(CellBordersInfoStore.BottomThicknessProperty); }
            set { SetValue(CellBordersInfoStore.BottomThicknessProperty, value); }
        }

        /// <summary>Thickness of the right line, as text.</summary>
        public string RightThickness
        {
            get { return GetValue<string>(CellBordersInfoStore.RightThicknessProperty); }
            set { SetValue(CellBordersInfoStore.RightThicknessProperty, value); }
        }
    }
}
