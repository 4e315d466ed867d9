/*
 * Holds the fill and stroke settings of SVG-drawn shapes on top of the inherited position, size
 * and transform data. Fill can cover only part of a shape: ProportionX and ProportionY are the
 * horizontal and vertical fill ratios, and the two direction strings say from which side the fill
 * grows. Stroke settings are kept as strings, except width and dash offset, which are whole
 * numbers.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIControls;
using System;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class SVGElement : TransformElement
    {
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        public Media.Brush Background { get; set; }
		
		[DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_HorizontalFillDirection")]
        [DefaultValue(typeof(string), "LeftToRight")]
        public string HorizontalPartialFillDirection { get; set; }
		
		[DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_VerticalFillDirection")]
        [DefaultValue(typeof(string), "BottomToTop")]
        public string VerticalPartialFillDirection { get; set; }

        /// <summary>
        /// DefaultValue only declares 1 as the default for tools that read the attribute, such as
        /// serializers; it does not set the property, so a new instance still holds 0.
        /// </summary>
        [DefaultValue(typeof(Double), "1")]
		
		[DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_HorizontalFillRatio")]
        public double ProportionX { get; set; }

        [DefaultValue(typeof(Double), "1")]
		[DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_VerticalFillRatio")]
        public double ProportionY { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeDashArray")]
        public string StrokeDashArray { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeLineCap")]
        public string StrokeLineCap { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeDashOffset")]
        public int StrokeDashOffset { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeLineJoin")]
        public string StrokeLineJoin { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        public int StrokeThickness { get; set; }
     
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeColor")]
        public string Stroke { get; set; }
    }
}
