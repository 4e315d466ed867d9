/*
 * Maps the zoom labels "100%" through "500%" to fixed double values, with "100%" mapping to 0.
 */
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    public static class ZoomDictionary
    {
        public static Dictionary<string, double> ZoomValue = new Dictionary<string, double> { { "100%", 0 }, { "200%", 3.8 }, { "300%", 6.03 }, { "400%", 7.6 }, { "500%", 8.83 } };

    }
}
