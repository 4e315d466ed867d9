/*
 * Holds a cell's border style: a Pen and a string thickness for each of the four sides, all
 * registered on one static StaticData that every instance shares.
 */
using System;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    [Serializable]
    [StaticDataField("sd")]
    public class CellBordersInfoStore : StyleInfoStore
    {
        /// <summary>
        /// The property objects are static, so each construction applies these settings to all
        /// instances; only the four Pen properties serialize as strings, and the thickness ones
        /// keep their default behavior.
        /// </summary>
        public CellBordersInfoStore()
        {
            TopProperty.SerializeXmlBehavior = SerializeXmlBehavior.SerializeAsString;
            LeftProperty.SerializeXmlBehavior = SerializeXmlBehavior.SerializeAsString;
            BottomProperty.SerializeXmlBehavior = SerializeXmlBehavior.SerializeAsString;
            RightProperty.SerializeXmlBehavior = SerializeXmlBehavior.SerializeAsString;
        }

        /// <summary>
        /// Starts from an empty store and lets CopyTo fill in this store's values.
        /// </summary>
        public override Object Clone()
        {
            StyleInfoStore clone = new CellBordersInfoStore();
            this.CopyTo(clone);

            return clone;
        }

        protected override StaticData StaticDataStore
        {
            get
            {
                return sd;
            }
        }

        /// <summary>
        /// Static initializers run in textual order, so this field must stay above the property
        /// fields, which call it as they initialize.
        /// </summary>
        private static StaticData sd = new StaticData(typeof(CellBordersInfoStore), typeof(CellBordersInfo), true);

        public static readonly StyleInfoProperty TopProperty = sd.CreateStyleInfoProperty(typeof(Pen), "Top");
        public static readonly StyleInfoProperty LeftProperty = sd.CreateStyleInfoProperty(typeof(Pen), "Left");
        public static readonly StyleInfoProperty BottomProperty = sd.CreateStyleInfoProperty(typeof(Pen), "Bottom");
        public static readonly StyleInfoProperty RightProperty = sd.CreateStyleInfoProperty(typeof(Pen), "Right");
        public static readonly StyleInfoProperty TopThicknessProperty = sd.CreateStyleInfoProperty(typeof(String), "TopThickness");
        public static readonly StyleInfoProperty LeftThicknessProperty = sd.CreateStyleInfoProperty(typeof(String), "LeftThickness");
        public static readonly StyleInfoProperty BottomThicknessProperty = sd.CreateStyleInfoProperty(typeof(String), "BottomThickness");
        public static readonly StyleInfoProperty RightThicknessProperty = sd.CreateStyleInfoProperty(typeof(String), "RightThickness");
    }
}
