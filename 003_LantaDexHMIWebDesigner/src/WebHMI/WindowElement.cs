/*
 * Adds a script-visible theme name to the base element data for window elements.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WindowElement : WebHMIElement
    {
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Theme")]
        public string Theme { get; set; }
    }
}
