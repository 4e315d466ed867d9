/*
 * Carries the same eleven settable properties as HisSerie, member for member, and has no logic.
 * The two types share no base class, so a change to one is not reflected in the other.
 */
using System;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class RealSerie
    {
        public bool Show { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Color { get; set; }
        public int Index { get; set; }
        public string ValueChange { get; set; }
        public string uid { get; set; }
        public string ExpressLookX { get; set; }
        public string ExpressLookY { get; set; }

        public string ExpressX { get; set; }
        public string ExpressY { get; set; }
    }
}
