/*
 * Converts between the desktop HMI object model and the web designer's model in both directions,
 * keeping no fields or shared state. The first group reads WPF brushes, animation and action
 * collections, points and combo items and builds web objects tagged with a string Type. The second
 * group takes those web objects and writes brushes, strokes, animations and actions back onto HMI
 * elements, dispatching on the same Type strings. Colors leave as WPF color strings and come back
 * through parseColor, and gradient offsets travel as percentages. Hatch patterns are matched by
 * position between two embedded resources, which each hatch call parses afresh.
 */
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIActions;
using SCADA.HMI.Windows.HMIAnimations;
using SCADA.HMI.Windows.HMIControls;
using SCADA.HMI.Windows.HMIWindows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Charts.Axis;
using SCADA.HMI.Windows.HMIShapes;
using LantaDex.HMI.Charts.Series;
using System.Text.RegularExpressions;
using Brush = LantaDex.HMI.WebDesigner.WebHMI.Media.Brush;
using DrawingBrush = System.Windows.Media.DrawingBrush;
using GradientStop = System.Windows.Media.GradientStop;
using LinearGradientBrush = System.Windows.Media.LinearGradientBrush;
using RadialGradientBrush = System.Windows.Media.RadialGradientBrush;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    /// <summary>
    /// 用于转换WebClient模型至WPFHMI全局控件模型辅助类
    /// </summary>
    public static class CommonDataTransHelper
    {
        #region 通用转换

        /// <summary>
        /// 转换WPFHMI背景色至Web端背景色模型
        /// </summary>
        /// <param name="isImage">判断是否背景色是图片</param>
        /// <param name="backgroundImage">背景图片路径</param>
        /// <param name="fillLocation">图片显示方式</param>
        /// <param name="backGround">wpfhmi的背景色brush</param>
        /// <returns>Web背景色模型</returns>
        public static Brush GenerateWebBrush(bool isImage, string backgroundImage, string fillLocation, System.Windows.Media.Brush backGround)
        {
            // The image flag wins over any brush: when isImage is true, backGround is ignored and
            // an image brush is built from the path alone. Otherwise the runtime class of
            // backGround picks the web model. A null brush, or a brush class not tested below such
            // as ImageBrush or VisualBrush, falls through to the final null.
            if (isImage)
            {
                DIAImageBrush bg = new DIAImageBrush();
                bg.Type = "ImageBrush";
                // Backslashes become forward slashes so a Windows-style relative path works as a
                // web path, for example "Images\bg.png" becomes "Images/bg.png".
                bg.ImageSource = backgroundImage.Replace("\\", "/");
                // WPF Stretch names map to web display modes: Fill and Uniform both become
                // Stretch, None becomes Middle, and UniformToFill becomes Tiled. Any other value,
                // null included, leaves DisplayMode as the DIAImageBrush constructor set it.
                switch (fillLocation)
                {
                    case "Fill":
                    case "Uniform":
                        bg.DisplayMode = "Stretch";
                        break;
                    case "None":
                        bg.DisplayMode = "Middle";
                        break;
                    case "UniformToFill":
                        bg.DisplayMode = "Tiled";
                        break;
                }
                return bg;
            }
            else if (backGround != null)
            {
                if (backGround is DrawingBrush)
                {
                    DrawingBrush drawingBrush = (DrawingBrush)backGround;
                    // The cast picks the GetDrawingBrush overload that takes a DrawingBrush and
                    // returns a DIADrawingBrush. That overload searches the embedded pattern
                    // library for this hatch and describes its two colors as rgba strings.
                    return GetDrawingBrush(drawingBrush);
                }
                if (backGround is SolidColorBrush)
                {
                    DIASolidColorBrush bg = new DIASolidColorBrush();
                    // Brush.ToString on a SolidColorBrush gives the color as "#AARRGGBB", for
                    // example "#FF00FF00". GetSolidColorBrush sends this text back through the
                    // last branch of parseColor.
                    bg.Color = backGround.ToString();
                    bg.Type = "SolidColorBrush";
                    return bg;
                }

                if (backGround is LinearGradientBrush)
                {
                    LinearGradientBrush Linear = (LinearGradientBrush)backGround;
                    DIALinearGradientBrush bg = new DIALinearGradientBrush();
                    bg.Type = "LinearGradientBrush";
                    // Start and end points are copied as they are. The return path in
                    // GetLinearGradientBrush does not read X1..Y2; it rebuilds both points from
                    // Direction and repeats the stops by CycleIndex.
                    bg.X1 = Linear.StartPoint.X;
                    bg.Y1 = Linear.StartPoint.Y;
                    bg.X2 = Linear.EndPoint.X;
                    bg.Y2 = Linear.EndPoint.Y;
                    // Stops are copied in collection order and are unchanged apart from the offset
                    // scale.
                    List<DIAGradientStop> diaGradientStop = new List<DIAGradientStop>();
                    foreach (GradientStop gs in Linear.GradientStops)
                    {
                        DIAGradientStop GradientStop = new DIAGradientStop();
                        GradientStop.Color = gs.Color.ToString();
                        // Offsets go out as percentages, so 0.25 becomes 25. parseGradientStop
                        // divides by 100 on the way back.
                        GradientStop.Offset = gs.Offset * 100.0;
                        diaGradientStop.Add(GradientStop);
                    }
                    bg.GradientStops = diaGradientStop;
                    return bg;
                }
                if (backGround is RadialGradientBrush)
                {
                    RadialGradientBrush Radial = (RadialGradientBrush)backGround;
                    DIARadialGradientBrush bg = new DIARadialGradientBrush();
                    bg.Type = "RadialGradientBrush";
                    // Center maps to CX/CY and GradientOrigin to FX/FY. GetRadialGradientBrush
                    // reads both back, but it always uses a radius of 0.7.
                    bg.CX = Radial.Center.X;
                    bg.CY = Radial.Center.Y;
                    bg.FX = Radial.GradientOrigin.X;
                    bg.FY = Radial.GradientOrigin.Y;
                    // Only RadiusX is kept, as R, and RadiusY is not read.
                    bg.R = Radial.RadiusX;
                    List<DIAGradientStop> diaGradientStop = new List<DIAGradientStop>();
                    foreach (GradientStop gs in Radial.GradientStops)
                    {
                        DIAGradientStop GradientStop = new DIAGradientStop();
                        GradientStop.Color = gs.Color.ToString();
                        GradientStop.Offset = gs.Offset * 100.0;
                        diaGradientStop.Add(GradientStop);
                    }
                    bg.GradientStops = diaGradientStop;
                    return bg;
                }
            }
            // Reached when isImage is false and the brush is null or of a class not handled above.
            return null;
        }

        /// <summary>
        /// 转换本地HMI动画模型至Web动画模型
        /// </summary>
        /// <param name="eventScripts">动画集合</param>
        /// <returns>Web动画集合</returns>
        public static List<WebAnimationElement> GenerateWebAnimations(this LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection eventScripts)
        {
            // An empty collection yields null rather than an empty list, so callers must handle
            // null. HandelHMIAnimations accepts both null and empty lists.
            if (eventScripts.Count == 0)
                return null;
            List<WebAnimationElement> animations = new List<WebAnimationElement>();
            foreach (var s in eventScripts)
            {
                WebAnimationElement wAA = new WebAnimationElement();
                // Dispatch is on the exact runtime class name, so a subclass with a different name
                // matches no case. Such an animation still adds an element to the result, carrying
                // only what the WebAnimationElement constructor sets, because the Add call sits
                // outside the switch.
                string animtionType = s.GetType().Name;
                switch (animtionType)
                {
                    #region 连续动画及离散动画
                    case "HMIShowHideAnimation":
                        wAA.Type = "ShowHideAnimation";
                        HMIShowHideAnimation sa = (HMIShowHideAnimation)s;
                        // Every case keeps the original expression text in VBExpression and its
                        // CompileHelper.CompileExpression output in Expression, so each element
                        // carries both the source and the compiled form.
                        wAA.VBExpression = sa.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(sa.Expression);
                        break;
                    case "HMIBlinkAnimation":
                        wAA.Type = "BlinkAnimation";
                        HMIBlinkAnimation ba = (HMIBlinkAnimation)s;
                        wAA.VBExpression = ba.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(ba.Expression);
                        // Speed is sent as text through ToString, whatever its underlying type.
                        wAA.Speed = ba.Speed.ToString();
                        break;
                    case "HMIFillAnimation":
                        wAA.Type = "FillAnimation";
                        HMIFillAnimation fa = (HMIFillAnimation)s;
                        wAA.VBExpression = fa.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(fa.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in fa.ExpressionTable)
                        {
                            // Fill table values are HMIImageBrush objects, so each one passes
                            // through ExtractColorValue to become a web brush object.
                            // ExpressionValue and Operate are sent as strings.
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = ExtractColorValue(discrete.Value) });
                        }
                        break;
                    case "HMIStrokeAnimation":
                        wAA.Type = "StrokeAnimation";
                        HMIStrokeAnimation stkAni = (HMIStrokeAnimation)s;
                        wAA.VBExpression = stkAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(stkAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in stkAni.ExpressionTable)
                        {
                            // Stroke colors take the same ExtractColorValue path as FillAnimation,
                            // so each row's Value is a web brush object rather than the raw HMI
                            // brush.
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = ExtractColorValue(discrete.Value) });
                        }
                        break;
                    case "HMIHorizontalFillPercentAnimation":
                        wAA.Type = "HorizontalFillPercentAnimation";
                        HMIHorizontalFillPercentAnimation hfAni = (HMIHorizontalFillPercentAnimation)s;
                        wAA.VBExpression = hfAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hfAni.Expression);
                        // Continuous animations send two ranges,
                        // MinExpressionValue..MaxExpressionValue for the input and
                        // MinPropertyValue..MaxPropertyValue for the driven property. The ranges
                        // are copied without any check, so min and max reach the web model exactly
                        // as stored.
                        wAA.MaxExpressionValue = hfAni.MaxExpressionValue;
                        wAA.MinExpressionValue = hfAni.MinExpressionValue;
                        wAA.MaxPropertyValue = hfAni.MaxPropertyValue;
                        wAA.MinPropertyValue = hfAni.MinPropertyValue;
                        // The horizontal fill direction is stored in HorizontalZoomDirection, a
                        // field the web model shares between fill-percent and zoom animations. The
                        // vertical fill direction likewise uses VerticalZoomDirection.
                        wAA.HorizontalZoomDirection = hfAni.HorizontalFillDirection.ToString();
                        break;
                    case "HMIVerticalFillPercentAnimation":
                        wAA.Type = "VerticalFillPercentAnimation";
                        HMIVerticalFillPercentAnimation vfAni = (HMIVerticalFillPercentAnimation)s;
                        wAA.VBExpression = vfAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vfAni.Expression);
                        wAA.MaxExpressionValue = vfAni.MaxExpressionValue;
                        wAA.MinExpressionValue = vfAni.MinExpressionValue;
                        wAA.MaxPropertyValue = vfAni.MaxPropertyValue;
                        wAA.MinPropertyValue = vfAni.MinPropertyValue;
                        wAA.VerticalZoomDirection = vfAni.VerticalFillDirection.ToString();
                        break;
                    case "HMIHorizontalDiscreteFillPercentAnimation":
                        wAA.Type = "HorizontalDiscreteFillPercentAnimation";
                        HMIHorizontalDiscreteFillPercentAnimation hdfAni = (HMIHorizontalDiscreteFillPercentAnimation)s;
                        wAA.VBExpression = hdfAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hdfAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in hdfAni.ExpressionTable)
                        {
                            // Discrete fill tables copy Value unchanged, unlike the color tables
                            // above, so each row holds whatever object the HMI item contains.
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        wAA.HorizontalZoomDirection = hdfAni.HorizontalFillDirection.ToString();
                        break;
                    case "HMIVerticalDiscreteFillPercentAnimation":
                        wAA.Type = "VerticalDiscreteFillPercentAnimation";
                        HMIVerticalDiscreteFillPercentAnimation vdfAni = (HMIVerticalDiscreteFillPercentAnimation)s;
                        wAA.VBExpression = vdfAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vdfAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in vdfAni.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        wAA.VerticalZoomDirection = vdfAni.VerticalFillDirection.ToString();
                        break;
                    case "HMIHorizontalMovementAnimation":
                        wAA.Type = "HorizontalMovementAnimation";
                        // Movement, skew and plain rotate animations send the expression and the
                        // four range values and nothing else.
                        HMIHorizontalMovementAnimation hmAni = (HMIHorizontalMovementAnimation)s;
                        wAA.VBExpression = hmAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hmAni.Expression);
                        wAA.MaxExpressionValue = hmAni.MaxExpressionValue;
                        wAA.MinExpressionValue = hmAni.MinExpressionValue;
                        wAA.MaxPropertyValue = hmAni.MaxPropertyValue;
                        wAA.MinPropertyValue = hmAni.MinPropertyValue;
                        break;
                    case "HMIVerticalMovementAnimation":
                        wAA.Type = "VerticalMovementAnimation";
                        HMIVerticalMovementAnimation vmAni = (HMIVerticalMovementAnimation)s;
                        wAA.VBExpression = vmAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vmAni.Expression);
                        wAA.MaxExpressionValue = vmAni.MaxExpressionValue;
                        wAA.MinExpressionValue = vmAni.MinExpressionValue;
                        wAA.MaxPropertyValue = vmAni.MaxPropertyValue;
                        wAA.MinPropertyValue = vmAni.MinPropertyValue;
                        break;
                    // Discrete movement, rotation, zoom, skew and flowing animations send the
                    // expression and its table. Their table values are copied as they are, and
                    // zoom kinds also send a direction.
                    case "HMIDiscreteMovementAnimation":
                        wAA.Type = "DiscreteMovementAnimation";
                        HMIDiscreteMovementAnimation dmAni = (HMIDiscreteMovementAnimation)s;
                        wAA.VBExpression = dmAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(dmAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in dmAni.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    case "HMIRotateStartStopAnimation":
                        wAA.Type = "RotateStartStopAnimation";
                        HMIRotateStartStopAnimation rsAni = (HMIRotateStartStopAnimation)s;
                        wAA.VBExpression = rsAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(rsAni.Expression);
                        // Start/stop rotation carries on/off state and fixed angle, speed and
                        // direction settings instead of an expression range.
                        wAA.IsClockWiseRotate = rsAni.IsClockWiseRotate;
                        wAA.RotateAngle = rsAni.RotateAngle;
                        wAA.RotateSpeed = rsAni.RotateSpeed;
                        wAA.IsRotate = rsAni.IsRotate;
                        break;
                    case "HMIRotateSpeedAnimation":
                        wAA.Type = "RotateSpeedAnimation";
                        HMIRotateSpeedAnimation rsa = (HMIRotateSpeedAnimation)s;
                        wAA.VBExpression = rsa.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(rsa.Expression);
                        // Speed-driven rotation sends both ranges along with the angle and speed
                        // values.
                        wAA.MaxExpressionValue = rsa.MaxExpressionValue;
                        wAA.MinExpressionValue = rsa.MinExpressionValue;
                        wAA.MaxPropertyValue = rsa.MaxPropertyValue;
                        wAA.MinPropertyValue = rsa.MinPropertyValue;
                        wAA.RotateAngle = rsa.RotateAngle;
                        wAA.RotateSpeed = rsa.RotateSpeed;
                        break;
                    case "HMIRotateAnimation":
                        wAA.Type = "RotateAnimation";
                        HMIRotateAnimation rotateAni = (HMIRotateAnimation)s;
                        wAA.VBExpression = rotateAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(rotateAni.Expression);
                        wAA.MaxExpressionValue = rotateAni.MaxExpressionValue;
                        wAA.MinExpressionValue = rotateAni.MinExpressionValue;
                        wAA.MaxPropertyValue = rotateAni.MaxPropertyValue;
                        wAA.MinPropertyValue = rotateAni.MinPropertyValue;
                        break;
                    case "HMIDiscreteRotateAnimation":
                        wAA.Type = "DiscreteRotateAnimation";
                        HMIDiscreteRotateAnimation drAni = (HMIDiscreteRotateAnimation)s;
                        wAA.VBExpression = drAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(drAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in drAni.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    // Zoom directions are sent as the enum's ToString text.
                    // GetHorizontalFillDirection and GetVerticalFillDirection show the kind of
                    // names the fill directions use on the way back.
                    case "HMIHorizontalZoomAnimation":
                        wAA.Type = "HorizontalZoomAnimation";
                        HMIHorizontalZoomAnimation hzAni = (HMIHorizontalZoomAnimation)s;
                        wAA.VBExpression = hzAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hzAni.Expression);
                        wAA.MaxExpressionValue = hzAni.MaxExpressionValue;
                        wAA.MinExpressionValue = hzAni.MinExpressionValue;
                        wAA.MaxPropertyValue = hzAni.MaxPropertyValue;
                        wAA.MinPropertyValue = hzAni.MinPropertyValue;
                        wAA.HorizontalZoomDirection = hzAni.HorizontalZoomDirection.ToString();
                        break;
                    case "HMIVerticalZoomAnimation":
                        wAA.Type = "VerticalZoomAnimation";
                        HMIVerticalZoomAnimation vzAni = (HMIVerticalZoomAnimation)s;
                        wAA.VBExpression = vzAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vzAni.Expression);
                        wAA.MaxExpressionValue = vzAni.MaxExpressionValue;
                        wAA.MinExpressionValue = vzAni.MinExpressionValue;
                        wAA.MaxPropertyValue = vzAni.MaxPropertyValue;
                        wAA.MinPropertyValue = vzAni.MinPropertyValue;
                        wAA.VerticalZoomDirection = vzAni.VerticalZoomDirection.ToString();
                        break;
                    case "HMIHorizontalDiscreteZoomAnimation":
                        wAA.Type = "HorizontalDiscreteZoomAnimation";
                        HMIHorizontalDiscreteZoomAnimation hzAnid = (HMIHorizontalDiscreteZoomAnimation)s;
                        wAA.VBExpression = hzAnid.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hzAnid.Expression);
                        wAA.HorizontalZoomDirection = hzAnid.HorizontalZoomDirection.ToString();
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in hzAnid.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    case "HMIVerticalDiscreteZoomAnimation":
                        wAA.Type = "VerticalDiscreteZoomAnimation";
                        HMIVerticalDiscreteZoomAnimation vzAnid = (HMIVerticalDiscreteZoomAnimation)s;
                        wAA.VBExpression = vzAnid.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vzAnid.Expression);
                        wAA.VerticalZoomDirection = vzAnid.VerticalZoomDirection.ToString();
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in vzAnid.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    case "HMIHorizontalSkewAnimation":
                        wAA.Type = "HorizontalSkewAnimation";
                        HMIHorizontalSkewAnimation hsAni = (HMIHorizontalSkewAnimation)s;
                        wAA.VBExpression = hsAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hsAni.Expression);
                        wAA.MaxExpressionValue = hsAni.MaxExpressionValue;
                        wAA.MinExpressionValue = hsAni.MinExpressionValue;
                        wAA.MaxPropertyValue = hsAni.MaxPropertyValue;
                        wAA.MinPropertyValue = hsAni.MinPropertyValue;
                        break;
                    case "HMIVerticalSkewAnimation":
                        wAA.Type = "VerticalSkewAnimation";
                        HMIVerticalSkewAnimation vsAni = (HMIVerticalSkewAnimation)s;
                        wAA.VBExpression = vsAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vsAni.Expression);
                        wAA.MaxExpressionValue = vsAni.MaxExpressionValue;
                        wAA.MinExpressionValue = vsAni.MinExpressionValue;
                        wAA.MaxPropertyValue = vsAni.MaxPropertyValue;
                        wAA.MinPropertyValue = vsAni.MinPropertyValue;
                        break;
                    case "HMIHorizontalDiscreteSkewAnimation":
                        wAA.Type = "HorizontalDiscreteSkewAnimation";
                        HMIHorizontalDiscreteSkewAnimation hdsAni = (HMIHorizontalDiscreteSkewAnimation)s;
                        wAA.VBExpression = hdsAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(hdsAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in hdsAni.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    case "HMIVerticalDiscreteSkewAnimation":
                        wAA.Type = "VerticalDiscreteSkewAnimation";
                        HMIVerticalDiscreteSkewAnimation vdsAni = (HMIVerticalDiscreteSkewAnimation)s;
                        wAA.VBExpression = vdsAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(vdsAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in vdsAni.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    case "HMIFlowingStartStopAnimation":
                        wAA.Type = "FlowingStartStopAnimation";
                        HMIFlowingStartStopAnimation fsAni = (HMIFlowingStartStopAnimation)s;
                        wAA.VBExpression = fsAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(fsAni.Expression);
                        wAA.IsFlowing = fsAni.IsFlowing;
                        // FlowingSpeed is sent as text, as Speed is for blinking.
                        wAA.FlowingSpeed=fsAni.FlowingSpeed.ToString();
                        break;
                    case "HMIFlowingAnimation":
                        wAA.Type = "FlowingAnimation";
                        HMIFlowingAnimation ffAni=(HMIFlowingAnimation)s;
                        wAA.VBExpression = ffAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(ffAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in ffAni.ExpressionTable)
                        {
                            wAA.ExpressionTable.Add(new ExpressionTableItem() { ExpressionValue = discrete.ExpressionValue.ToString(), Operate = discrete.Operate.ToString(), Value = discrete.Value });
                        }
                        break;
                    // Text animations send only the expression and its compiled form.
                    case "HMITextAnimation":
                        wAA.Type = "TextAnimation";
                        HMITextAnimation tAni = (HMITextAnimation)s;
                        wAA.VBExpression = tAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(tAni.Expression);
                        break;
                    case "HMIAnalogValueDisplayAnimation":
                        wAA.Type = "AnalogValueDisplayAnimation";
                        HMIAnalogValueDisplayAnimation adAni = (HMIAnalogValueDisplayAnimation)s;
                        wAA.VBExpression = adAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(adAni.Expression);
                        // Display format settings are copied as they are: the digit counts and the
                        // thousands-separator and scientific-notation flags.
                        wAA.DecimalDigits = adAni.DecimalDigits;
                        wAA.IntegerDigits = adAni.IntegerDigits;
                        wAA.IsThousandsSeperator = adAni.IsThousandsSeperator;
                        wAA.IsScientificNotation = adAni.IsScientificNotation;
                        break;
                    case "HMIAnalogValueStringAnimation":
                        wAA.Type = "AnalogValueStringAnimation";
                        HMIAnalogValueStringAnimation asAni = (HMIAnalogValueStringAnimation)s;
                        wAA.VBExpression = asAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(asAni.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach (SCADA.HMI.Windows.HMIAnimations.HMIDiscreteItem discrete in asAni.ExpressionTable)
                        {
                            // Each table Value must be a DisplayItem for this cast to succeed. The
                            // row becomes an anonymous object holding the item's Type as text, its
                            // raw Value, and that Value compiled by CompileExpression, so every
                            // row carries both the raw and compiled display text.
                            DisplayItem di = (DisplayItem)discrete.Value;
                            wAA.ExpressionTable.Add(new ExpressionTableItem()
                            {
                                ExpressionValue = discrete.ExpressionValue.ToString(),
                                Operate = discrete.Operate.ToString(),
                                Value = new
                                { Type = di.Type.ToString(), Value = di.Value, Script = CompileHelper.CompileExpression(di.Value) }
                            });
                        }
                        break;
                    case "HMIDiscreteValueDisplayAnimation":
                        wAA.Type = "DiscreteValueDisplayAnimation";
                        HMIDiscreteValueDisplayAnimation dvdAni = (HMIDiscreteValueDisplayAnimation)s;
                        wAA.VBExpression = dvdAni.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(dvdAni.Expression);
                        // The two texts shown for the discrete states are copied as they are, with
                        // no compilation.
                        wAA.TrueText = dvdAni.TrueText;
                        wAA.FalseText = dvdAni.FalseText;
                        break;
                    case "HMITextColorAnimation":
                        wAA.Type = "TextColorAnimation";
                        HMITextColorAnimation tral = (HMITextColorAnimation)s;
                        wAA.VBExpression = tral.Expression;
                        wAA.Expression = CompileHelper.CompileExpression(tral.Expression);
                        wAA.ExpressionTable = new List<ExpressionTableItem>();
                        foreach(HMIDiscreteItem discrete in tral.ExpressionTable)
                        {
                            // Text colors are HMIImageBrush values, but only BrushValue.ToString
                            // is sent, and every row is tagged SolidColorBrush whatever the brush
                            // class. For a solid brush this text is "#AARRGGBB". An image path in
                            // the item is not sent.
                            HMIImageBrush hmiIB = (HMIImageBrush)discrete.Value;
                            wAA.ExpressionTable.Add(new ExpressionTableItem()
                            {
                                ExpressionValue=discrete.ExpressionValue.ToString(),
                                Operate=discrete.Operate.ToString(),
                                Value=new 
                                {Type="SolidColorBrush",Color=hmiIB.BrushValue.ToString()}
                            });
                        }
                        break;
                        #endregion
                }
                animations.Add(wAA);
            }
            return animations;
        }

        /// <summary>
        /// 转换LocalHMI事件至Web端事件模型
        /// </summary>
        /// <param name="eventScripts">事件集合</param>
        /// <param name="parentName">所属窗口名称</param>
        /// <returns>Web端事件集合</returns>
        public static List<WebEventElement> GenerateWebActions(this LantaDex.HMI.Core.HMI.Action.HMIActionCollection eventScripts, string parentName)
        {
            // As with animations, an empty collection gives null rather than an empty list.
            if (eventScripts.Count == 0)
                return null;
            List<WebEventElement> scripts = new List<WebEventElement>();
            foreach (var s in eventScripts)
            {
                WebEventElement wEE = new WebEventElement();
                // Dispatch is again by exact class name. An unmatched action still adds an element
                // to the list with no Type set, because the Add call is outside the switch.
                string scriptType = s.GetType().Name;
                switch (scriptType)
                {
                    case "HMIEvent":
                        HMIEvent event1 = (HMIEvent)s;
                        // A plain event uses its event name as Type, for example
                        // MouseLeftButtonDown, and HandelHMIActions routes such names to
                        // ActionHandle.Mouse. Its script is compiled with CompilerScript and the
                        // parent window name, unlike the input actions below, which compile a
                        // single expression with CompileExpression.
                        wEE.Type = event1.EventName;
                        wEE.VBScript = event1.Script;
                        wEE.Script = CompileHelper.CompilerScript(event1.Script, parentName);
                        break;
                    case "HMIWindowOpenAction":
                        HMIWindowOpenAction windowOpen = (HMIWindowOpenAction)s;
                        // Window actions carry only the target window name, and no script is
                        // compiled.
                        wEE.Type = "WindowOpen";
                        wEE.WindowName = windowOpen.WindowName;
                        break;
                    case "HMIWindowCloseAction":
                        HMIWindowCloseAction windowClose = (HMIWindowCloseAction)s;
                        wEE.Type = "WindowClose";
                        wEE.WindowName = windowClose.WindowName;
                        break;
                    case "HMIWindowOpenAndCloseOthersAction":
                        HMIWindowOpenAndCloseOthersAction windowOpenClose = (HMIWindowOpenAndCloseOthersAction)s;
                        wEE.Type = "WindowOpenAndCloseOther";
                        wEE.WindowName = windowOpenClose.WindowName;
                        break;
                    case "HMIAnalogValueInputAction":
                        HMIAnalogValueInputAction aviE = (HMIAnalogValueInputAction)s;
                        wEE.Type = "AnalogValueInput";
                        wEE.VBScript = aviE.Expression;
                        // Analog input keeps the target expression, its compiled form and the
                        // MinValue..MaxValue range, which is copied without checks.
                        wEE.Script = CompileHelper.CompileExpression(aviE.Expression);
                        wEE.MinValue = aviE.MinValue;
                        wEE.MaxValue = aviE.MaxValue;
                        // The keyboard size is fixed to Custom; nothing is read from the action
                        // for it.
                        wEE.KeyboardSize = "Custom";
                        break;
                    case "HMIDiscreteValueInputAction":
                        HMIDiscreteValueInputAction dviE = (HMIDiscreteValueInputAction)s;
                        wEE.Type = "DiscreteValueInput";
                        wEE.VBScript = dviE.Expression;
                        wEE.Script = CompileHelper.CompileExpression(dviE.Expression);
                        wEE.TrueValueText = dviE.TrueValueText;
                        wEE.FalseValueText = dviE.FalseValueText;
                        break;
                    case "HMIStringValueInputAction":
                        HMIStringValueInputAction sviE = (HMIStringValueInputAction)s;
                        wEE.Type = "StringValueInput";
                        wEE.VBScript = sviE.Expression;
                        wEE.Script = CompileHelper.CompileExpression(sviE.Expression);
                        wEE.KeyboardSize = "Custom";
                        wEE.IsPassWord = sviE.IsPassWord;
                        break;
                    case "HMIButtonInputAction":
                        HMIButtonInputAction btiE = (HMIButtonInputAction)s;
                        wEE.Type = "ButtonInput";
                        wEE.VBScript = btiE.Expression;
                        wEE.Script = CompileHelper.CompileExpression(btiE.Expression);
                        wEE.Value = btiE.Value;
                        // Action is sent as the int from its GetHashCode call rather than as a
                        // name.
                        wEE.Action = btiE.Action.GetHashCode();
                        break;
                }
                scripts.Add(wEE);
            }
            return scripts;
        }

        /// <summary>
        /// 用于转换LocalHMI窗口事件集合WebHMI视图的窗口事件集合模型
        /// </summary>
        /// <param name="eventScripts">窗口事件集合</param>
        /// <param name="windowName">窗口名称</param>
        /// <returns>窗口事件集合</returns>
        public static List<WebEventElement> GenerateWindowActionEvents(HMIWindowScriptCollection eventScripts, string windowName)
        {
            // All window scripts are packed into one element of type WindowActionCollection, whose
            // Items hold one entry per script. An empty collection returns null, so the result is
            // either null or a list with exactly one element.
            if (eventScripts.Count > 0)
            {
                List<WebEventElement> scripts = new List<WebEventElement>();
                WebEventElement wEE = new WebEventElement();
                wEE.Type = "WindowActionCollection";
                wEE.Items = new List<ScriptItme>();
                foreach (HMIWindowScript hws in eventScripts)
                {
                    // Each entry keeps the raw script and its CompilerScript output compiled
                    // against windowName. The interval and Name are sent as text through ToString.
                    wEE.Items.Add(new ScriptItme()
                    {
                        FunctionName = hws.FunName,
                        Description = hws.Description,
                        Internal = hws.InteverTime.ToString(),
                        IsEnable = hws.IsEnabled,
                        Mode = hws.Name.ToString(),
                        VBScript = hws.ScriptContent,
                        Script = CompileHelper.CompilerScript(hws.ScriptContent, windowName)
                    });
                }
                scripts.Add(wEE);
                return scripts;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Turns an HMIImageBrush used as an animation table value into a web brush object, so the
        /// argument must be an HMIImageBrush. A brush with no BrushValue and a non-empty Path
        /// becomes an image description with a display mode from ExtractDisplayMode. Otherwise the
        /// class name of BrushValue selects the result's form, and unknown brush classes give null.
        /// The results are of different types (anonymous objects, a JObject, DIA models), so the
        /// return type is object.
        /// </summary>
        public static object ExtractColorValue(object obj)
        {
            HMIImageBrush hv = (HMIImageBrush)obj;
            string index;
            if (hv.BrushValue == null && hv.Path != string.Empty)
            {
                //ImageBrush
                return new { Type = "ImageBrush", ImageSource = hv.Path, DisplayMode = ExtractDisplayMode(hv.Location.ToString()) };
            }
            // The switch compares class names, so a brush subclass with another name falls to the
            // default and yields null.
            index = hv.BrushValue.GetType().Name;
            switch (index)
            {
                case "SolidColorBrush":
                    //SolidColorBrush
                    return new { Type = "SolidColorBrush", Color = hv.BrushValue.ToString() };
                case "DrawingBrush":
                    //DrawingBrush
                    DrawingBrush drawingbrush = (DrawingBrush)hv.BrushValue;
                    // Hatch brushes come back as a JObject from GetDrawingBrushData, with colors
                    // in "#AARRGGBB" form rather than the rgba strings that the
                    // DIADrawingBrush-returning overload produces.
                    return GetDrawingBrushData(drawingbrush);
                case "LinearGradientBrush":
                    LinearGradientBrush Linear = (LinearGradientBrush)hv.BrushValue;
                    DIALinearGradientBrush bg = new DIALinearGradientBrush();
                    bg.X1 = Linear.StartPoint.X;
                    bg.Y1 = Linear.StartPoint.Y;
                    bg.X2 = Linear.EndPoint.X;
                    bg.Y2 = Linear.EndPoint.Y;
                    List<DIAGradientStop> diaGradientStop = new List<DIAGradientStop>();
                    foreach (GradientStop gs in Linear.GradientStops)
                    {
                        DIAGradientStop GradientStop = new DIAGradientStop();
                        GradientStop.Color = gs.Color.ToString();
                        // Offsets are copied on WPF's 0-to-1 scale, so 0.25 stays 0.25.
                        GradientStop.Offset = gs.Offset;
                        diaGradientStop.Add(GradientStop);
                    }
                    bg.GradientStops = diaGradientStop;
                    return bg;
                case "RadialGradientBrush":
                    RadialGradientBrush Radial = (RadialGradientBrush)hv.BrushValue;
                    DIARadialGradientBrush bgr = new DIARadialGradientBrush();
                    bgr.CX = Radial.Center.X;
                    bgr.CY = Radial.Center.Y;
                    bgr.FX = Radial.GradientOrigin.X;
                    bgr.FY = Radial.GradientOrigin.Y;
                    // Only RadiusX is sent, as R.
                    bgr.R = Radial.RadiusX;
                    List<DIAGradientStop> diaRadialGradientStop = new List<DIAGradientStop>();
                    foreach (GradientStop gs in Radial.GradientStops)
                    {
                        DIAGradientStop GradientStop = new DIAGradientStop();
                        GradientStop.Color = gs.Color.ToString();
                        GradientStop.Offset = gs.Offset;
                        diaRadialGradientStop.Add(GradientStop);
                    }
                    bgr.GradientStops = diaRadialGradientStop;
                    return bgr;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 转换DisplayMode
        /// </summary>
        /// <param name="source">Stretch字符串值</param>
        /// <returns>DisplayMode值</returns>
        public static string ExtractDisplayMode(string source)
        {
            // Maps a WPF Stretch name to a web display mode: Fill to Stretch, None to Middle, and
            // both Uniform and UniformToFill to Tiled. Any other text, including the same names in
            // other casing, gives an empty string.
            switch (source)
            {
                case "Fill":
                    return "Stretch";
                case "None":
                    return "Middle";
                case "UniformToFill":
                case "Uniform":
                    return "Tiled";
                default:
                    return string.Empty;
            }
        }

        /// <summary>   
        /// 获取HMI的DrawingBrush 
        /// </summary>
        public static DrawingBrush GetDrawingBrush(DIADrawingBrush brush)
        {
            // Rebuilds a WPF hatch brush from its web description. Two embedded resources are read
            // on every call. HatchContent is XAML for a UserControl whose Grid holds one Rectangle
            // per pattern with a DrawingBrush fill. PatternLib is a JSON array whose items carry a
            // data object. The code assumes both list the patterns in the same order, so position
            // i in one matches position i in the other.
            List<DrawingBrush> brushes = new List<DrawingBrush>();
            List<JObject> brushDataList = new List<JObject>();
            ResourceManager rm = new ResourceManager("LantaDex.HMI.WebDesigner.Properties.Resources", typeof(LantaDex.HMI.WebDesigner.Properties.Resources).Assembly);
            string HatchContent = (string)rm.GetObject("HatchContent");
            using (System.IO.StreamReader sr = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(HatchContent))))
            {

                // Every Grid child must be a Rectangle. A fill that is not a DrawingBrush is still
                // added, as null through the as cast, which keeps positions aligned with
                // PatternLib.
                UserControl parent = (UserControl)new XamlReader().LoadAsync(sr.BaseStream);
                Grid g = (Grid)parent.Content;
                for (int i = 0; i < g.Children.Count; i++)
                {
                    Rectangle r = (Rectangle)g.Children[i];
                    brushes.Add(r.Fill as DrawingBrush);

                }
            }
            string HatchJson = (string)rm.GetObject("PatternLib");
            // PatternLib must be a JSON array of objects that each hold a data object.
            // JArray.Parse throws on malformed text.
            JArray arr = JArray.Parse(HatchJson);
            for (int i = 0; i < arr.Count; i++)
            {
                JObject item = (JObject)arr[i];
                // Only the data object of each item is kept. Its d string is what identifies the
                // pattern.
                brushDataList.Add((JObject)item["data"]);
            }


            int index = 0;
            SolidColorBrush bkc = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0)), FillBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
            // The pattern is located by comparing its d string with each library entry using
            // ordinal, case-sensitive equality, and the first equal entry wins. With no match,
            // index stays 0, so the first library pattern is used. For example, if Pattern.d
            // equals the d of the third entry, index becomes 2 and the third Rectangle's brush is
            // recolored.
            string compareValue = brush.Pattern.d;
            for (int i = 0; i < brushDataList.Count; i++)
            {
                // Each data entry must have a d value whose text can be read.
                string dValue = (brushDataList[i]["d"] as Newtonsoft.Json.Linq.JValue).Value.ToString();
                if (dValue.Equals(compareValue))
                {
                    index = i;
                    break;
                }
            }

            //初始化foreground和background颜色
            bkc = new System.Windows.Media.SolidColorBrush(parseColor(brush.ForegroundColor));
            // Child 0 of the pattern's DrawingGroup gets BackgroundColor and every later child
            // gets ForegroundColor. This is the same child-to-color assignment that the
            // DrawingBrush overload of GetDrawingBrush reads back.
            FillBrush = new System.Windows.Media.SolidColorBrush(parseColor(brush.BackgroundColor));
            // The library brush at the matched position is recolored and returned itself, not
            // copied.
            DrawingBrush tempDraw = brushes[index];
            DrawingGroup geometryDrawing =
                          (DrawingGroup)tempDraw.Drawing;
            // Both the fill and the pen are set, so every child must be a GeometryDrawing with a
            // Pen. Because the XAML was parsed in this call, these changes affect only the brush
            // returned here, not later calls.
            for (int i = 0; i < geometryDrawing.Children.Count; i++)
            {
                if (i == 0)
                {
                    GeometryDrawing gemotetr = (GeometryDrawing)geometryDrawing.Children[i];
                    gemotetr.Brush = FillBrush;
                    gemotetr.Pen.Brush = FillBrush;

                }
                else
                {
                    GeometryDrawing gemotetr = (GeometryDrawing)geometryDrawing.Children[i];
                    gemotetr.Brush = bkc;
                    gemotetr.Pen.Brush = bkc;

                }

            }
            DrawingBrush brushRtval = tempDraw;
            return brushRtval;
        }

        /// <summary>
        /// Works like the DrawingBrush overload of GetDrawingBrush, but returns a JObject and
        /// writes colors through Brush.ToString in "#AARRGGBB" form instead of rgba strings. The
        /// defaults, black foreground and white background, remain when the matching child is
        /// missing or is not a solid brush.
        /// </summary>
        public static JObject GetDrawingBrushData(DrawingBrush brush)
        {
            List<DrawingBrush> brushes = new List<DrawingBrush>();
            List<JObject> brushDataList = new List<JObject>();
            ResourceManager rm = new ResourceManager("LantaDex.HMI.WebDesigner.Properties.Resources", typeof(LantaDex.HMI.WebDesigner.Properties.Resources).Assembly);
            string HatchContent = (string)rm.GetObject("HatchContent");
            using (System.IO.StreamReader sr = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(HatchContent))))
            {

                UserControl parent = (UserControl)new XamlReader().LoadAsync(sr.BaseStream);
                Grid g = (Grid)parent.Content;
                for (int i = 0; i < g.Children.Count; i++)
                {
                    Rectangle r = (Rectangle)g.Children[i];
                    brushes.Add(r.Fill as DrawingBrush);

                }
            }
            string HatchJson = (string)rm.GetObject("PatternLib");
            JArray arr = JArray.Parse(HatchJson);
            for (int i = 0; i < arr.Count; i++)
            {
                JObject item = (JObject)arr[i];
                brushDataList.Add((JObject)item["data"]);
            }

            GeometryDrawing sourceGeomDrawing = null;
            // The input is cloned, so reading it never touches the caller's brush. Only the
            // clone's Drawing and Transform are inspected, and the Drawing must be a DrawingGroup.
            DrawingBrush brsh = brush.Clone();
            DrawingGroup dg = (DrawingGroup)brsh.Drawing;
            string fillColor = "rgba(0,0,0,1)";
            string patternColor = "rgba(255,255,255,1)";

            // Only children 0 and 1 are read. Child 0 supplies the background color. Child 1
            // supplies the foreground color and the geometry used for matching, after which the
            // loop stops.
            for (int i = 0; i < dg.Children.Count; i++)
            {
                if (i == 0)
                {
                    GeometryDrawing gemotetr = (GeometryDrawing)dg.Children[i];
                    if (gemotetr.Brush is SolidColorBrush)
                    {
                        patternColor = gemotetr.Brush.ToString();
                    }

                }
                else
                {
                    sourceGeomDrawing = (GeometryDrawing)dg.Children[i];
                    if (sourceGeomDrawing.Brush is SolidColorBrush)
                    {
                        fillColor = sourceGeomDrawing.Brush.ToString();
                    }
                    break;
                }
            }

            // Searches the library for a brush whose transform and second-child geometry match.
            // Transforms match when both are null, when both are RotateTransforms that
            // EqualHelper.Equal accepts, or when both are non-null and of the same other type,
            // without comparing their values. The first brush that also has an equal second
            // geometry wins. With no match, or an input with fewer than two children, compareIndex
            // stays 0 and the first pattern is reported.
            int compareIndex = 0;
            if (sourceGeomDrawing != null)
            {
                for (int i = 0; i < brushes.Count; i++)
                {
                    bool transformResult = false;
                    DrawingBrush compareBrush = brushes[i];
                    if (brsh.Transform == null && compareBrush.Transform == null) transformResult = true;
                    else if (brsh.Transform != null && compareBrush.Transform != null)
                    {
                        if (brsh.Transform is RotateTransform && compareBrush.Transform is RotateTransform)
                        {
                            transformResult = EqualHelper.Equal((RotateTransform)brsh.Transform, (RotateTransform)compareBrush.Transform);
                        }
                        else
                        {
                            if (brsh.Transform.GetType().Equals(compareBrush.Transform.GetType())) transformResult = true;
                        }
                    }
                    if (transformResult)
                    {
                        // Library brushes with a single child are skipped, since they have no
                        // second geometry to compare.
                        if (((DrawingGroup)compareBrush.Drawing).Children.Count > 1)
                        {
                            bool patternResult = EqualHelper.Equal(sourceGeomDrawing.Geometry,
                            ((GeometryDrawing)((DrawingGroup)compareBrush.Drawing).Children[1]).Geometry
                            );
                            if (patternResult)
                            {
                                compareIndex = i;
                                break;
                            }
                        }

                    }

                }
            }


            //初始化foreground和background颜色
            JObject jo = new JObject();
            // Keys Type, ForegroundColor, BackgroundColor and Pattern mirror the DIADrawingBrush
            // fields that the other overload fills.
            jo.Add("Type", "DrawingBrush");
            jo.Add("ForegroundColor", fillColor);
            jo.Add("BackgroundColor", patternColor);
            // Pattern is the PatternLib data at the matched position, so the result carries the
            // library's own description, including its d string.
            jo.Add("Pattern", brushDataList[compareIndex]);
            return jo;
        }
        public static string stringifyToRGBA(System.Windows.Media.Color color)
        {
            // ScA is alpha as a float from 0 to 1, rounded to two decimals. A = 255 gives
            // "rgba(r,g,b,1)", and A = 128 gives 0.5.
            return string.Format("rgba({0},{1},{2},{3})", color.R, color.G, color.B, Math.Round(color.ScA, 2));
        }

        /// <summary>
        /// Reads a WPF hatch brush and describes it for the web. The solid colors of the two
        /// children become rgba strings through stringifyToRGBA, and the pattern is found by the
        /// same transform and geometry search as GetDrawingBrushData. This is the inverse of the
        /// DIADrawingBrush overload: child 0 maps to BackgroundColor, child 1 to ForegroundColor,
        /// and the Pattern's d string is what that overload matches on.
        /// </summary>
        public static DIADrawingBrush GetDrawingBrush(DrawingBrush brush)
        {
            List<DrawingBrush> brushes = new List<DrawingBrush>();
            List<JObject> brushDataList = new List<JObject>();
            ResourceManager rm = new ResourceManager("LantaDex.HMI.WebDesigner.Properties.Resources", typeof(LantaDex.HMI.WebDesigner.Properties.Resources).Assembly);
            string HatchContent = (string)rm.GetObject("HatchContent");
            using (System.IO.StreamReader sr = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(HatchContent))))
            {

                UserControl parent = (UserControl)new XamlReader().LoadAsync(sr.BaseStream);
                Grid g = (Grid)parent.Content;
                for (int i = 0; i < g.Children.Count; i++)
                {
                    Rectangle r = (Rectangle)g.Children[i];
                    brushes.Add(r.Fill as DrawingBrush);

                }
            }
            string HatchJson = (string)rm.GetObject("PatternLib");
            JArray arr = JArray.Parse(HatchJson);
            for (int i = 0; i < arr.Count; i++)
            {
                JObject item = (JObject)arr[i];
                brushDataList.Add((JObject)item["data"]);
            }

            GeometryDrawing sourceGeomDrawing = null;
            // Cloned so the caller's brush is only read, never changed.
            DrawingBrush brsh = brush.Clone();
            DrawingGroup dg = (DrawingGroup)brsh.Drawing;
            string fillColor = "rgba(0,0,0,1)";
            string patternColor = "rgba(255,255,255,1)";
            // A child that is not a solid brush leaves its default color: black foreground and
            // white background, both already in rgba form.
            for (int i = 0; i < dg.Children.Count; i++)
            {
                if (i == 0)
                {
                    GeometryDrawing gemotetr = (GeometryDrawing)dg.Children[i];
                    if (gemotetr.Brush is System.Windows.Media.SolidColorBrush)
                    {
                        patternColor = stringifyToRGBA((gemotetr.Brush as System.Windows.Media.SolidColorBrush).Color);
                    }

                }
                else
                {
                    sourceGeomDrawing = (GeometryDrawing)dg.Children[i];
                    if (sourceGeomDrawing.Brush is System.Windows.Media.SolidColorBrush)
                    {
                        fillColor = stringifyToRGBA((sourceGeomDrawing.Brush as System.Windows.Media.SolidColorBrush).Color);
                    }
                    break;
                }
            }

            // Same search as in GetDrawingBrushData, with position 0 as the fallback when nothing
            // matches.
            int compareIndex = 0;
            if (sourceGeomDrawing != null)
            {
                for (int i = 0; i < brushes.Count; i++)
                {
                    bool transformResult = false;
                    DrawingBrush compareBrush = brushes[i];
                    if (brsh.Transform == null && compareBrush.Transform == null) transformResult = true;
                    else if (brsh.Transform != null && compareBrush.Transform != null)
                    {
                        if (brsh.Transform is RotateTransform && compareBrush.Transform is RotateTransform)
                        {
                            transformResult = EqualHelper.Equal((RotateTransform)brsh.Transform, (RotateTransform)compareBrush.Transform);
                        }
                        else
                        {
                            if (brsh.Transform.GetType().Equals(compareBrush.Transform.GetType())) transformResult = true;
                        }
                    }
                    if (transformResult)
                    {
                        if (((DrawingGroup)compareBrush.Drawing).Children.Count > 1)
                        {
                            bool patternResult = EqualHelper.Equal(sourceGeomDrawing.Geometry,
                            ((GeometryDrawing)((DrawingGroup)compareBrush.Drawing).Children[1]).Geometry
                            );
                            if (patternResult)
                            {
                                compareIndex = i;
                                break;
                            }
                        }

                    }

                }
            }


            //初始化foreground和background颜色
            DIADrawingBrush rtval = new DIADrawingBrush();
            rtval.Type = "DrawingBrush";
            rtval.ForegroundColor = fillColor;
            rtval.BackgroundColor = patternColor;
            // The matched PatternLib data is turned into JSON text and deserialized into a typed
            // Pattern, so Pattern's properties must fit that JSON, d among them.
            rtval.Pattern = Newtonsoft.Json.JsonConvert.DeserializeObject<Pattern>(brushDataList[compareIndex].ToString());
            return rtval;
        }

        /// <summary>
        ///  提取points的x，y属性
        /// </summary>
        /// <param name="points">点集合</param>
        /// <returns>"x,y"形式的点数组</returns>
        public static string[] ExtractHMIPoints(SCADA.HMI.Windows.BaseDataStruct.HMIPointCollection points)
        {
            List<string> hmiPoints = new List<string>();
            foreach (Point p in points)
            {
                // Invariant culture keeps a dot as the decimal separator on every machine, so
                // (1.5, 2) becomes "1.5,2". A comma decimal separator would make the x,y split
                // ambiguous.
                hmiPoints.Add(p.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return hmiPoints.ToArray();
        }

        /// <summary>
        /// 通过选择项列表初始化ItemsSource
        /// </summary>
        /// <param name="items">选择项列表</param>
        /// <returns>选择项列表</returns>
        public static List<string> GenerateSelectItem(HMIItemCollection items)
        {
            // Only each item's Text is kept, and every element of the collection must be an
            // HMIComboItem.
            List<string> ItemNames = new List<string>();
            foreach (HMIComboItem item in items)
            {
                ItemNames.Add(item.Text);
            }
            return ItemNames;
        }
        #endregion

        #region 控件端转换
        /// <summary>
        /// 将"时:分:秒"格式的时间字符串转换为秒数
        /// </summary>
        /// <param name="time">时间字符串</param>
        /// <returns>秒数</returns>
        public static int ConvertTimeStrToSeconds(String time)
        {
            // Expects at least three colon-separated integer fields: "01:02:03" gives 1*3600 +
            // 2*60 + 3 = 3723. Fewer fields throw IndexOutOfRangeException and non-numeric fields
            // throw FormatException. Fields after the third are ignored, and hours are not
            // bounded, so "25:00:00" gives 90000.
            String[] times = time.Split(':');
            int s = 0;
            s = Convert.ToInt32(times[0]) * 3600 + Convert.ToInt32(times[1]) * 60 + Convert.ToInt32(times[2]);
            return s;
        }

        /// <summary>
        /// 转换背景色模型
        /// </summary>
        /// <param name="element">HMIElement控件</param>
        /// <param name="bGround">背景色对象</param>
        /// <param name="elementType">被判断对象类型</param>
        public static void HandelHMIBackground(this HMIElement element, Brush bGround, CtrlsElement elementType)
        {
            // The control kind decides which property receives the brush, and bGround.Type then
            // decides how the web model is converted. Each branch casts bGround with as, so Type
            // must name the actual DIA class of the object.
            switch (elementType)
            {
                //窗口背景色
                case CtrlsElement.HMIWindow:
                    HMIWindow window = (HMIWindow)element;
                    switch (bGround.Type)
                    {
                        //颜色块
                        case "SolidColorBrush":
                            DIASolidColorBrush solidColorBrush = bGround as DIASolidColorBrush;
                            window.Background = GetSolidColorBrush(solidColorBrush.Color);
                            break;
                        // A DrawingBrush is accepted but leaves the window background unchanged.
                        // Hatch fills are applied only in the shape branch.
                        case "DrawingBrush":
                            break;
                        //图片
                        case "ImageBrush":
                            DIAImageBrush imageBrush = bGround as DIAImageBrush;
                            // An image background is stored as a flag, a path and a Stretch value
                            // rather than as a brush. GetDisplayMode turns Tiled into Uniform,
                            // Middle into None, and anything else into Fill.
                            window.IsImage = true;
                            window.BackgroundImage = imageBrush.ImageSource;
                            window.FillLocation = GetDisplayMode(imageBrush.DisplayMode);
                            break;
                        //LinearGradient,渐变色-横
                        case "LinearGradientBrush":
                            DIALinearGradientBrush diaLinearGradientBrush = bGround as DIALinearGradientBrush;
                            // Gradient backgrounds are rebuilt from Direction, CycleIndex, Focus
                            // and the stops through the helpers below, not from the stored points.
                            window.Background = GetLinearGradientBrush(diaLinearGradientBrush);
                            break;
                        //RadialGradient,渐变色-放射
                        case "RadialGradientBrush":
                            DIARadialGradientBrush diaRadialGradientBrush = bGround as DIARadialGradientBrush;
                            window.Background = GetRadialGradientBrush(diaRadialGradientBrush);
                            break;
                        default:
                            break;
                    }
                    break;
                //窗口及矢量外其他控件背景色
                case CtrlsElement.HMIButton:
                case CtrlsElement.HMIComboBox:
                case CtrlsElement.HMILabel:
                case CtrlsElement.HMITextBox:
                case CtrlsElement.HMIPasswordBox:
                case CtrlsElement.HMIDateTimePicker:
                case CtrlsElement.HMIDatePicker:
                case CtrlsElement.HMIDigital:
                    // A null background leaves the control's current background. DrawingBrush has
                    // no case here, so it is ignored for controls.
                    if (bGround != null)
                    {
                        // Every control kind in this group must be an HMIControl for this cast to
                        // succeed.
                        SCADA.HMI.Windows.HMIControls.HMIControl control = (SCADA.HMI.Windows.HMIControls.HMIControl)element;
                        switch (bGround.Type)
                        {
                            //颜色块
                            case "SolidColorBrush":
                                DIASolidColorBrush solidColorBrush = bGround as DIASolidColorBrush;
                                control.Background = GetSolidColorBrush(solidColorBrush.Color);
                                break;
                            //图片
                            case "ImageBrush":
                                DIAImageBrush imageBrush = bGround as DIAImageBrush;
                                control.IsBackgroundImage = true;
                                control.BackgroundImage = imageBrush.ImageSource;
                                control.FillLocation = GetDisplayMode(imageBrush.DisplayMode);
                                break;
                            case "LinearGradientBrush":
                                DIALinearGradientBrush diaLinearGradientBrush = bGround as DIALinearGradientBrush;
                                control.Background = GetLinearGradientBrush(diaLinearGradientBrush);
                                break;
                            case "RadialGradientBrush":
                                DIARadialGradientBrush diaRadialGradientBrush = bGround as DIARadialGradientBrush;
                                control.Background = GetRadialGradientBrush(diaRadialGradientBrush);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                //矢量控件背景色
                case CtrlsElement.HMIRectangle:
                case CtrlsElement.HMIRoundRectangle:
                case CtrlsElement.HMIEllipse:
                case CtrlsElement.HMIPolygon:
                case CtrlsElement.HMIClosedCurve:
                case CtrlsElement.HMIPie:
                case CtrlsElement.HMIArch:
                    //初始化背景色,默认白色
                    bGround = bGround ?? new DIASolidColorBrush() { Color = "#FFFFFAF0", Type = "SolidColorBrush" };
                    // All vector kinds listed here must be HMIShape, which owns Fill, IsImage,
                    // FillImage and FillLocation.
                    HMIShape shape = (HMIShape)element;
                    switch (bGround.Type)
                    {
                        //颜色块
                        case "SolidColorBrush":
                            DIASolidColorBrush solidColorBrush = bGround as DIASolidColorBrush;
                            shape.Fill = GetSolidColorBrush(solidColorBrush.Color);
                            break;
                        case "DrawingBrush":
                            DIADrawingBrush bru = bGround as DIADrawingBrush;
                            shape.Fill = GetDrawingBrush(bru);
                            break;
                        //图片
                        case "ImageBrush":
                            DIAImageBrush imageBrush = bGround as DIAImageBrush;
                            shape.IsImage = true;
                            shape.FillImage = imageBrush.ImageSource;
                            shape.FillLocation = GetDisplayMode(imageBrush.DisplayMode);
                            break;
                        case "LinearGradientBrush":
                            DIALinearGradientBrush diaLinearGradientBrush = bGround as DIALinearGradientBrush;
                            shape.Fill = GetLinearGradientBrush(diaLinearGradientBrush);
                            break;
                        case "RadialGradientBrush":
                            DIARadialGradientBrush diaRadialGradientBrush = bGround as DIARadialGradientBrush;
                            shape.Fill = GetRadialGradientBrush(diaRadialGradientBrush);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获取背景颜色设置
        /// </summary>
        /// <param name="brush">背景色模型</param>
        public static HMIImageBrush GetHMIImageBrush(object brush)
        {
            // brush.ToString must give JSON text for a DIAImageBrush, as a JObject or a JSON
            // string does. Only the image path and display mode are copied, and the mode goes
            // through GetDisplayMode, so "Tiled" becomes Stretch.Uniform.
            DIAImageBrush ib = JsonConvert.DeserializeObject<DIAImageBrush>(brush.ToString());
            HMIImageBrush hib = new HMIImageBrush();
            hib.Path = ib.ImageSource;
            hib.Location = GetDisplayMode(ib.DisplayMode);
            return hib;
        }

        /// <summary>
        /// 获取HorizontalFillDirection值
        /// </summary>
        /// <param name="value">HorizontalFillDirection值</param>
        /// <returns>HorizontalFillDirection值</returns>
        public static HorizontalFillDirection GetHorizontalFillDirection(string value)
        {
            // Unknown or null text falls back to LeftToRight.
            switch (value)
            {
                case "CenterToSides":
                    return HorizontalFillDirection.CenterToSides;
                case "LeftToRight":
                    return HorizontalFillDirection.LeftToRight;
                case "RightToLeft":
                    return HorizontalFillDirection.RightToLeft;
                default:
                    return HorizontalFillDirection.LeftToRight;
            }
        }

        /// <summary>
        /// 获取VerticalFillDirection值
        /// </summary>
        /// <param name="value">VerticalFillDirection值</param>
        /// <returns>VerticalFillDirection值</returns>
        public static VerticalFillDirection GetVerticalFillDirection(string value)
        {
            // Unknown or null text falls back to BottomToTop.
            switch (value)
            {
                case "CenterToSides":
                    return VerticalFillDirection.CenterToSides;
                case "BottomToTop":
                    return VerticalFillDirection.BottomToTop;
                case "TopToBottom":
                    return VerticalFillDirection.TopToBottom;
                default:
                    return VerticalFillDirection.BottomToTop;
            }
        }

        /// <summary>
        /// 获取单色背景刷
        /// </summary>
        /// <param name="brush">背景色模型</param>
        /// <returns>SolidColorBrush</returns>
        public static SolidColorBrush GetSolidColorBrush(string brush)
        {
            // Null or empty text gives a null brush rather than an exception, and callers such as
            // HandelHMIBackground then assign that null. Any other text must be readable by
            // parseColor.
            if (!string.IsNullOrEmpty(brush))
            {
                SolidColorBrush b = new SolidColorBrush();
                b.Color = parseColor(brush);
                return b;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///  获取图片显示方式
        /// </summary>
        /// <param name="brush">DisplayMode字符串值</param>
        /// <returns>Stretch值</returns>
        private static Stretch GetDisplayMode(string brush)
        {
            // Reverses the web display modes: Tiled becomes Uniform, Middle becomes None, and any
            // other text, Stretch or null included, becomes Fill.
            if (brush == "Tiled") return Stretch.Uniform;
            else if (brush == "Middle") return Stretch.None;
            else return Stretch.Fill;
        }

        /// <summary>
        /// 获取横向渐变刷
        /// </summary>
        /// <param name="lgbbrush">背景色模型</param>
        /// <returns>横向颜色背景刷</returns>
        public static LinearGradientBrush GetLinearGradientBrush(DIALinearGradientBrush lgbbrush)
        {
            // Builds the brush from Direction, CycleIndex and the stops alone. Direction is an
            // angle in degrees, and each 45-degree sector puts the start on a corner of the unit
            // box and the end on an edge away from that corner. WPF's y axis points down, so
            // angles turn clockwise on screen.
            int index = lgbbrush.CycleIndex;
            Point startPoint = new Point(0, 0), endPoint = new Point(1, 0);
            double directionAngle = lgbbrush.Direction;
            // Angles 0 and 360 keep the default left-to-right gradient from (0,0) to (1,0). Any
            // angle outside 0..360, or NaN, matches no branch and also keeps this default.
            if (directionAngle == 0.0 || directionAngle == 360.0) { }
            else if (directionAngle > 0.0 && directionAngle < 45.0)
            {
                // Worked case: Direction 30 gives tan 30° ≈ 0.577, so the gradient runs from (0,0)
                // to (1, 0.577), sloping down to the right.
                endPoint = new Point(1, Math.Tan(directionAngle * Math.PI / 180.0));
            }
            else if (directionAngle == 45.0) { endPoint = new Point(1, 1); }
            else if (directionAngle > 45.0 && directionAngle < 90.0)
            {
                // Direction 60 gives 1/tan 60° ≈ 0.577, so the end is (0.577, 1) on the bottom
                // edge.
                endPoint = new Point(1 / Math.Tan(directionAngle * Math.PI / 180.0), 1);
            }
            else if (directionAngle == 90.0) { startPoint = new Point(1, 0); endPoint = new Point(1, 1); }
            else if (directionAngle > 90.0 && directionAngle < 135.0)
            {
                // From 90 to 180 degrees the start moves to the top-right corner (1,0). Direction
                // 120 ends at (1 - tan 30°, 1) ≈ (0.423, 1).
                startPoint = new Point(1, 0); endPoint = new Point(1 - Math.Tan((directionAngle - 90.0) * Math.PI / 180.0), 1);
            }
            else if (directionAngle == 135.0) { startPoint = new Point(1, 0); endPoint = new Point(0, 1); }
            else if (directionAngle > 135.0 && directionAngle < 180.0)
            {
                // Direction 150 gives 1/tan 60° ≈ 0.577, so the end lands on the left edge at (0,
                // 0.577).
                startPoint = new Point(1, 0); endPoint = new Point(0, 1 / Math.Tan((directionAngle - 90.0) * Math.PI / 180.0));
            }
            else if (directionAngle == 180.0) { startPoint = new Point(1, 1); endPoint = new Point(0, 1); }
            else if (directionAngle > 180.0 && directionAngle < 225.0)
            {
                // From 180 to 270 degrees the start is the bottom-right corner. Direction 210 ends
                // at (0, 1 - tan 30°) ≈ (0, 0.423).
                startPoint = new Point(1, 1); endPoint = new Point(0, 1 - Math.Tan((directionAngle - 180.0) * Math.PI / 180.0));
            }
            else if (directionAngle == 225.0) { startPoint = new Point(1, 1); endPoint = new Point(0, 0); }
            else if (directionAngle > 225.0 && directionAngle < 270.0)
            {
                // Direction 240 gives 1/tan 60° ≈ 0.577, so the end is (0.423, 0) on the top edge.
                startPoint = new Point(1, 1); endPoint = new Point(1 - 1 / Math.Tan((directionAngle - 180.0) * Math.PI / 180.0), 0);
            }
            else if (directionAngle == 270.0) { startPoint = new Point(0, 1); endPoint = new Point(0, 0); }
            else if (directionAngle > 270.0 && directionAngle < 315.0)
            {
                // From 270 to 360 degrees the start is the bottom-left corner. Direction 300 ends
                // at (tan 30°, 0) ≈ (0.577, 0).
                startPoint = new Point(0, 1); endPoint = new Point(Math.Tan((directionAngle - 270.0) * Math.PI / 180.0), 0);
            }
            else if (directionAngle == 315.0) { startPoint = new Point(0, 1); endPoint = new Point(1, 0); }
            else if (directionAngle > 315.0 && directionAngle < 360.0)
            {
                // Direction 330 gives 1/tan 60° ≈ 0.577, so the end is (1, 0.423) on the right
                // edge.
                startPoint = new Point(0, 1); endPoint = new Point(1, 1 - 1 / Math.Tan((directionAngle - 270.0) * Math.PI / 180.0));
            }
            // The stops are expanded for CycleIndex repeats before the brush is built. The points
            // are in the 0-to-1 box of the filled element, which is WPF's default mapping.
            GradientStopCollection gc = GetGradientStopList(lgbbrush.GradientStops, index);
            return new LinearGradientBrush(gc, startPoint, endPoint);
        }

        /// <summary>
        /// 获取径向渐变刷
        /// </summary>
        /// <param name="rgbbrush">背景色模型</param>
        /// <returns>径向颜色背景刷</returns>
        public static RadialGradientBrush GetRadialGradientBrush(DIARadialGradientBrush rgbbrush)
        {
            // Center, origin and stops come from the model. The radius is fixed at 0.7 on both
            // axes, so the model's R is not used here.
            GradientStopCollection gcc = null;
            int index = 1;
            Point center = new Point(0.5, 0.5);
            Point focalTarget = new Point(0.5, 0.5);
            double focus = 0.0;
            index = rgbbrush.CycleIndex;
            gcc = GetGradientStopList(rgbbrush.GradientStops, index);
            center.X = rgbbrush.CX;
            center.Y = rgbbrush.CY;
            focalTarget.X = rgbbrush.FX;
            focalTarget.Y = rgbbrush.FY;
            focus = rgbbrush.Focus;
            if (focus > 0.0)
            {
                double w = (1.0 - focus);
                for (int i = 0; i < gcc.Count; i++)
                {
                    gcc[i].Offset = (focus) + gcc[i].Offset * w;
                }
                GradientStop gs = new GradientStop(gcc[0].Color, 0.0);
                gcc.Insert(0, gs);
                // After scaling, the last offset is forced to exactly 1.
                gcc[gcc.Count - 1].Offset = 1.0;
            }
            RadialGradientBrush rgb = new RadialGradientBrush();
            rgb.GradientStops = gcc;
            rgb.GradientOrigin = focalTarget;
            rgb.Center = center;
            rgb.RadiusX = 0.7;
            rgb.RadiusY = 0.7;
            return rgb;
        }

        /// <summary>
        /// 颜色集合构造
        /// </summary>
        /// <param name="GradientStops">渐变色节点集合</param>
        /// <param name="CycleIndex">循环次数</param>
        /// <returns>颜色集合</returns>
        private static GradientStopCollection GetGradientStopList(List<DIAGradientStop> GradientStops, int CycleIndex)
        {
            // Builds the repeated stop list used by both gradient brushes. CycleIndex is the
            // number of repeats and divides every offset, so it is expected to be at least 1.
            GradientStopCollection collect = new GradientStopCollection();
            List<GradientStop> s = new List<GradientStop>();
            for (int i = 0; i < GradientStops.Count; i++)
            {
                s.Add(parseGradientStop(GradientStops[i]));
            }
            // Exactly two stops alternate: their own offsets are ignored and CycleIndex + 1 evenly
            // spaced stops are produced. CycleIndex 3 gives a@0, b@1/3, a@2/3, b@1.
            if (s.Count == 2)
            {
                Color a = s[0].Color, b = s[1].Color;
                for (int i = 0; i <= CycleIndex; i++)
                {
                    collect.Add(new GradientStop((i % 2 == 0 ? a : b), ((double)i) / CycleIndex));
                }
            }
            else
            {
                // With any other count, the stops are first compressed into the first 1/CycleIndex
                // of the range and then mirrored back and forth for each further cycle.
                s.ForEach(item =>
                {
                    collect.Add(new GradientStop(item.Color, item.Offset / CycleIndex));
                });
                // This loop runs CycleIndex - 1 times, so with CycleIndex 1 the stops stay as
                // given.
                for (int i = 1; i < CycleIndex; i++)
                {
                    GradientStopCollection tmpCollect = new GradientStopCollection();
                    for (int j = collect.Count - 2; j > (collect.Count - s.Count - 1); j--)
                    {
                        tmpCollect.Add(new GradientStop(collect[j].Color, collect[collect.Count - 1].Offset * 2 - collect[j].Offset));
                    }
                    foreach (var x in tmpCollect)
                    {
                        // Mirrored stops are gathered in tmpCollect and appended only after the
                        // inner loop, so collect.Count stays fixed while the loop bounds use it.
                        collect.Add(new GradientStop(x.Color, x.Offset));
                    }
                }
            }
            return collect;
        }
        private static GradientStop parseGradientStop(DIAGradientStop gs)
        {
            // Web offsets are percentages, so 25 becomes 0.25. The color string goes through
            // parseColor.
            return new GradientStop(parseColor(gs.Color), gs.Offset / 100);
        }


        private static void ResetPosition(System.Windows.Point startPoint, System.Windows.Point endPoint, double directionAngle)
        { //设置渐变色方向
            if (directionAngle == 0.0 || directionAngle == 360.0) { }
            else if (directionAngle > 0.0 && directionAngle < 45.0)
            {
                endPoint = new System.Windows.Point(1, System.Math.Tan(directionAngle * System.Math.PI / 180.0));
            }
            else if (directionAngle == 45.0) { endPoint = new System.Windows.Point(1, 1); }
            else if (directionAngle > 45.0 && directionAngle < 90.0)
            {
                endPoint = new System.Windows.Point(1 / System.Math.Tan(directionAngle * System.Math.PI / 180.0), 1);
            }
            else if (directionAngle == 90.0) { startPoint = new System.Windows.Point(1, 0); endPoint = new System.Windows.Point(1, 1); }
            else if (directionAngle > 90.0 && directionAngle < 135.0)
            {
                startPoint = new System.Windows.Point(1, 0); endPoint = new System.Windows.Point(1 - System.Math.Tan((directionAngle - 90.0) * System.Math.PI / 180.0), 1);
            }
            else if (directionAngle == 135.0) { startPoint = new System.Windows.Point(1, 0); endPoint = new System.Windows.Point(0, 1); }
            else if (directionAngle > 135.0 && directionAngle < 180.0)
            {
                startPoint = new System.Windows.Point(1, 0); endPoint = new System.Windows.Point(0, 1 / System.Math.Tan((directionAngle - 90.0) * System.Math.PI / 180.0));
            }
            else if (directionAngle == 180.0) { startPoint = new System.Windows.Point(1, 1); endPoint = new System.Windows.Point(0, 1); }
            else if (directionAngle > 180.0 && directionAngle < 225.0)
            {
                startPoint = new System.Windows.Point(1, 1); endPoint = new System.Windows.Point(0, 1 - System.Math.Tan((directionAngle - 180.0) * System.Math.PI / 180.0));
            }
            else if (directionAngle == 225.0) { startPoint = new System.Windows.Point(1, 1); endPoint = new System.Windows.Point(0, 0); }
            else if (directionAngle > 225.0 && directionAngle < 270.0)
            {
                startPoint = new System.Windows.Point(1, 1); endPoint = new System.Windows.Point(1 - 1 / System.Math.Tan((directionAngle - 180.0) * System.Math.PI / 180.0), 0);
            }
            else if (directionAngle == 270.0) { startPoint = new System.Windows.Point(0, 1); endPoint = new System.Windows.Point(0, 0); }
            else if (directionAngle > 270.0 && directionAngle < 315.0)
            {
                startPoint = new System.Windows.Point(0, 1); endPoint = new System.Windows.Point(System.Math.Tan((directionAngle - 270.0) * System.Math.PI / 180.0), 0);
            }
            else if (directionAngle == 315.0) { startPoint = new System.Windows.Point(0, 1); endPoint = new System.Windows.Point(1, 0); }
            else if (directionAngle > 315.0 && directionAngle < 360.0)
            {
                startPoint = new System.Windows.Point(0, 1); endPoint = new System.Windows.Point(1, 1 - 1 / System.Math.Tan((directionAngle - 270.0) * System.Math.PI / 180.0));
            }
        }

        /// <summary>
        /// 获取坐标轴类型
        /// </summary>
        /// <param name="txt">坐标轴Type值</param>
        /// <returns>坐标轴类型</returns>
        public static LantaDex.ChartsComponent.ChartValueType parseAxisType(string txt)
        {
            // Names are exact and case-sensitive. Anything else, null included, gives String.
            if (txt == "DateTime")
            {
                return LantaDex.ChartsComponent.ChartValueType.DateTime;
            }
            else if (txt == "Double")
            {
                return LantaDex.ChartsComponent.ChartValueType.Double;
            }
            else if (txt == "String")
            {
                return LantaDex.ChartsComponent.ChartValueType.String;
            }
            else return LantaDex.ChartsComponent.ChartValueType.String;
        }

        /// <summary>
        /// 字符串解析成颜色至WPFHMI
        /// </summary>
        /// <param name="txt">颜色字符串</param>
        /// <returns>颜色类型</returns>
        public static Color parseColor(string txt)
        {
            // Accepts three forms. "rgb(r,g,b)" with each part 0 to 255 becomes an opaque color.
            // Whitespace is allowed only before each number, and none before the closing
            // parenthesis.
            if (Regex.IsMatch(txt, @"^[rR][gG][Bb][\(]([\s]*(2[0-4][0-9]|25[0-5]|[01]?[0-9][0-9]?),){2}[\s]*(2[0-4][0-9]|25[0-5]|[01]?[0-9][0-9]?)[\)]{1}$"))
            {
                // ToUpper lets the prefix be removed whatever its casing. The leading spaces left
                // on each part are accepted by Convert.ToByte.
                string[] colorsStr = txt.ToUpper().Replace("RGB(", "").Replace(")", "").Split(',');
                return Color.FromArgb(255, Convert.ToByte(colorsStr[0]), Convert.ToByte(colorsStr[1]), Convert.ToByte(colorsStr[2]));
            }
            else if (Regex.IsMatch(txt, @"^[rR][gG][Bb][Aa][\(]([\s]*(2[0-4][0-9]|25[0-5]|[01]?[0-9][0-9]?),){3}[\s]*([01]\.\d{1,2}|1|0)[\)]{1}$"))
            {
                // "rgba(r,g,b,a)" takes alpha as 0, 1 or a decimal with one or two digits, scaled
                // by 255. For example, "rgba(255,0,0,0.5)" gives 127.5, which Convert.ToByte
                // rounds to 128.
                string[] colorsStr = txt.ToUpper().Replace("RGBA(", "").Replace(")", "").Split(',');
                return Color.FromArgb(Convert.ToByte(Convert.ToDouble(colorsStr[3]) * 255), Convert.ToByte(colorsStr[0]), Convert.ToByte(colorsStr[1]), Convert.ToByte(colorsStr[2]));
            }
            else
            {
                // Any other text goes to System.Drawing.ColorTranslator.FromHtml, which reads hex
                // strings and HTML color names. Its ARGB bytes are copied into a WPF Color.
                System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml(txt);
                return Color.FromArgb(c.A, c.R, c.G, c.B);
            }
        }

        /// <summary>
        /// 设置笔画样式
        /// </summary>
        /// <param name="element">需要设置笔画的矢量控件</param>
        /// <param name="model">笔画样式模型</param>
        /// <param name="elementType">控件类型</param>
        public static void HandelHMIStroke(this HMIElement element, StrokeModel model, CtrlsElement elementType)
        {
            // obj is dynamic, so the stroke properties below are resolved at run time on the
            // concrete shape class chosen by elementType. Each cast also requires element to be of
            // that class.
            dynamic obj = new HMIElement();
            switch (elementType)
            {
                case CtrlsElement.HMILine:
                    obj = (HMILine)element;
                    break;
                case CtrlsElement.HMIRectangle:
                    obj = (HMIRectangle)element;
                    break;
                case CtrlsElement.HMIRoundRectangle:
                    obj = (HMIRoundRectangle)element;
                    break;
                case CtrlsElement.HMIEllipse:
                    obj = (HMIEllipse)element;
                    break;
                case CtrlsElement.HMIPolyLine:
                    obj = (HMIPolyLine)element;
                    break;
                case CtrlsElement.HMIPolygon:
                    obj = (HMIPolygon)element;
                    break;
                case CtrlsElement.HMIBezierCurve:
                    obj = (HMIBezierCurve)element;
                    break;
                case CtrlsElement.HMIClosedCurve:
                    obj = (HMIClosedCurve)element;
                    break;
                case CtrlsElement.HMIArc:
                    obj = (HMIArc)element;
                    break;
                case CtrlsElement.HMIPie:
                    obj = (HMIPie)element;
                    break;
                case CtrlsElement.HMIArch:
                    obj = (HMIArch)element;
                    break;
            }
            // Each property is applied only when the model supplies it. Null strings and zero
            // numbers leave the element's current value, so a thickness or dash offset of 0 cannot
            // be set through this method.
            if (model.Stroke != null)
                obj.Stroke = GetSolidColorBrush(model.Stroke);
            if (model.StrokeDashArray != null)
            {
                List<double> winWidths = new List<double>();
                // Dash lengths arrive space-separated and are divided by 5 before use, so "10 5"
                // becomes the dash pattern [2, 1].
                string[] strs = model.StrokeDashArray.Split(' ');
                foreach (string str in strs)
                {
                    winWidths.Add(double.Parse(str) / 5);
                }
                obj.StrokeDashArray = new DoubleCollection(winWidths.ToArray());
            }
            // The web line cap sets only StrokeDashCap, and GetStrokeDashCap maps unknown names to
            // Round.
            if (model.StrokeLineCap != null)
                obj.StrokeDashCap = GetStrokeDashCap(model.StrokeLineCap);
            if (model.StrokeDashOffset != 0)
                obj.StrokeDashOffset = model.StrokeDashOffset;
            if (model.StrokeThickness != 0)
                obj.StrokeThickness = model.StrokeThickness;
            if (model.StrokeLineJoin != null)
                obj.StrokeLineJoin = GetStrokeLineJoin(model.StrokeLineJoin);
        }

        /// <summary>
        /// 加载HMI动画
        /// </summary>
        /// <param name="element">所要加载动画的控件</param>
        /// <param name="animations">所要加载动画集合</param>
        public static void HandelHMIAnimations(this HMIElement element, List<LantaDex.HMI.WebDesigner.WebHMI.Base.WebAnimationElement> animations)
        {
            // Null or empty lists do nothing. Each Type string here is one that
            // GenerateWebAnimations emits, and it picks the matching AnimationHandle factory,
            // whose result is appended to element.Animations. Existing animations are kept and
            // unknown types are skipped.
            if (animations != null && animations.Count > 0)
            {
                foreach (WebAnimationElement item in animations)
                {
                    switch (item.Type)
                    {
                        case "AnalogValueDisplayAnimation":
                            element.Animations.Add(AnimationHandle.AnalogValueDisplay(item));
                            break;
                        case "BlinkAnimation":
                            element.Animations.Add(AnimationHandle.Blink(item));
                            break;
                        case "DiscreteValueDisplayAnimation":
                            element.Animations.Add(AnimationHandle.DiscreteValueDisplay(item));
                            break;
                        case "FlowingStartStopAnimation":
                            element.Animations.Add(AnimationHandle.FlowingStartStop(item));
                            break;
                        case "RotateStartStopAnimation":
                            element.Animations.Add(AnimationHandle.RotateStartStop(item));
                            break;
                        case "ShowHideAnimation":
                            element.Animations.Add(AnimationHandle.ShowHide(item));
                            break;
                        case "TextAnimation":
                            element.Animations.Add(AnimationHandle.Text(item));
                            break;
                        case "HorizontalFillPercentAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalFillPercent(item));
                            break;
                        case "HorizontalMovementAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalMovement(item));
                            break;
                        case "HorizontalSkewAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalSkew(item));
                            break;
                        case "HorizontalZoomAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalZoom(item));
                            break;
                        case "RotateAnimation":
                            element.Animations.Add(AnimationHandle.Rotate(item));
                            break;
                        case "RotateSpeedAnimation":
                            element.Animations.Add(AnimationHandle.RotateSpeed(item));
                            break;
                        case "VerticalFillPercentAnimation":
                            element.Animations.Add(AnimationHandle.VerticalFillPercent(item));
                            break;
                        case "VerticalMovementAnimation":
                            element.Animations.Add(AnimationHandle.VerticalMovement(item));
                            break;
                        case "VerticalSkewAnimation":
                            element.Animations.Add(AnimationHandle.VerticalSkew(item));
                            break;
                        case "VerticalZoomAnimation":
                            element.Animations.Add(AnimationHandle.VerticalZoom(item));
                            break;
                        case "AnalogValueStringAnimation":
                            element.Animations.Add(AnimationHandle.AnalogValueString(item));
                            break;
                        case "DiscreteMovementAnimation":
                            element.Animations.Add(AnimationHandle.DiscreteMovement(item));
                            break;
                        case "DiscreteRotateAnimation":
                            element.Animations.Add(AnimationHandle.DiscreteRotate(item));
                            break;
                        case "FillAnimation":
                            element.Animations.Add(AnimationHandle.Fill(item));
                            break;
                        case "FlowingAnimation":
                            element.Animations.Add(AnimationHandle.Flowing(item));
                            break;
                        case "HorizontalDiscreteFillPercentAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalDiscreteFillPercent(item));
                            break;
                        case "HorizontalDiscreteSkewAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalDiscreteSkew(item));
                            break;
                        case "HorizontalDiscreteZoomAnimation":
                            element.Animations.Add(AnimationHandle.HorizontalDiscreteZoom(item));
                            break;
                        case "StrokeAnimation":
                            element.Animations.Add(AnimationHandle.Stroke(item));
                            break;
                        case "TextColorAnimation":
                            element.Animations.Add(AnimationHandle.TextColor(item));
                            break;
                        case "VerticalDiscreteFillPercentAnimation":
                            element.Animations.Add(AnimationHandle.VerticalDiscreteFillPercent(item));
                            break;
                        case "VerticalDiscreteSkewAnimation":
                            element.Animations.Add(AnimationHandle.VerticalDiscreteSkew(item));
                            break;
                        case "VerticalDiscreteZoomAnimation":
                            element.Animations.Add(AnimationHandle.VerticalDiscreteZoom(item));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 转换绑定事件集合方法
        /// </summary>
        /// <param name="element">HMIElement控件</param>
        /// <param name="actions">绑定事件集合</param>
        public static void HandelHMIActions(this HMIElement element, List<LantaDex.HMI.WebDesigner.WebHMI.Base.WebEventElement> actions)
        {
            // Works like HandelHMIAnimations, for actions. Null or empty lists do nothing, and
            // results are appended to element.Actions. Types not listed, including the
            // WindowActionCollection built by GenerateWindowActionEvents, are skipped.
            if (actions != null && actions.Count > 0)
            {
                foreach (WebEventElement item in actions)
                {
                    switch (item.Type)
                    {
                        case "MouseLeftButtonDown":
                        case "MouseLeftButtonUp":
                        case "MouseRightButtonDown":
                        case "MouseRightButtonUp":
                        case "MouseDown":
                        case "MouseUp":
                        case "MouseEnter":
                        case "MouseLeave":
                        case "MouseMove":
                        case "MouseWheel":
                        case "Checked":
                        case "Unchecked":
                        case "SelectionChanged":
                        case "TextChanged":
                        case "KeyDown":
                        case "KeyUp":
                        case "PasswordChanged":
                        case "ValueChanged":
                        case "SelectedDateChanged":
                            // Every plain event name, whether mouse, keyboard, selection or value
                            // change, goes to ActionHandle.Mouse with the name passed on. These
                            // are the names GenerateWebActions copies from HMIEvent.EventName.
                            element.Actions.Add(ActionHandle.Mouse(item, item.Type));
                            break;
                        case "WindowOpen":
                            element.Actions.Add(ActionHandle.WindowOpen(item));
                            break;
                        case "WindowClose":
                            element.Actions.Add(ActionHandle.WindowClose(item));
                            break;
                        case "WindowOpenAndCloseOther":
                            element.Actions.Add(ActionHandle.WindowOpenAndCloseOther(item));
                            break;
                        case "AnalogValueInput":
                            element.Actions.Add(ActionHandle.AnalogValueInput(item));
                            break;
                        case "ButtonInput":
                            element.Actions.Add(ActionHandle.ButtonInput(item));
                            break;
                        case "DiscreteValueInput":
                            element.Actions.Add(ActionHandle.DiscreteValueInput(item));
                            break;
                        case "StringValueInput":
                            element.Actions.Add(ActionHandle.StringValueInput(item));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取矢量圆角StrokeLineJoin值
        /// </summary>
        /// <param name="join">StrokeLineJoin字符串值</param>
        /// <returns>StrokeLineJoin值</returns>
        private static PenLineJoin GetStrokeLineJoin(string join)
        {
            // Lower-case names only, so "Bevel" and any unknown value give Round.
            switch (join)
            {
                case "bevel":
                    return PenLineJoin.Bevel;
                case "round":
                    return PenLineJoin.Round;
                case "miter":
                    return PenLineJoin.Miter;
                default:
                    return PenLineJoin.Round;
            }
        }

        /// <summary>
        /// 获取矢量圆角StrokeDashCap值
        /// </summary>
        /// <param name="cap">StrokeDashCap字符串值</param>
        /// <returns>StrokeDashCap值</returns>
        private static PenLineCap GetStrokeDashCap(string cap)
        {
            // Lower-case names only; unknown values give Round.
            switch (cap)
            {
                case "round":
                    return PenLineCap.Round;
                case "square":
                    return PenLineCap.Square;
                case "flat":
                    return PenLineCap.Flat;
                case "triangle":
                    return PenLineCap.Triangle;
                default:
                    return PenLineCap.Round;
            }
        }

        /// <summary>
        /// 获取HorizontalContentAlignment值
        /// </summary>
        /// <param name="value">HorizontalContentAlignment字符串值</param>
        /// <returns>HorizontalContentAlignment值</returns>
        public static HorizontalAlignment GetHorizontalContentAlignment(string value)
        {
            // Lower-case names only; unknown values center the content.
            switch (value)
            {
                case "left":
                    return HorizontalAlignment.Left;
                case "center":
                    return HorizontalAlignment.Center;
                case "right":
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// 获取VerticalContentAlignment值
        /// </summary>
        /// <param name="value">VerticalContentAlignment字符串值</param>
        /// <returns>VerticalContentAlignment值</returns>
        public static VerticalAlignment GetVerticalContentAlignment(string value)
        {
            // Lower-case names only; unknown values center the content vertically.
            switch (value)
            {
                case "top":
                    return VerticalAlignment.Top;
                case "center":
                    return VerticalAlignment.Center;
                case "bottom":
                    return VerticalAlignment.Bottom;
                default:
                    return VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// 获取圆饼图内容显示方式
        /// </summary>
        /// <param name="value">扇区图显示方式</param>
        /// <returns>扇区图显示方式</returns>
        public static LantaDex.ChartsComponent.CircularSeriesLabelPosition RetrieveLabelPositon(string value)
        {
            // Exact names only; unknown values give Inside.
            switch (value)
            {
                case "Inside":
                    return LantaDex.ChartsComponent.CircularSeriesLabelPosition.Inside;
                case "Outside":
                    return LantaDex.ChartsComponent.CircularSeriesLabelPosition.Outside;
                case "OutsideExtended":
                    return LantaDex.ChartsComponent.CircularSeriesLabelPosition.OutsideExtended;
                default:
                    return LantaDex.ChartsComponent.CircularSeriesLabelPosition.Inside;
            }
        }

        /// <summary>
        /// 指针样式
        /// </summary>
        /// <param name="value">指针值</param>
        /// <returns>TickPosition值</returns>
        public static LantaDex.HMIGauge.TickPosition RetrievePointPointerPosition(string value)
        {
            // The value is lower-cased first, so "Cross" and "CROSS" both match, and unknown
            // values give Outside. A null value throws at ToLower.
            switch (value.ToLower())
            {
                case "cross":
                    return LantaDex.HMIGauge.TickPosition.Cross;
                case "inside":
                    return LantaDex.HMIGauge.TickPosition.Inside;
                case "outside":
                    return LantaDex.HMIGauge.TickPosition.Outside;
                default:
                    return LantaDex.HMIGauge.TickPosition.Outside;
            }
        }

        /// <summary>
        /// 获取图表折线类型
        /// </summary>
        /// <param name="value">图表折线类型</param>
        /// <returns>HMISeriesType值</returns>
        public static LantaDex.HMI.Charts.Series.HMISeriesType RetrieveSeriesType(string value)
        {
            // Lower-case names only; unknown values give Line.
            switch (value)
            {
                case "line":
                    return LantaDex.HMI.Charts.Series.HMISeriesType.Line;
                case "spline":
                    return LantaDex.HMI.Charts.Series.HMISeriesType.Spline;
                case "column":
                    return LantaDex.HMI.Charts.Series.HMISeriesType.Column;
                default:
                    return LantaDex.HMI.Charts.Series.HMISeriesType.Line;
            }
        }

        /// <summary>
        /// 秒数转化为时间
        /// </summary>
        /// <param name="s">秒数值</param>
        /// <returns>TimeSpan值</returns>
        public static TimeSpan RetrieveTimeSpan(int s)
        {
            // Splits seconds into days, hours, minutes and seconds, the reverse of
            // ConvertTimeStrToSeconds with days split out. For example, 90061 gives 1 day, 1 hour,
            // 1 minute and 1 second. Negative input gives negative parts that TimeSpan sums to the
            // same negative span, so -61 gives minus 61 seconds.
            int sec = Convert.ToInt32(s % 60);
            int min = Convert.ToInt32(s / 60 % 60);
            int hour = Convert.ToInt32(s / 60 / 60 % 24);
            int day = Convert.ToInt32(s / 60 / 60 / 24);
            return new TimeSpan(day, hour, min, sec, 0);
        }

        /// <summary>
        /// 获取报警基类类型
        /// </summary>
        /// <param name="value">报警窗体类型</param>
        /// <returns>报警基类类型</returns>
        public static LantaDex.HMI.AdvancedAlarmWindow.HMIAdvancedAlarmWindow.AlarmTabEnum RetrieveAlarmTabEnum(string value)
        {
            // Only "History" gives AlarmTabEnum.Hisorty. "Realtime" and every other value, null
            // included, give Realtime.
            switch (value)
            {
                case "History":
                    return LantaDex.HMI.AdvancedAlarmWindow.HMIAdvancedAlarmWindow.AlarmTabEnum.Hisorty;
                case "Realtime":
                default:
                    return LantaDex.HMI.AdvancedAlarmWindow.HMIAdvancedAlarmWindow.AlarmTabEnum.Realtime;
            }
        }

        /// <summary>
        /// 获取Calendar类型
        /// </summary>
        /// <param name="value">Calendar类型</param>
        /// <returns>Calendar类型</returns>
        public static LantaDex.HMI.Charts.Axis.DateTimeFormat RetrieveDateTimeFormat(string value)
        {
            // Both "LongTime" and any unknown value give TwentyFourHour; only "FullDateTime"
            // selects FullDateTime.
            switch (value)
            {
                case "LongTime":
                    return LantaDex.HMI.Charts.Axis.DateTimeFormat.TwentyFourHour;
                case "FullDateTime":
                    return LantaDex.HMI.Charts.Axis.DateTimeFormat.FullDateTime;
                default:
                    return LantaDex.HMI.Charts.Axis.DateTimeFormat.TwentyFourHour;
            }
        }
        #endregion
    }
}
