using System.Collections.Generic;
using System;
using System.Xml.Serialization;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// The settings of a project, kept as the ProjectSetting element of its .project file.
    /// </summary>
    [Serializable]
    [XmlRoot("ProjectSetting")]
    public class ProjectSetting
    {
        /// <summary>
        /// The folder of the project file (not written: it is where the file is).
        /// </summary>
        [XmlIgnore]
        public string ProjectDirectory { get; set; }

        [XmlAttribute]
        public string ProjectId { get; set; } = Guid.NewGuid().ToString();

        [XmlAttribute]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Seven dot-separated fields: HMI, RTDB, IO, script engine, web HMI, studio and IO driver versions.
        /// </summary>
        [XmlAttribute]
        public string Version { get; set; } = string.Empty;

        [XmlAttribute]
        public int EnvironmentVersion { get; set; }

        [XmlAttribute]
        public DateTime CreateTime { get; set; } = DateTime.Now;

        [XmlAttribute]
        public DateTime ModificationTime { get; set; } = DateTime.Now;

        /// <summary>
        /// The password asked before the project opens (empty: none).
        /// </summary>
        [XmlAttribute]
        public string ProjectPassword { get; set; } = string.Empty;

        [XmlAttribute]
        public bool IsEncrypted { get; set; } = true;

        [XmlAttribute]
        public bool IsRunInbackground { get; set; }

        /// <summary>
        /// The image the runtime shows while it loads (a file of the project's Image folder).
        /// </summary>
        public string LoadingImagePath { get; set; } = string.Empty;

        /// <summary>
        /// The runtime window's options that are on (auto fit, full screen, keys forbidden...), by name.
        /// </summary>
        public List<string> RunUiOptions { get; set; } = new List<string>();

        /// <summary>
        /// The icon of the runtime, relative to the project's Image folder.
        /// </summary>
        [XmlAttribute]
        public string RuntimeImagePath { get; set; } = string.Empty;

        [XmlAttribute]
        public string WebIP { get; set; } = "127.0.0.1";

        [XmlAttribute]
        public int WebPort { get; set; } = 8080;

        [XmlAttribute]
        public bool IsSupportWebHttps { get; set; }
    }
}
