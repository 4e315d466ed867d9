/*
 * Holds a web GIF image element's data on top of HTMLElement: an image path and an enabled flag
 * that starts as true, both marked ScriptVisible so scripts can reach them.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using DIAView.Common.Script;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebGIFImage : HTMLElement
    {
        /// <summary>
        /// 图片地址（相对于pages文件夹下的相对地址）
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_ImagePath")]
        public string ImagePath { get; set; }
        /// <summary>
        /// 是否可用
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;
    }
}
