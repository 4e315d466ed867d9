using System;
using System.Collections.Generic;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.RtspVideo
{
    /// <summary>
    /// A video stream the HMI can show.
    /// </summary>
    public class RtspVideoSourceItem
    {
        public string UID { get; set; } = Guid.NewGuid().ToString();

        public string Name { get; set; }

        /// <summary>
        /// The stream's address (rtsp://...).
        /// </summary>
        public string RtspVideo { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;
    }

    public class RtspVideoSourceCollection : List<RtspVideoSourceItem>
    {
    }

    public class RtspVideoConfiguration
    {
        public RtspVideoSourceCollection RtspVideoSource { get; set; } = new RtspVideoSourceCollection();
    }

    /// <summary>
    /// The video streams of a project.
    /// </summary>
    public class RtspVideoApplet : ServerApplet
    {
        public RtspVideoConfiguration RtspVideoConfiguration { get; set; } = new RtspVideoConfiguration();
    }
}
