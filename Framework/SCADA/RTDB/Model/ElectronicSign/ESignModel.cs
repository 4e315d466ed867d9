using DIAView.ElectronicSignature.CardRecognize;
using DIAView.ElectronicSignature.FaceRecognition.Models;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.ElectronicSign
{
    /// <summary>
    /// The e-signature settings of a project.
    /// </summary>
    public class ESignConfig
    {
        /// <summary>
        /// Whether operations are signed.
        /// </summary>
        public bool EnableSignFunction { get; set; }

        /// <summary>
        /// Whether signatures are stored in a database.
        /// </summary>
        public bool EnableStoreSignData { get; set; }

        /// <summary>
        /// Whether signatures not yet stored are cached in the project folder (else in FileCachePath).
        /// </summary>
        public bool SelectCurrentProjectAsCacheFile { get; set; } = true;

        public string FileCachePath { get; set; }

        /// <summary>
        /// Whether the signature database is backed up.
        /// </summary>
        public bool EnableBackup { get; set; }

        public string BackupPath { get; set; }

        public string DBInstallPath { get; set; }

        /// <summary>
        /// The kind of the signature database (a DatabaseType name).
        /// </summary>
        public string DatabaseType { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// The card readers users sign in with; null when none is set.
        /// </summary>
        public UserLoginEquipmentInfo UserLoginEquipmentInfo { get; set; }

        /// <summary>
        /// The face recognition users sign in with; null when none is set.
        /// </summary>
        public FaceRecognitionConfig FaceRecognitionConfig { get; set; }
    }

    /// <summary>
    /// The e-signature of a project.
    /// </summary>
    public class ESignModel
    {
        public ESignConfig Config { get; set; } = new ESignConfig();
    }

    /// <summary>
    /// The e-signature applet of a project (its settings).
    /// </summary>
    public class ESignApplet : ServerApplet
    {
        public ESignModel ESignModel { get; set; } = new ESignModel();
    }
}
