/*
 * Same seven properties as XAxisObj, used for the Y axis, including MinValue starting at 0. No
 * shared base type links the two classes.
 */
using System;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class YAxisObj
    {
        public string Type { get; set; }
        public string Title { get; set; }
        public string Position { get; set; }
        public bool LineShow { get; set; }
        public bool GridShow { get; set; }
        public double MaxValue { get; set; }
        [DefaultValue(0)]
        public double MinValue { get; set; } = 0;
    }
}
