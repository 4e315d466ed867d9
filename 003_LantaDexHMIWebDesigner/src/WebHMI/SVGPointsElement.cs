/*
 * Extends the SVG fill and stroke settings with a list of points, each kept as a string.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIControls;
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class SVGPointsElement : SVGElement
    {
        public List<string> Points { get; set; }
    }
}
