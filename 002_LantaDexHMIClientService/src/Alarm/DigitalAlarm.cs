/*
 * Exposes a digital alarm's five message texts as script-visible string properties, one of them
 * for a custom expression. Each getter reads its text from the DataCenter singleton under
 * AbsolutePath and the property name. Each setter goes through the inherited UpdateObjectValue.
 * GetProperty resolves these five names itself and passes every other name to the base class.
 */
using System;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Alarm
{
    [Serializable]
    public class DigitalAlarm : AlarmBase
    {
        [ScriptVisible]
        public string OnAlarmContent
        {
            // A reference cast to string, so a missing (null) stored value is returned as null; a
            // non-string stored value throws InvalidCastException.
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "OnAlarmContent"); }
            set { UpdateObjectValue("OnAlarmContent", value); }
        }

        [ScriptVisible]
        public string OffAlarmContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "OffAlarmContent"); }
            set { UpdateObjectValue("OffAlarmContent", value); }
        }

        [ScriptVisible]
        public string OnToOffAlarmContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "OnToOffAlarmContent"); }
            set { UpdateObjectValue("OnToOffAlarmContent", value); }
        }

        [ScriptVisible]
        public string OffToOnAlarmContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "OffToOnAlarmContent"); }
            set { UpdateObjectValue("OffToOnAlarmContent", value); }
        }

        [ScriptVisible]
        public string CustomerExpressionContent
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "CustomerExpressionContent"); }
            set { UpdateObjectValue("CustomerExpressionContent", value); }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. For example, "OnAlarmContent" returns the
        /// stored text, but "onalarmcontent" or any name not in the five cases is answered by
        /// base.GetProperty.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "OffAlarmContent":
                    return this.OffAlarmContent;

                case "OffToOnAlarmContent":
                    return this.OffToOnAlarmContent;

                case "OnAlarmContent":
                    return this.OnAlarmContent;

                case "OnToOffAlarmContent":
                    return this.OnToOffAlarmContent;

                case "CustomerExpressionContent":
                    return this.CustomerExpressionContent;
            }
            return base.GetProperty(propertyName);
        }
    }
}
