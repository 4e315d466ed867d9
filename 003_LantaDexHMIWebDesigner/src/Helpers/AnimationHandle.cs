/*
 * Turns the web designer's animation settings, each held in a WebAnimationElement, into typed HMI
 * animation objects. Every public factory creates one concrete animation, copies the element's
 * VBExpression into Expression, and then fills in the rest. Range-based animations get their four
 * bounds from SetLinearAnimation. Table-based animations get their rows from SetDiscreteAnimation,
 * which can take a converter for each row value. Text options such as speeds and directions go
 * through the private parse helpers, which fall back to a default for unknown text; only
 * parseOperate throws. All members are static and share no state, so the factories can be called
 * in any order.
 */
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIAnimations;
using SCADA.HMI.Windows.HMIAnimations.Helpers;
using Newtonsoft.Json;
using System;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    /// <summary>
    /// 动画处理类
    /// </summary>
    public class AnimationHandle
    {
        #region 公共操作处理

        /// <summary>
        /// 创建数值显示动画
        /// </summary>
        /// <param name="item"></param>
        public static HMIAnimation AnalogValueDisplay(WebAnimationElement item)
        {
            // Builds a numeric display from the element's expression and formatting options, and
            // returns it as the base HMIAnimation type.
            HMIAnalogValueDisplayAnimation anim = new HMIAnalogValueDisplayAnimation();
            anim.Expression = item.VBExpression;
            // A zero digit count means "not set" here: DecimalDigits 0 leaves the default of the
            // new animation, while DecimalDigits 2 is copied. An explicit 0 and an unset value
            // therefore look the same.
            if (item.DecimalDigits != 0)
            {
                anim.DecimalDigits = item.DecimalDigits;
            }
            // Same zero-means-unset rule as for decimals; any non-zero value, negative ones
            // included, passes the check and is copied unchanged.
            if (item.IntegerDigits != 0)
            {
                anim.IntegerDigits = item.IntegerDigits;
            }
            // Both formatting flags are copied every time, so false from the element overwrites
            // any default.
            anim.IsScientificNotation = item.IsScientificNotation;
            anim.IsThousandsSeperator = item.IsThousandsSeperator;

            return anim;
        }
        /// <summary>
        /// 创建闪烁动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation Blink(WebAnimationElement item)
        {
            // A blink animation needs only the expression and a speed.
            HMIBlinkAnimation anim = new HMIBlinkAnimation();
            anim.Expression = item.VBExpression;
            // The speed text is matched exactly and case-sensitively, so "Slowly" maps to Slowly,
            // but "slowly", null or empty text gives Normal.
            anim.Speed = parseBlinkSpeed(item.Speed);
            return anim;
        }
        /// <summary>
        /// 创建离散量显示动画
        /// </summary>
        /// <param name="item"></param>
        public static HMIAnimation DiscreteValueDisplay(WebAnimationElement item)
        {
            // Shows one of two texts depending on the expression. Both texts are copied as they
            // are, null or empty included, with no fallback.
            HMIDiscreteValueDisplayAnimation anim = new HMIDiscreteValueDisplayAnimation();
            anim.Expression = item.VBExpression;
            anim.TrueText = item.TrueText;
            anim.FalseText = item.FalseText;
            return anim;
        }
        /// <summary>
        /// 创建流动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation FlowingStartStop(WebAnimationElement item)
        {
            // Start/stop flowing animation: the direction and running flags are copied directly,
            // and only the speed needs parsing.
            HMIFlowingStartStopAnimation anim = new HMIFlowingStartStopAnimation();
            anim.Expression = item.VBExpression;
            anim.IsForwardFlow = item.IsForwardFlow;
            anim.IsFlowing = item.IsFlowing;
            // Unknown or missing speed text becomes FlowingSpeed.Static rather than an error.
            anim.FlowingSpeed = parseFlowingSpeed(item.FlowingSpeed);
            return anim;
        }
        /// <summary>
        /// 创建旋转动画
        /// </summary>
        /// <param name="item"></param>
        public static HMIAnimation RotateStartStop(WebAnimationElement item)
        {
            // Start/stop rotation: angle, speed, direction and running flag are copied with no
            // unit conversion or range check.
            HMIRotateStartStopAnimation anim = new HMIRotateStartStopAnimation();
            anim.Expression = item.VBExpression;
            anim.IsClockWiseRotate = item.IsClockWiseRotate;
            anim.RotateAngle = item.RotateAngle;
            anim.RotateSpeed = item.RotateSpeed;
            anim.IsRotate = item.IsRotate;
            return anim;
        }
        /// <summary>
        /// 创建显示隐藏动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation ShowHide(WebAnimationElement item)
        {
            // Show/hide depends only on the expression; no other element fields are read.
            HMIShowHideAnimation anim = new HMIShowHideAnimation();
            anim.Expression = item.VBExpression;
            return anim;
        }
        /// <summary>
        /// 创建文本动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation Text(WebAnimationElement item)
        {
            // The text animation carries only the expression.
            HMITextAnimation anim = new HMITextAnimation();
            anim.Expression = item.VBExpression;
            return anim;
        }

        #endregion

        #region 线性动画处理

        /// <summary>
        /// 创建水平百分比填充动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalFillPercent(WebAnimationElement item)
        {
            // Linear animations all follow one pattern: set the expression, copy the four range
            // bounds through SetLinearAnimation, then set any extra option.
            HMIHorizontalFillPercentAnimation anim = new HMIHorizontalFillPercentAnimation();
            anim.Expression = item.VBExpression;
            // This call compiles only because the concrete animation can be used as an
            // HMILinearAnimation; the same holds for every SetLinearAnimation call below.
            SetLinearAnimation(anim, item);
            // Unrecognised direction text falls back to LeftToRight, the same value as the
            // explicit "LeftToRight" case.
            anim.HorizontalFillDirection = parseHorizontalFillDirection(item.HorizontalFillDirection);
            return anim;
        }
        /// <summary>
        /// 创建水平移动动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalMovement(WebAnimationElement item)
        {
            // Horizontal movement needs no option beyond the expression and the linear range.
            HMIHorizontalMovementAnimation anim = new HMIHorizontalMovementAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建水平斜切动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalSkew(WebAnimationElement item)
        {
            // Horizontal skew uses only the expression and the linear range.
            HMIHorizontalSkewAnimation anim = new HMIHorizontalSkewAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建水平缩放动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalZoom(WebAnimationElement item)
        {
            // Horizontal zoom adds a zoom direction on top of the linear range.
            HMIHorizontalZoomAnimation anim = new HMIHorizontalZoomAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            // Parsed by its own helper because zoom directions use a different enum from fill
            // directions; the default is still LeftToRight.
            anim.HorizontalZoomDirection = parseHorizontalZoomDirection(item.HorizontalZoomDirection);
            return anim;
        }
        /// <summary>
        /// 创建旋转动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation Rotate(WebAnimationElement item)
        {
            // Linear rotation takes its angle from the range bounds, not from the element's
            // RotateAngle.
            HMIRotateAnimation anim = new HMIRotateAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建旋转速度动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation RotateSpeed(WebAnimationElement item)
        {
            // Combines the linear range with the fixed rotation settings that RotateStartStop also
            // uses.
            HMIRotateSpeedAnimation anim = new HMIRotateSpeedAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);

            // Angle and speed are copied after the range and are not derived from it.
            anim.RotateAngle = item.RotateAngle;
            anim.RotateSpeed = item.RotateSpeed;
            return anim;
        }
        /// <summary>
        /// 创建垂直百分比填充动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalFillPercent(WebAnimationElement item)
        {
            // Vertical fill: linear range plus a fill direction.
            HMIVerticalFillPercentAnimation anim = new HMIVerticalFillPercentAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            // Unknown or missing text falls back to BottomToTop, the same value as the explicit
            // "BottomToTop" case.
            anim.VerticalFillDirection = parseVerticalFillDirection(item.VerticalFillDirection);
            return anim;
        }
        /// <summary>
        /// 创建垂直移动动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalMovement(WebAnimationElement item)
        {
            // Vertical movement uses only the expression and the linear range.
            HMIVerticalMovementAnimation anim = new HMIVerticalMovementAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建垂直斜切动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalSkew(WebAnimationElement item)
        {
            // Vertical skew uses only the expression and the linear range.
            HMIVerticalSkewAnimation anim = new HMIVerticalSkewAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建垂直缩放动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalZoom(WebAnimationElement item)
        {
            // Vertical zoom adds a zoom direction after the linear range.
            HMIVerticalZoomAnimation anim = new HMIVerticalZoomAnimation();
            anim.Expression = item.VBExpression;
            SetLinearAnimation(anim, item);
            // Unknown or missing direction text gives BottomToTop.
            anim.VerticalZoomDirection = parseVerticalZoomDirection(item.VerticalZoomDirection);
            return anim;
        }

        #endregion

        #region 离散动画处理

        /// <summary>
        /// 创建传统数值显示动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation AnalogValueString(WebAnimationElement item)
        {
            // Table-based animation whose rows each turn into a DisplayItem describing what to
            // show.
            HMIAnalogValueStringAnimation anim = new HMIAnalogValueStringAnimation();
            anim.Expression = item.VBExpression;
            // The converter gets each row's raw Value as dynamic, so the Type and VBExpression
            // members are resolved at run time; a value lacking them fails only when this row is
            // processed.
            SetDiscreteAnimation(anim, item, val =>
            {
                // Only a Type equal to the exact text "String" gives DisplayItemType.String.
                // "string", null or any other text gives Number. The row's VBExpression becomes
                // the shown value in both cases.
                var discreteVal = new DisplayItem
                {
                    Type = val.Type == "String" ? DisplayItemType.String : DisplayItemType.Number,
                    Value = val.VBExpression
                };
                return discreteVal;
            });
            return anim;
        }
        /// <summary>
        /// 创建离散量移动动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation DiscreteMovement(WebAnimationElement item)
        {
            // With no converter, each row's raw Value is stored unchanged.
            HMIDiscreteMovementAnimation anim = new HMIDiscreteMovementAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建离散量旋转动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation DiscreteRotate(WebAnimationElement item)
        {
            // Discrete rotation also stores each row value unchanged.
            HMIDiscreteRotateAnimation anim = new HMIDiscreteRotateAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建填充色动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation Fill(WebAnimationElement item)
        {
            // Fill colour table: each row value describes a brush and is converted according to
            // its Type text.
            HMIFillAnimation anim = new HMIFillAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item, dvalue =>
            {
                // Casting to dynamic lets the code read Type, Color and other members without a
                // fixed class, so missing members fail at run time.
                dynamic val = dvalue;
                // Type is turned into text before the switch, so the match is exact and
                // case-sensitive.
                var type = val.Type.ToString() as string;
                switch (type)
                {
                    case "SolidColorBrush":
                        {
                            // A solid brush is built only from the Color member's text.
                            return CommonDataTransHelper.GetSolidColorBrush(val.Color.ToString());
                        }
                    case "DrawingBrush":
                        {
                            // The dynamic value is written back to JSON and read into the typed
                            // drawing-brush class, which copies every matching member in one step;
                            // the two gradient cases below work the same way.
                            var brush = JsonConvert.DeserializeObject<LantaDex.HMI.WebDesigner.WebHMI.Media.DIADrawingBrush>(JsonConvert.SerializeObject(val));
                            return CommonDataTransHelper.GetDrawingBrush(brush);
                        }
                    case "ImageBrush":
                        {
                            // Image brushes pass the dynamic value straight to the helper with no
                            // JSON round trip.
                            return CommonDataTransHelper.GetHMIImageBrush(val);
                        }
                    case "LinearGradientBrush":
                        {
                            var brush = JsonConvert.DeserializeObject<LantaDex.HMI.WebDesigner.WebHMI.Media.DIALinearGradientBrush>(JsonConvert.SerializeObject(val));
                            return CommonDataTransHelper.GetLinearGradientBrush(brush);
                        }
                    case "RadialGradientBrush":
                        {
                            var brush = JsonConvert.DeserializeObject<LantaDex.HMI.WebDesigner.WebHMI.Media.DIARadialGradientBrush>(JsonConvert.SerializeObject(val));
                            return CommonDataTransHelper.GetRadialGradientBrush(brush);
                        }
                    // Any other Type text gives a null Value for that row instead of an exception,
                    // so the table still gets the row.
                    default: { return null; }
                }
            });
            return anim;
        }
        /// <summary>
        /// 创建流动动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation Flowing(WebAnimationElement item)
        {
            // Discrete flowing animation: each table row picks a flowing speed.
            HMIFlowingAnimation anim = new HMIFlowingAnimation();
            anim.Expression = item.VBExpression;
            // The row value is converted to text and then parsed, so unrecognised text becomes
            // FlowingSpeed.Static.
            SetDiscreteAnimation(anim, item, val => parseFlowingSpeed(val.ToString()));
            return anim;
        }
        /// <summary>
        /// 创建水平离散百分比填充动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalDiscreteFillPercent(WebAnimationElement item)
        {
            // Discrete horizontal fill: table rows first, then the fill direction, whose default
            // is LeftToRight.
            HMIHorizontalDiscreteFillPercentAnimation anim = new HMIHorizontalDiscreteFillPercentAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            anim.HorizontalFillDirection = parseHorizontalFillDirection(item.HorizontalFillDirection);
            return anim;
        }
        /// <summary>
        /// 创建水平离散斜切动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalDiscreteSkew(WebAnimationElement item)
        {
            // Discrete skew stores row values unchanged.
            HMIHorizontalDiscreteSkewAnimation anim = new HMIHorizontalDiscreteSkewAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建水平离散缩放动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation HorizontalDiscreteZoom(WebAnimationElement item)
        {
            // Discrete horizontal zoom: table rows, then a zoom direction defaulting to
            // LeftToRight.
            HMIHorizontalDiscreteZoomAnimation anim = new HMIHorizontalDiscreteZoomAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            anim.HorizontalZoomDirection = parseHorizontalZoomDirection(item.HorizontalZoomDirection);
            return anim;
        }
        /// <summary>
        /// 创建边色动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation Stroke(WebAnimationElement item)
        {
            // Each stroke row value goes through GetHMIImageBrush, with no switch on a Type member
            // as in Fill.
            HMIStrokeAnimation anim = new HMIStrokeAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item, val => CommonDataTransHelper.GetHMIImageBrush(val));
            return anim;
        }
        /// <summary>
        /// 创建文本颜色动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation TextColor(WebAnimationElement item)
        {
            // Text colour rows are converted the same way as stroke rows.
            HMITextColorAnimation anim = new HMITextColorAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item, val => CommonDataTransHelper.GetHMIImageBrush(val));
            return anim;
        }
        /// <summary>
        /// 创建垂直离散百分比填充动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalDiscreteFillPercent(WebAnimationElement item)
        {
            // Discrete vertical fill: table rows, then a fill direction defaulting to BottomToTop.
            HMIVerticalDiscreteFillPercentAnimation anim = new HMIVerticalDiscreteFillPercentAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            anim.VerticalFillDirection = parseVerticalFillDirection(item.VerticalFillDirection);
            return anim;
        }
        /// <summary>
        /// 创建垂直离散斜切动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalDiscreteSkew(WebAnimationElement item)
        {
            // Discrete vertical skew stores row values unchanged.
            HMIVerticalDiscreteSkewAnimation anim = new HMIVerticalDiscreteSkewAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            return anim;
        }
        /// <summary>
        /// 创建垂直离散缩放动画
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static HMIAnimation VerticalDiscreteZoom(WebAnimationElement item)
        {
            // Discrete vertical zoom: table rows, then a zoom direction defaulting to BottomToTop.
            HMIVerticalDiscreteZoomAnimation anim = new HMIVerticalDiscreteZoomAnimation();
            anim.Expression = item.VBExpression;
            SetDiscreteAnimation(anim, item);
            anim.VerticalZoomDirection = parseVerticalZoomDirection(item.VerticalZoomDirection);
            return anim;
        }

        #endregion

        #region 线性动画扩展

        /// <summary>
        /// 设置线性动画
        /// </summary>
        /// <param name="hmiAnimation"></param>
        /// <param name="item"></param>
        public static void SetLinearAnimation(HMILinearAnimation hmiAnimation, WebAnimationElement item)
        {
            // The four bounds are copied as they are, with no check of order or equality: a
            // minimum above its maximum, or equal bounds, reach the animation unchanged.
            hmiAnimation.MaxExpressionValue = item.MaxExpressionValue;
            hmiAnimation.MinExpressionValue = item.MinExpressionValue;
            hmiAnimation.MaxPropertyValue = item.MaxPropertyValue;
            hmiAnimation.MinPropertyValue = item.MinPropertyValue;
        }

        #endregion

        #region 离散动画扩展

        /// <summary>
        /// 设置离散量动画
        /// </summary>
        /// <param name="hmiAnimation"></param>
        /// <param name="item"></param>
        /// <param name="func"></param>
        public static void SetDiscreteAnimation(HMIDiscreteAnimation hmiAnimation, WebAnimationElement item, Func<dynamic, dynamic> func = null)
        {
            // An empty table adds nothing and leaves the animation's own table as it was. A null
            // ExpressionTable throws NullReferenceException on Count.
            if (item.ExpressionTable.Count > 0)
            {
                // Rows are appended in table order, and nothing clears the target table first, so
                // calling this twice on one animation duplicates the rows.
                foreach (ExpressionTableItem obj in item.ExpressionTable)
                {
                    // A new item for each row, so fields skipped below keep HMIDiscreteItem's
                    // defaults.
                    var discrateItem = new HMIDiscreteItem();
                    // Uses the current culture and throws FormatException on non-numeric text. For
                    // example "1.5" reads as 1.5 only where the dot is the decimal separator. An
                    // exception here stops the loop with earlier rows already added.
                    if(!string.IsNullOrEmpty(obj.ExpressionValue))
                        discrateItem.ExpressionValue = double.Parse(obj.ExpressionValue);
                    // An empty operator keeps the item's default. Unknown text such as "=<" throws
                    // NotSupportedException from parseOperate, leaving earlier rows already in the
                    // table.
                    if (!string.IsNullOrEmpty(obj.Operate))
                        discrateItem.Operate = parseOperate(obj.Operate);
                    // The converter, when given, decides the stored value: a DisplayItem, brush,
                    // speed or null.
                    if (func != null)
                    {
                        discrateItem.Value = func(obj.Value);
                    }
                    else
                    {
                        discrateItem.Value = obj.Value;
                    }
                    // The item is added only after every field is set, so a failing row is never
                    // added.
                    hmiAnimation.ExpressionTable.Add(discrateItem);
                }
            }
        }

        #endregion

        #region 动画枚举扩展

        /// <summary>
        /// 解析闪烁速度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static AnimationEnum.BlinkSpeed parseBlinkSpeed(string value)
        {
            // String switches in C# compare exactly and case-sensitively; a null value matches no
            // case and takes the default.
            switch (value)
            {
                case "Slowly":
                    {
                        return AnimationEnum.BlinkSpeed.Slowly;
                    }
                case "Quickly":
                    {
                        return AnimationEnum.BlinkSpeed.Quickly;
                    }
                default:
                    {
                        return AnimationEnum.BlinkSpeed.Normal;
                    }
            }
        }
        /// <summary>
        /// 解析流动动画速度
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static FlowingSpeed parseFlowingSpeed(string value)
        {
            // Six names are recognised. Anything else, including null, the empty string or
            // different casing, gives Static, so bad input never throws.
            switch (value)
            {
                case "LowSpeed":
                    {
                        return FlowingSpeed.LowSpeed;
                    }
                case "MediumLowSpeed":
                    {
                        return FlowingSpeed.MediumLowSpeed;
                    }
                case "MediumSpeed":
                    {
                        return FlowingSpeed.MediumSpeed;
                    }
                case "MediumHighSpeed":
                    {
                        return FlowingSpeed.MediumHighSpeed;
                    }
                case "HighSpeed":
                    {
                        return FlowingSpeed.HighSpeed;
                    }
                case "OriginSpeed":
                    {
                        return FlowingSpeed.OriginSpeed;
                    }
                default:
                    {
                        return FlowingSpeed.Static;
                    }
            }
        }
        /// <summary>
        /// 解析水平百分比填充动画方向
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static HorizontalFillDirection parseHorizontalFillDirection(string value)
        {
            // "CenterToSides" is shared with the vertical and zoom parsers, but each returns its
            // own enum type.
            switch (value)
            {
                case "LeftToRight":
                    {
                        return HorizontalFillDirection.LeftToRight;
                    }
                case "RightToLeft":
                    {
                        return HorizontalFillDirection.RightToLeft;
                    }
                case "CenterToSides":
                    {
                        return HorizontalFillDirection.CenterToSides;
                    }
                default:
                    {
                        return HorizontalFillDirection.LeftToRight;
                    }
            }
        }
        /// <summary>
        /// 解析水平缩放动画方向
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static AnimationEnum.HorizontalZoomDirection parseHorizontalZoomDirection(string value)
        {
            // Mirrors the horizontal fill parser with the same three names and default, but
            // returns AnimationEnum.HorizontalZoomDirection.
            switch (value)
            {
                case "LeftToRight":
                    {
                        return AnimationEnum.HorizontalZoomDirection.LeftToRight;
                    }
                case "RightToLeft":
                    {
                        return AnimationEnum.HorizontalZoomDirection.RightToLeft;
                    }
                case "CenterToSides":
                    {
                        return AnimationEnum.HorizontalZoomDirection.CenterToSides;
                    }
                default:
                    {
                        return AnimationEnum.HorizontalZoomDirection.LeftToRight;
                    }
            }
        }
        /// <summary>
        /// 解析垂直百分比填充动画方向
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static VerticalFillDirection parseVerticalFillDirection(string value)
        {
            // The vertical default is BottomToTop, unlike the horizontal default LeftToRight.
            switch (value)
            {
                case "TopToBottom":
                    {
                        return VerticalFillDirection.TopToBottom;
                    }
                case "BottomToTop":
                    {
                        return VerticalFillDirection.BottomToTop;
                    }
                case "CenterToSides":
                    {
                        return VerticalFillDirection.CenterToSides;
                    }
                default:
                    {
                        return VerticalFillDirection.BottomToTop;
                    }
            }
        }
        /// <summary>
        /// 解析垂直缩放动画方向
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static AnimationEnum.VerticalZoomDirection parseVerticalZoomDirection(string value)
        {
            // Returns AnimationEnum.VerticalZoomDirection with BottomToTop as default, matching
            // the vertical fill parser.
            switch (value)
            {
                case "TopToBottom":
                    {
                        return AnimationEnum.VerticalZoomDirection.TopToBottom;
                    }
                case "BottomToTop":
                    {
                        return AnimationEnum.VerticalZoomDirection.BottomToTop;
                    }
                case "CenterToSides":
                    {
                        return AnimationEnum.VerticalZoomDirection.CenterToSides;
                    }
                default:
                    {
                        return AnimationEnum.VerticalZoomDirection.BottomToTop;
                    }
            }
        }
        /// <summary>
        /// 解析操作符
        /// </summary>
        /// <param name="opStr"></param>
        /// <returns></returns>
        public static AnimationEnum.Operate parseOperate(string opStr)
        {
            // Maps comparison text to the operator enum. Public and strict: the text must be one
            // of the six symbols exactly, with no spaces, so " <" fails.
            switch (opStr)
            {
                case "<":
                    {
                        return AnimationEnum.Operate.LessThen;
                    }
                case "<=":
                    {
                        return AnimationEnum.Operate.LessThenOrEqual;
                    }
                case "==":
                    {
                        return AnimationEnum.Operate.Equal;
                    }
                case "!=":
                    {
                        return AnimationEnum.Operate.NotEqual;
                    }
                case ">=":
                    {
                        return AnimationEnum.Operate.GreaterThenOrEqual;
                    }
                case ">":
                    {
                        return AnimationEnum.Operate.GreaterThen;
                    }
                default:
                    {
                        // Unlike the other parsers there is no fallback, because a guessed
                        // operator would silently change which table row matches a value.
                        throw new NotSupportedException("[Operate]:未定义的操作符");
                    }
            }
        }

        #endregion
    }
}
