/*
 * Flat row type for spreadsheet export and import of alarms. The AlarmViewModel constructor copies
 * the shared fields, then fills either the analog or the digital group of columns and marks every
 * column of the other group N/A. TransferToAlarmViewModel reverses this, copying shared fields
 * unconditionally and each type-specific column only when it is not N/A, parsing numeric columns
 * back from text. ExcelCellFormat attributes give each property a header text and an Order from 0
 * to 32.
 */
using DIAView.Common.Excel.Configuration;
using SCADA.RTDB.Model.Alarm;

namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    public class AlarmExportModel
    {
        /// <summary>
        /// Marker for columns that do not apply to the alarm's kind; import compares with ordinal
        /// string inequality, so n/a or a padded N/A counts as real data.
        /// </summary>
        private const string NAFlag = "N/A";

        /// <summary>
        /// Leaves every string property null and Level and AlarmFlag at zero.
        /// </summary>
        public AlarmExportModel()
        {
        }

        /// <summary>
        /// The two type checks are independent; an AlarmVariable that is neither AnalogAlarm nor
        /// DigitalAlarm leaves all 27 type-specific columns null.
        /// </summary>
        public AlarmExportModel(AlarmViewModel alarmViewModel)
        {
            // Shared columns are copied as they are for every alarm kind, with Level and AlarmFlag
            // kept as integers.
            Name = alarmViewModel.Name;
            VariablePath = alarmViewModel.VariablePath;
            Level = alarmViewModel.Level;
            AlarmFlag = alarmViewModel.AlarmFlag;
            Description = alarmViewModel.Description;
            ConvertSetValueChildren = alarmViewModel.ConvertSetValueChildren;
            // Analog alarm: numeric settings are stored as their ToString text under the current
            // culture, so 1.5 becomes 1,5 where the decimal separator is a comma, and the Parse
            // calls on import read with that same culture.
            if (alarmViewModel.AlarmVariable is AnalogAlarm)
            {
                LowLowContent = alarmViewModel.LowLowContent;
                LowLowValue = alarmViewModel.LowLowValue.ToString();
                LowContent = alarmViewModel.LowContent;
                LowValue = alarmViewModel.LowValue.ToString();
                HighContent = alarmViewModel.HighContent;
                HighValue = alarmViewModel.HighValue.ToString();
                HighHighContent = alarmViewModel.HighHighContent;
                HighHighValue = alarmViewModel.HighHighValue.ToString();
                // The limit dead band, like the deviation settings after it, is exported as text
                // and parsed back with double.Parse.
                LimitDeadBandValue = alarmViewModel.LimitDeadBandValue.ToString();
                UpperDeviationContent = alarmViewModel.UpperDeviationContent;
                UpperDeviationValue = alarmViewModel.UpperDeviationValue.ToString();
                LowerDeviationContent = alarmViewModel.LowerDeviationContent;
                LowerDeviationValue = alarmViewModel.LowerDeviationValue.ToString();
                DeviationTargetValue = alarmViewModel.DeviationTargetValue.ToString();
                DeviationDeadBandValue = alarmViewModel.DeviationDeadBandValue.ToString();
                DelayValue = alarmViewModel.DelayValue.ToString();
                RateOfChangeContent = alarmViewModel.RateOfChangeContent;
                RateOfChangeValue = alarmViewModel.RateOfChangeValue.ToString();
                RateOfChangeUnit = alarmViewModel.RateOfChangeUnit.ToString();
                // The null-conditional call keeps a missing expression as null; on import a null
                // cell is not N/A, so it is copied back as null.
                CustomerExpressionValue = alarmViewModel.CustomerExpressionValue?.ToString();
                CustomerExpressionContent = alarmViewModel.CustomerExpressionContent;
                OffAlarmContent = NAFlag;
                OnAlarmContent = NAFlag;
                OffToOnAlarmContent = NAFlag;
                OnToOffAlarmContent = NAFlag;
                // The OnOff expression pair belongs to the digital group, so an analog row marks
                // it N/A although the analog expression pair above is filled.
                CustomerExpressionValueOnOff = NAFlag;
                CustomerExpressionContentOnOff = NAFlag;

            }

            // Digital alarm: every analog column, including the analog expression pair, is N/A,
            // while the on/off message contents and the OnOff expression pair are copied.
            if (alarmViewModel.AlarmVariable is DigitalAlarm)
            {
                LowLowContent = NAFlag;
                LowLowValue = NAFlag;
                LowContent = NAFlag;
                LowValue = NAFlag;
                HighContent = NAFlag;
                HighValue = NAFlag;
                HighHighContent =NAFlag;
                HighHighValue = NAFlag;
                LimitDeadBandValue = NAFlag;
                UpperDeviationContent = NAFlag;
                UpperDeviationValue = NAFlag;
                LowerDeviationContent = NAFlag;
                LowerDeviationValue = NAFlag;
                DeviationTargetValue = NAFlag;
                DeviationDeadBandValue = NAFlag;
                DelayValue = NAFlag;
                RateOfChangeContent = NAFlag;
                RateOfChangeValue = NAFlag;
                RateOfChangeUnit = NAFlag;
                CustomerExpressionValue = NAFlag;
                CustomerExpressionContent = NAFlag;
                OffAlarmContent = alarmViewModel.OffAlarmContent;
                OnAlarmContent = alarmViewModel.OnAlarmContent;
                OffToOnAlarmContent = alarmViewModel.OffToOnAlarmContent;
                OnToOffAlarmContent = alarmViewModel.OnToOffAlarmContent;
                CustomerExpressionValueOnOff = alarmViewModel.CustomerExpressionValueOnOff;
                CustomerExpressionContentOnOff = alarmViewModel.CustomerExpressionContentOnOff;
            }
           
        }
        /// <summary>
        /// Each column's header text and Order come from this attribute; the Order values here run
        /// from 0 to 32 in declaration order.
        /// </summary>
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name { get; set; }
        [ExcelCellFormat(HeadName = "VariablePath", Order = 1)]
        public string VariablePath { get; set; }
        [ExcelCellFormat(HeadName = "Level", Order = 2)]
        public int Level { get; set; }
        [ExcelCellFormat(HeadName = "AlarmFlag", Order = 3)]
        public int AlarmFlag { get; set; }
        [ExcelCellFormat(HeadName = "Description", Order = 4)]
        public string Description { get; set; }
        /// <summary>
        /// The spreadsheet header for this property is FixValueAlarm, not the property name.
        /// </summary>
        [ExcelCellFormat(HeadName = "FixValueAlarm", Order = 5)]
        public string ConvertSetValueChildren { get; set; }

        [ExcelCellFormat(HeadName = "LowLowContent", Order = 6)]
        public string LowLowContent { get; set; }
        [ExcelCellFormat(HeadName = "LowLowValue", Order = 7)]
        public string LowLowValue { get; set; }
        [ExcelCellFormat(HeadName = "LowContent", Order = 8)]
        public string LowContent { get; set; }
        [ExcelCellFormat(HeadName = "LowValue", Order = 9)]
        public string LowValue { get; set; }
        [ExcelCellFormat(HeadName = "HighContent", Order = 10)]
        public string HighContent { get; set; }
        [ExcelCellFormat(HeadName = "HighValue", Order = 11)]
        public string HighValue { get; set; }
        [ExcelCellFormat(HeadName = "HighHighContent", Order = 12)]
        public string HighHighContent { get; set; }
        [ExcelCellFormat(HeadName = "HighHighValue", Order = 13)]
        public string HighHighValue { get; set; }
        [ExcelCellFormat(HeadName = "LimitDeadBandValue", Order = 14)]
        public string LimitDeadBandValue { get; set; }
        [ExcelCellFormat(HeadName = "UpperDeviationContent", Order = 15)]
        public string UpperDeviationContent { get; set; }
        [ExcelCellFormat(HeadName = "UpperDeviationValue", Order = 16)]
        public string UpperDeviationValue { get; set; }
        [ExcelCellFormat(HeadName = "LowerDeviationContent", Order = 17)]
        public string LowerDeviationContent { get; set; }
        [ExcelCellFormat(HeadName = "LowerDeviationValue", Order = 18)]
        public string LowerDeviationValue { get; set; }
        [ExcelCellFormat(HeadName = "DeviationTargetValue", Order = 19)]
        public string DeviationTargetValue { get; set; }
        [ExcelCellFormat(HeadName = "DeviationDeadBandValue", Order = 20)]
        public string DeviationDeadBandValue { get; set; }
        [ExcelCellFormat(HeadName = "DelayValue", Order = 21)]
        public string DelayValue { get; set; }
        [ExcelCellFormat(HeadName = "RateOfChangeContent", Order = 22)]
        public string RateOfChangeContent { get; set; }
        [ExcelCellFormat(HeadName = "RateOfChangeValue", Order = 23)]
        public string RateOfChangeValue { get; set; }
        [ExcelCellFormat(HeadName = "RateOfChangeUnit", Order = 24)]
        public string RateOfChangeUnit { get; set; }
        [ExcelCellFormat(HeadName = "CustomerExpressionValue", Order = 25)]
        public string CustomerExpressionValue { get; set; }
        [ExcelCellFormat(HeadName = "CustomerExpressionContent", Order = 26)]
        public string CustomerExpressionContent { get; set; }
        [ExcelCellFormat(HeadName = "OffAlarmContent", Order = 27)]
        public string OffAlarmContent { get; set; }
        [ExcelCellFormat(HeadName = "OnAlarmContent", Order = 28)]
        public string OnAlarmContent { get; set; }
        [ExcelCellFormat(HeadName = "OffToOnAlarmContent", Order = 29)]
        public string OffToOnAlarmContent { get; set; }
        [ExcelCellFormat(HeadName = "OnToOffAlarmContent", Order = 30)]
        public string OnToOffAlarmContent { get; set; }
        [ExcelCellFormat(HeadName = "CustomerExpressionValueOnOff", Order = 31)]
        public string CustomerExpressionValueOnOff { get; set; }
        [ExcelCellFormat(HeadName = "CustomerExpressionContentOnOff", Order = 32)]
        public string CustomerExpressionContentOnOff { get; set; }

        /// <summary>
        /// Builds a new AlarmViewModel from one row. Every field outside the shared group is
        /// assigned only when its text differs from N/A, so skipped fields keep the new view
        /// model's starting values. For a digital row, a LowLowValue of N/A is skipped while
        /// OnAlarmContent is copied.
        /// </summary>
        public AlarmViewModel TransferToAlarmViewModel()
        {
            AlarmViewModel alarmViewModel = new AlarmViewModel();
            alarmViewModel.Name = Name;
            // The path is applied through SetVariablePath, while the constructor reads it from the
            // VariablePath property.
            alarmViewModel.SetVariablePath(VariablePath);
            alarmViewModel.Level = Level;
            alarmViewModel.AlarmFlag = AlarmFlag;
            alarmViewModel.Description = Description;
            alarmViewModel.ConvertSetValueChildren = ConvertSetValueChildren;
            // Content columns are plain strings, so each is copied unchanged whenever it differs
            // from N/A, including empty or null cells.
            if (LowLowContent!=NAFlag)
            {
                alarmViewModel.LowLowContent = LowLowContent;
            }

            if (LowLowValue != NAFlag)
            {
                // Numeric columns must hold a number in the current culture's format or exactly
                // N/A; double.Parse throws FormatException for text such as abc and
                // ArgumentNullException for a null cell, ending the whole conversion.
                alarmViewModel.LowLowValue = double.Parse(LowLowValue);
            }

            if (LowContent != NAFlag)
            {
                alarmViewModel.LowContent = LowContent;
            }
            if (LowValue != NAFlag)
            {
                alarmViewModel.LowValue = double.Parse(LowValue);
            }

            if (HighContent != NAFlag)
            {
                alarmViewModel.HighContent = HighContent;
            }
            if (HighValue != NAFlag)
            {
                alarmViewModel.HighValue = double.Parse(HighValue);
            }

            if (HighHighContent != NAFlag)
            {
                alarmViewModel.HighHighContent = HighHighContent;
            }

            if (HighHighValue != NAFlag)
            {
                alarmViewModel.HighHighValue = double.Parse(HighHighValue);
            }

            if (LimitDeadBandValue != NAFlag)
            {
                alarmViewModel.LimitDeadBandValue = double.Parse(LimitDeadBandValue);
            }

            if (UpperDeviationContent!=NAFlag)
            {
                alarmViewModel.UpperDeviationContent = UpperDeviationContent;
            }

            if (UpperDeviationValue!=NAFlag)
            {
                alarmViewModel.UpperDeviationValue = double.Parse(UpperDeviationValue);
            }

            if (LowerDeviationContent != NAFlag)
            {
                alarmViewModel.LowerDeviationContent = LowerDeviationContent;
            }

            if (LowerDeviationValue != NAFlag)
            {
                alarmViewModel.LowerDeviationValue = double.Parse(LowerDeviationValue);
            }


            if (DeviationTargetValue != NAFlag)
            {
                alarmViewModel.DeviationTargetValue = double.Parse(DeviationTargetValue);
            }

            if (DeviationDeadBandValue != NAFlag)
            {
                alarmViewModel.DeviationDeadBandValue = double.Parse(DeviationDeadBandValue);
            }

            if (DelayValue != NAFlag)
            {
                // DelayValue is read with int.Parse, so decimal text such as 2.5 throws
                // FormatException rather than being rounded.
                alarmViewModel.DelayValue = int.Parse(DelayValue);
            }

            if (RateOfChangeContent != NAFlag)
            {
                alarmViewModel.RateOfChangeContent = RateOfChangeContent;
            }

            if (RateOfChangeValue != NAFlag)
            {
                alarmViewModel.RateOfChangeValue = double.Parse(RateOfChangeValue);
            }

            if (RateOfChangeUnit != NAFlag)
            {
                // RateOfChangeUnit must be integer text, as it is parsed with int.Parse.
                alarmViewModel.RateOfChangeUnit = int.Parse(RateOfChangeUnit);
            }

            if (CustomerExpressionValue != NAFlag)
            {
                // Unlike the numeric columns, the expression value is copied as text without
                // parsing.
                alarmViewModel.CustomerExpressionValue = CustomerExpressionValue;
            }

            if (CustomerExpressionContent != NAFlag)
            {
                alarmViewModel.CustomerExpressionContent = CustomerExpressionContent;
            }

            // The digital content columns follow the same N/A rule, so an analog row leaves these
            // fields untouched.
            if (OffAlarmContent != NAFlag)
            {
                alarmViewModel.OffAlarmContent = OffAlarmContent;
            }

            if (OnAlarmContent != NAFlag)
            {
                alarmViewModel.OnAlarmContent = OnAlarmContent;
            }

            if (OffToOnAlarmContent != NAFlag)
            {
                alarmViewModel.OffToOnAlarmContent = OffToOnAlarmContent;
            }

            if (OnToOffAlarmContent != NAFlag)
            {
                alarmViewModel.OnToOffAlarmContent = OnToOffAlarmContent;
            }

            if (CustomerExpressionValueOnOff != NAFlag)
            {
                alarmViewModel.CustomerExpressionValueOnOff = CustomerExpressionValueOnOff;
            }

            if (CustomerExpressionContentOnOff != NAFlag)
            {
                alarmViewModel.CustomerExpressionContentOnOff = CustomerExpressionContentOnOff;
            }

            return alarmViewModel;
        }
    }
}
