/*
 * Adds a script-visible theme name to the base element data for chart elements.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIControls;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebChartElement : WebHMIElement
    {
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Theme")]
        public string Theme { get; set; }
    }
}
