/*
 * Analog variable that stores no value of its own. Each property reads from and writes to the
 * DataCenter singleton by path and key, with writes going through UpdateObjectValue. The value is
 * read by ObjectPath, while the configuration entries use AbsolutePath. Once IsInited is set, a
 * ValueAsDouble write passes through VerifyValue first. VerifyValue clamps to MinValue/MaxValue,
 * rounds to DecimalPlaces and ignores changes smaller than the dead band. The write then goes
 * through TrySignOperateVarAndWriteVar, which receives the old and new text and a callback that
 * performs the update. Value, ValueAndUnit and both ToString overloads are views over
 * ValueAsDouble.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DIAView.Common.DataMember;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Loggers;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// 模拟量变量
    /// </summary>
    [Serializable]
    [DefaultProperty("ValueAsDouble")]
    public class AnalogVariable : VariableBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalogVariable()
        {
        }

        /// <summary>
        /// 模拟量变量的双精度数值
        /// </summary>
        [ScriptVisible]
        public virtual double ValueAsDouble
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                // The stored object is unboxed directly to double, so a value stored as any other
                // boxed type, such as int, throws InvalidCastException.
                return (double) dataCenter.GetObjectValue(ObjectPath, "Value");
            }
            set
            {
                double verifyValue = value;
                // Before IsInited is set, the input is written unchanged, with no clamping,
                // rounding or dead band.
                if (IsInited)
                    verifyValue = VerifyValue(value);

                // The text passed on is the current stored value and the raw input; the value
                // actually written is verifyValue.
                TrySignOperateVarAndWriteVar(ValueAsDouble.ToString(), value.ToString(), () =>
                    {
                        UpdateObjectValue("Value", verifyValue);
                    }
                );
            }
        }

        /// <summary>
        /// 获取模拟量变量的变量类型
        /// </summary>
        public override int GetVariableType()
        {
            return (int)VariableType.Analog;
        }

        /// <summary>
        /// 获取当前变量的小数点位数。
        /// </summary>
        /// <returns></returns>
        public override int GetDecimalPlaces()
        {
            return DecimalPlaces;
        }

        /// <summary>
        /// 获取当前变量的最大值。
        /// </summary>
        public override double GetMaxValue()
        {
            return MaxValue;
        }

        /// <summary>
        /// 获取最小值
        /// </summary>
        /// <returns></returns>
        public override double GetMinValue()
        {
            return MinValue;
        }

        public override object GetInitValue()
        {
            return InitValue;
        }

        /// <summary>
        /// 模拟量变量数值
        /// </summary>
        [ScriptVisible]
        public override object Value
        {
            get
            {
                return ValueAsDouble;
            }
            set
            {
                try
                {
                    // If the conversion fails, for example on a non-numeric string, the error is
                    // logged and no write happens.
                    ValueAsDouble = Convert.ToDouble(value);
                }
                catch (Exception ex)
                {
                    ProxyLogger.Error(AbsolutePath + ProxyLogger.GetExceptionInfo(ex));
                }
            }
        }

        /// <summary>
        /// 相应量的数值和工程单位
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Bottom)]
        public string ValueAndUnit
        {
            get
            {

                // Uses current-culture formatting with no separator; for example, 12.5 with unit
                // "kg" gives "12.5kg".
                return string.Format("{0}{1}", ValueAsDouble, EngineeringUnit);
            }
            set
            {
                //属性不能被设置，为了避免编译Workbench时，提示无法转换类型，保留此方法
            }
        }

        /// <summary>
        /// 模拟量变量小数点位数
        /// </summary>
        [ScriptVisible]
        public int DecimalPlaces
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (int)dataCenter.GetObjectValue(AbsolutePath, "DecimalPlaces");
            }
            set
            {
                // Values outside 0 to 15 are dropped silently; 15 is the largest digit count
                // Math.Round accepts, and VerifyValue rounds to this number of digits.
                if (value >= 0 && value <= 15)
                    UpdateObjectValue("DecimalPlaces", value);
            }
        }

        /// <summary>
        /// 模拟量变量死区
        /// </summary>
        [ScriptVisible]
        public double DeadBand
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (double)dataCenter.GetObjectValue(AbsolutePath, "DeadBand");
            }
            set
            {
                UpdateObjectValue("DeadBand", value);
            }
        }

        /// <summary>
        /// 模拟量变量初始值
        /// </summary>
        [ScriptVisible]
        public double InitValue
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (double)dataCenter.GetObjectValue(AbsolutePath, "InitValue");
            }
            set
            {
                UpdateObjectValue("InitValue", value);
            }
        }

        /// <summary>
        /// 模拟量变量最小值
        /// </summary>
        [ScriptVisible]
        public double MinValue
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (double)dataCenter.GetObjectValue(AbsolutePath, "MinValue");
            }
            set
            {
                UpdateObjectValue("MinValue", value);
            }
        }

        /// <summary>
        /// 模拟量变量最大值
        /// </summary>
        [ScriptVisible]
        public double MaxValue
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (double)dataCenter.GetObjectValue(AbsolutePath, "MaxValue");
            }
            set
            {
                UpdateObjectValue("MaxValue", value);
            }
        }

        /// <summary>
        /// 模拟量变量工程单位
        /// </summary>
        [ScriptVisible]
        public string EngineeringUnit
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (string)dataCenter.GetObjectValue(AbsolutePath, "EngineeringUnit");
            }
            set
            {
                UpdateObjectValue("EngineeringUnit", value);
            }
        }

        [ScriptVisible]
        public string ToString(string format)
        {
            // An empty format gives invariant-culture text. Otherwise the current culture is used,
            // and an invalid format string falls back to invariant text.
            if (string.IsNullOrEmpty(format))
                return ValueAsDouble.ToString(CultureInfo.InvariantCulture);
            try
            {
                return ValueAsDouble.ToString(format);
            }
            catch
            {
                return ValueAsDouble.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToString()
        {
            double tmpValue = ValueAsDouble;
            // Fixed-point text with DecimalPlaces digits; for example, 3.14159 with 2 places gives
            // "3.14".
            return tmpValue.ToString("F" + DecimalPlaces);
        }

        private double VerifyValue(double value)
        {
            try
            {
                // Clamping comes first: with a range of 0 to 100, an input of 150 becomes 100.
                if (value > MaxValue)
                    value = MaxValue;
                else if (value < MinValue)
                    value = MinValue;

                // Both the stored value and the candidate are rounded to DecimalPlaces before they
                // are compared.
                var oldVerifyValue = Math.Round((double)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "Value"), DecimalPlaces);
                var newVerifyValue = Math.Round(value, DecimalPlaces);
                // If the rounded difference is below DeadBand, or below 0.000001 when DeadBand is
                // zero or negative, the old value is kept. For example, stored 10.00 with DeadBand
                // 0.5 and input 10.3 gives a difference of 0.3, so 10.00 is returned.
                if (Math.Abs(oldVerifyValue - newVerifyValue) < (DeadBand > 0 ? DeadBand : 0.000001))
                {
                    return oldVerifyValue;
                }

                return newVerifyValue;
            }
            catch (Exception exp)
            {
                // On any exception the value is returned unrounded, clamped only if clamping had
                // already finished.
                ProxyLogger.Error(exp.Message + "\r\n" + exp.StackTrace);
                return value;
            }
        }
    }
}
