/*
 * Carries the styling an HTML-rendered element needs on top of the position, size and transform
 * data it inherits from TransformElement. Most style values are plain strings or numbers, and all
 * but IsEnabled are given script descriptions through ScriptVisible.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class HTMLElement : TransformElement
    {
        public bool IsEnabled { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_ToolTip")]
        public string ToolTip { get; set; }

        /// <summary>
        /// Unlike Foreground, which is a string, the fill is held as a Media.Brush object.
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        public Media.Brush Background { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        public string Foreground { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        public int FontSize { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FontWeight")]
        public string FontWeight { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FontStyle")]
        public string FontStyle { get; set; }

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FontFamily")]
        public string FontFamily { get; set; }
    }
}
