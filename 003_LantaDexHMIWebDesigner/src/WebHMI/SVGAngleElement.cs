/*
 * Adds an arc's start and sweep angles, both whole numbers, to the transform data; a new element
 * starts at 0 and sweeps 260.
 */
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class SVGAngleElement : TransformElement
    {
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StartAngle")]
        public int StartAngle { get; set; } = 0;

        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_SweepAngle")]
        public int SweepAngle { get; set; } = 260;
    }
}
