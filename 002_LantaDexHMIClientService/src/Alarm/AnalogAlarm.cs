/*
 * Exposes an analog alarm's settings as script-visible properties: delay, four limit values with
 * their message texts, dead bands, deviation limits and target, a custom expression, and
 * rate-of-change settings. The class declares no fields. Every getter reads the value from the
 * DataCenter singleton by path and property name, then casts it to the declared type. Every setter
 * goes through the inherited UpdateObjectValue. GetProperty answers the eight message-text names
 * itself and passes any other name to the base class.
 */
using System;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Alarm
{
    [Serializable]
    public class AnalogAlarm : AlarmBase
    {
        /// <summary>
        /// Uses the Complex visibility level, while every other property in this class uses the
        /// attribute with no argument.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Complex)]
        public DateTime LastTriggerTime
        {
            // Unlike most getters here, this one and DelayValue look the value up under ObjectPath
            // rather than AbsolutePath. The stored object must be a boxed DateTime, because
            // unboxing null throws NullReferenceException and unboxing any other type throws
            // InvalidCastException.
            get { return (DateTime)DataCenter.GetInstance().GetObjectValue(ObjectPath, "LastTriggerTime"); }
            set { base.UpdateObjectValue("LastTriggerTime", value); }
        }

        [ScriptVisible]
        public int DelayValue
        {
            // Unboxing needs an exact boxed int. A stored long 5 or double 5.0 throws
            // InvalidCastException, even though the number would fit.
            get { return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "DelayValue"); }
            set { base.UpdateObjectValue("DelayValue", value); }
        }

        [ScriptVisible]
        public double LowLowValue
        {
            // All double getters in this class unbox strictly. A stored boxed double 5.0 reads
            // fine, but a boxed int 5 throws InvalidCastException, and a null value throws
            // NullReferenceException.
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LowLowValue"); }
            set { base.UpdateObjectValue("LowLowValue", value); }
        }

        [ScriptVisible]
        public string LowLowContent
        {
            // String getters use a reference cast, so a null stored value comes back as null
            // instead of throwing; only a non-string object throws.
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LowLowContent"); }
            set { base.UpdateObjectValue("LowLowContent", value); }
        }

        [ScriptVisible]
        public double LowValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LowValue"); }
            set { base.UpdateObjectValue("LowValue", value); }
        }

        [ScriptVisible]
        public string LowContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LowContent"); }
            set { base.UpdateObjectValue("LowContent", value); }
        }

        [ScriptVisible]
        public double HighValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "HighValue"); }
            set { base.UpdateObjectValue("HighValue", value); }
        }

        [ScriptVisible]
        public string HighContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "HighContent"); }
            set { base.UpdateObjectValue("HighContent", value); }
        }

        [ScriptVisible]
        public double HighHighValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "HighHighValue"); }
            set { base.UpdateObjectValue("HighHighValue", value); }
        }

        [ScriptVisible]
        public string HighHighContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "HighHighContent"); }
            set { base.UpdateObjectValue("HighHighContent", value); }
        }

        [ScriptVisible]
        public double LimitDeadBandValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LimitDeadBandValue"); }
            set { base.UpdateObjectValue("LimitDeadBandValue", value); }
        }

        [ScriptVisible]
        public double LowerDeviationValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LowerDeviationValue"); }
            set { base.UpdateObjectValue("LowerDeviationValue", value); }
        }

        [ScriptVisible]
        public string LowerDeviationContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "LowerDeviationContent"); }
            set { base.UpdateObjectValue("LowerDeviationContent", value); }
        }

        [ScriptVisible]
        public double UpperDeviationValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "UpperDeviationValue"); }
            set { base.UpdateObjectValue("UpperDeviationValue", value); }
        }

        [ScriptVisible]
        public string UpperDeviationContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "UpperDeviationContent"); }
            set { base.UpdateObjectValue("UpperDeviationContent", value); }
        }

        [ScriptVisible]
        public double DeviationTargetValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "DeviationTargetValue"); }
            set { base.UpdateObjectValue("DeviationTargetValue", value); }
        }

        [ScriptVisible]
        public double DeviationDeadBandValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "DeviationDeadBandValue"); }
            set { base.UpdateObjectValue("DeviationDeadBandValue", value); }
        }

        /// <summary>
        /// Unlike the other properties ending in Value, this one is text rather than a number.
        /// </summary>
        [ScriptVisible]
        public string CustomerExpressionValue
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "CustomerExpressionValue"); }
            set { base.UpdateObjectValue("CustomerExpressionValue", value); }
        }

        [ScriptVisible]
        public string CustomerExpressionContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "CustomerExpressionContent"); }
            set { base.UpdateObjectValue("CustomerExpressionContent", value); }
        }

        [ScriptVisible]
        public double RateOfChangeValue
        {
            get { return (double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "RateOfChangeValue"); }
            set { base.UpdateObjectValue("RateOfChangeValue", value); }
        }

        [ScriptVisible]
        public string RateOfChangeContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "RateOfChangeContent"); }
            set { base.UpdateObjectValue("RateOfChangeContent", value); }
        }

        [ScriptVisible]
        public int RateOfChangeUnit
        {
            // Same strict int unboxing as DelayValue, but keyed on AbsolutePath.
            get { return (int)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "RateOfChangeUnit"); }
            set { base.UpdateObjectValue("RateOfChangeUnit", value); }
        }

        /// <summary>
        /// Matches exact, case-sensitive names and covers only the eight message-text properties.
        /// For example, "HighContent" returns that text from the store, while "HighValue" or
        /// "highcontent" falls through to base.GetProperty.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "LowLowContent":
                    return this.LowLowContent;

                case "LowContent":
                    return this.LowContent;

                case "HighContent":
                    return this.HighContent;

                case "HighHighContent":
                    return this.HighHighContent;

                case "RateOfChangeContent":
                    return this.RateOfChangeContent;

                case "LowerDeviationContent":
                    return this.LowerDeviationContent;

                case "UpperDeviationContent":
                    return this.UpperDeviationContent;

                case "CustomerExpressionContent":
                    return this.CustomerExpressionContent;
            }
            return base.GetProperty(propertyName);
        }
    }
}
