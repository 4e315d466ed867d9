/*
 * Holds the data every web HMI element shares (identity, layout, visibility, opacity, tooltip,
 * events, animations and security area) and copies the base part onto a desktop HMIElement.
 * Subclasses add their own fields. SetHMIElementAttrs copies layout, name, visibility, tooltip and
 * security area, while SetPointsElementAttrs copies the same values except width and height. Clone
 * makes a shallow copy of the layout part only.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebHMIElement : System.ICloneable
    {
        /// <summary>
        /// Newtonsoft writes lower Order values first and treats members without an Order as -1, so
        /// Events, Animations and SafeArea are written first, then IsVisible (91) up to KEY (100),
        /// which comes last.
        /// </summary>
        [JsonProperty(Order = 100)]
        public string KEY { get; set; }

        [JsonProperty(Order = 99)]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Name")]
        public string Name { get; set; }

        [JsonProperty(Order = 98)]
        [DefaultValue(typeof(bool), "true")]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Show")]
        public bool IsShow { get; set; } = true;

        [JsonProperty(Order = 97)]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Left")]
        public double Left { get; set; }

        [JsonProperty(Order = 96)]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Top")]
        public double Top { get; set; }

        [JsonProperty(Order = 95)]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Width")]
        public double Width { get; set; }

        [JsonProperty(Order = 94)]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Height")]
        public double Height { get; set; }

        /// <summary>
        /// Path is left out of JSON, but Clone still copies it.
        /// </summary>
        [JsonIgnore]
        public string Path { get; set; }

        [JsonProperty(Order = 93)]
        [DefaultValue(typeof(double), "1")]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Opacity")]
        public double Opacity { get; set; } = 1;

        [JsonProperty(Order = 92)]
        public string ToolTip { get; set; }

        [JsonProperty(Order = 91)]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Fixed prefix, computed on each read and never written to JSON.
        /// </summary>
        [JsonIgnore]
        public string preKEY => "LantaDex.WebHMI.";

        public List<Base.WebEventElement> Events { get; set; }

        public List<Base.WebAnimationElement> Animations { get; set; }

        /// <summary>
        /// Passed to the desktop element as SecurityAreasString by both setter methods below.
        /// </summary>
        [DefaultValue("")]
        public string SafeArea { get; set; }

        /// <summary>
        /// Builds a new base WebHMIElement, not an instance of the caller's subclass, and copies
        /// only size, position, name, visibility, opacity and Path; KEY, ToolTip, Events,
        /// Animations and SafeArea stay at their defaults.
        /// </summary>
        public virtual System.Object Clone() {
            var ele = new WebHMIElement();
            ele.Height = this.Height;
            ele.IsShow = this.IsShow;
            ele.IsVisible = this.IsVisible;
            ele.Left = this.Left;
            ele.Name = this.Name;
            ele.Opacity = this.Opacity;
            ele.Path = this.Path;
            ele.Top = this.Top;
            ele.Width = this.Width;
            return ele;
        }

        #region 基础属性转换
        /// <summary>
        /// Meant to run before the transform and type-specific assignments, as ConvertToHMIElement
        /// does.
        /// </summary>
        public void SetHMIElementAttrs(LantaDex.HMI.Core.HMI.Core.HMIElement ele)
        {
            ele.Left = this.Left;
            ele.Top = this.Top;
            ele.Width = this.Width;
            ele.Height = this.Height;
            ele.Name = this.Name;
            ele.IsShow = this.IsShow;
            ele.ToolTip = this.ToolTip;
            ele.SecurityAreasString = this.SafeArea;
        }

        /// <summary>
        /// Leaves the target's width and height untouched.
        /// </summary>
        public void SetPointsElementAttrs(LantaDex.HMI.Core.HMI.Core.HMIElement ele)
        {
            ele.Left = this.Left;
            ele.Top = this.Top;
            ele.Name = this.Name;
            ele.IsShow = this.IsShow;
            ele.ToolTip = this.ToolTip;
            ele.SecurityAreasString = this.SafeArea;
        }

        #endregion
    }
}
