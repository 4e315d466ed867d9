/*
 * Data-only classes with get/set auto-properties and no methods, describing stroke settings,
 * animations, expression-table rows, color values, events and script items. Lists connect them:
 * WebAnimationElement.ExpressionTable holds ExpressionTableItem rows and WebEventElement.Items
 * holds ScriptItme entries. Nothing is initialized, so strings and lists stay null and numbers
 * stay 0 until assigned.
 */
using System;
using System.Collections.Generic;
using LantaDex.HMI.Core;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using LantaDex.HMI.WebDesigner.WebHMI.Extend;

namespace LantaDex.HMI.WebDesigner.WebHMI.Base
{
    /// <summary>
    /// Dash array, line cap, line join and stroke are kept as strings, while thickness and dash
    /// offset are doubles that default to 0.
    /// </summary>
    public class StrokeModel
    {
        public string StrokeDashArray { set; get; }
        public string StrokeLineCap { set; get; }
        public double StrokeDashOffset { set; get; }
        public string StrokeLineJoin { set; get; }
        public String Stroke { get; set; }
        public double StrokeThickness { get; set; } 
    }

    /// <summary>
    /// One flat class carries the fields for several animation kinds at once, identified by the
    /// Type string. Speed and FlowingSpeed are strings, while RotateSpeed is a double.
    /// </summary>
    public class WebAnimationElement
    {
        public string Type { get; set; }
        public string Expression { get; set; }
        public string VBExpression { set; get; }
        public string Speed { get; set; }//表达式
        public List<ExpressionTableItem> ExpressionTable { get; set; }//表达式
        public Boolean IsClockWiseRotate { get; set; }
        public double RotateAngle { get; set; } //角度旋转
        public double RotateSpeed { get; set; }//速度
        public Boolean IsRotate { get; set; }//开始旋转
        public Boolean IsForwardFlow { get; set; }//正向流动
        public Boolean IsFlowing { get; set; }//开始流动
        public String FlowingSpeed { get; set; }//流动速度
        /// <summary>
        /// The two ranges are plain doubles with no check that Min is at most Max; both default to
        /// 0.
        /// </summary>
        public double MaxExpressionValue { get; set; }
        public double MinExpressionValue { get; set; }
        public double MaxPropertyValue { get; set; }
        public double MinPropertyValue { get; set; }
        /// <summary>
        /// Fill and zoom directions are free strings, with no set of values enforced here.
        /// </summary>
        public String HorizontalFillDirection { set; get; }
        public String HorizontalZoomDirection { set; get; }
        public String VerticalZoomDirection { set; get; }
        public String VerticalFillDirection { set; get; }
        /// <summary>
        /// Default to 0, and nothing here limits them to non-negative values.
        /// </summary>
        public int DecimalDigits { get; set; }//小数位数
        public int IntegerDigits { get; set; }//整数位数
        public Boolean IsScientificNotation { get; set; }//是否使用科学计数法
        public Boolean IsThousandsSeperator { get; set; }//是否使用千分号
        public string TrueText { get; set; }//真文本
        public string FalseText { get; set; }//假文本
    }

    /// <summary>
    /// Value is typed object, so a row can carry any value type alongside its string
    /// ExpressionValue and Operate.
    /// </summary>
    public class ExpressionTableItem
    {
        public string ExpressionValue { get; set; }
        public String Operate { get; set; }
        public Object Value { get; set; }
    }

    public class ColorValue
    {
        public string Type { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// Type selects the meaning of the rest. Action is a raw int, and MinValue, MaxValue and Value
    /// are doubles that default to 0.
    /// </summary>
    public class WebEventElement
    {
        public string Type { get; set; }
        public string Script { set; get; }
        public string VBScript { set; get; }
        /// <summary>
        /// Null until assigned, so readers must allow for a missing list.
        /// </summary>
        public List<ScriptItme> Items { get; set; }
        public string WindowName { set; get; }
        public double MinValue { set; get; }
        public double MaxValue { set; get; }
        public String KeyboardSize { set; get; }
        public String TrueValueText { set; get; }
        public String FalseValueText { set; get; }
        public Boolean IsPassWord { set; get; }
        public int Action { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// IsEnable defaults to false, so a newly created item counts as disabled until it is set.
    /// </summary>
    public class ScriptItme
    {
        public string FunctionName { get; set; }
        public string Script { get; set; }
        public string VBScript { get; set; }
        public string Mode { get; set; }
        public String Internal { get; set; }
        public string Description { get; set; }
        public Boolean IsEnable { get; set; }
    }
}
