/*
 * Adds transform data (origin, scale, rotation, skew and translation) to the base element and
 * copies it onto desktop shapes or controls. The two SetTransformElementAttrs overloads make the
 * same assignments, one for HMIShape and one for HMIControl, so a change to one should be made in
 * both. WebText.ConvertToHMIElement calls the shape overload after the base attributes are set.
 */
using AutoMapper;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIControls;
using System.ComponentModel;
using System.Windows;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class TransformElement : WebHMIElement
    {
        /// <summary>
        /// These DefaultValue attributes only declare defaults (origin 0.5, scale 1) for attribute
        /// readers such as serializers; the properties themselves start at 0.
        /// </summary>
        [DefaultValue(typeof(double), "0.5")]
        public double TransformOriginX { get; set; }
        [DefaultValue(typeof(double), "0.5")]
        public double TransformOriginY { get; set; }
        [DefaultValue(typeof(double), "1")]
        public double ScaleX { get; set; }
        [DefaultValue(typeof(double), "1")]
        public double ScaleY { get; set; }
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_RotationAngle")]
        public double RotateAngle { get; set; }
        public double SkewAngleX { get; set; }
        public double SkewAngleY { get; set; }
        public double TranslationX { get; set; }
        public double TranslationY { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FindAnimation", "ScriptDes_WebHMIElement_FindAnimation1")]
        public void FindAnimation(string name) {
        }
        
         #region 复杂属性转换
        /// <summary>
        /// Copies every transform value onto a desktop shape, packing the two origin numbers into a
        /// single Point.
        /// </summary>
        public void SetTransformElementAttrs(SCADA.HMI.Windows.HMIShapes.HMIShape ele)
        {
            ele.TransformOrigin = new Point(this.TransformOriginX, this.TransformOriginY);
            ele.ScaleX = this.ScaleX;
            ele.ScaleY = this.ScaleY;
            ele.SkewAngleX = this.SkewAngleX;
            ele.SkewAngleY = this.SkewAngleY;
            ele.TranslationX = this.TranslationX;
            ele.TranslationY = this.TranslationY;
            ele.RotateAngle = this.RotateAngle;
        }

        /// <summary>
        /// Same assignments as the shape overload, for desktop controls.
        /// </summary>
        public void SetTransformElementAttrs(HMIControl ele)
        {
            ele.TransformOrigin = new Point(this.TransformOriginX, this.TransformOriginY);
            ele.ScaleX = this.ScaleX;
            ele.ScaleY = this.ScaleY;
            ele.SkewAngleX = this.SkewAngleX;
            ele.SkewAngleY = this.SkewAngleY;
            ele.TranslationX = this.TranslationX;
            ele.TranslationY = this.TranslationY;
            ele.RotateAngle = this.RotateAngle;
        }
        #endregion
    }
}
