using DIAView.Common.Interface;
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
        /// Whether signatures not yet stored are cached in a file.
        /// </summary>
        public bool EnableFileCache { get; set; }

        /// <summary>
        /// Whether the signature database is backed up.
        /// </summary>
        public bool EnableBackup { get; set; }

        public string BackupPath { get; set; }

        public string DBInstallPath { get; set; }

        /// <summary>
        /// How often the backup runs: every BackupCycleDay days, weekly on BackupWeekDay, or monthly on BackupMonthDay.
        /// </summary>
        public TaskTriggerType BackupType { get; set; }

        public int BackupCycleDay { get; set; } = 1;

        /// <summary>
        /// The day of the week (0 is Sunday).
        /// </summary>
        public int BackupWeekDay { get; set; }

        public int BackupMonthDay { get; set; } = 1;

        /// <summary>
        /// How many backups are kept.
        /// </summary>
        public int RetainedNum { get; set; } = 1;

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
