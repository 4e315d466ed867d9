using System;
using Delta.Windows.ControlCommon;
using DIAView.Common.Interface;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.ElectronicSign;

namespace LantaDex.RTDB.Config.ElectronicSign.ViewModel
{
    /// <summary>
    /// The e-signature settings of a project: whether signing is on, whether signatures are stored (in a
    /// database, with a file cache) and backed up. They are kept by the project's ESign applet.
    /// </summary>
    public class SignConfigViewModel : NotificationObject
    {
        private readonly ESignApplet _applet;
        private readonly ESignConfig _settings;

        /// <summary>
        /// Reads the settings of the open project.
        /// </summary>
        public SignConfigViewModel()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            _applet = project?.GetServerApplet("ESign") as ESignApplet ?? project?.AddApplet("ESign", "", false, false, false) as ESignApplet;
            _settings = _applet?.ESignModel.Config ?? new ESignConfig();
        }

        public bool EnableSign
        {
            get { return _settings.EnableSignFunction; }
            set { _settings.EnableSignFunction = value; RaisePropertyChanged("EnableSign"); }
        }

        public bool EnableDataStorage
        {
            get { return _settings.EnableStoreSignData; }
            set { _settings.EnableStoreSignData = value; RaisePropertyChanged("EnableDataStorage"); }
        }

        /// <summary>
        /// Whether the cache of signatures not yet stored is kept in the project folder.
        /// </summary>
        public bool SelectCurrentProjectAsCacheFile
        {
            get { return _settings.SelectCurrentProjectAsCacheFile; }
            set { _settings.SelectCurrentProjectAsCacheFile = value; RaisePropertyChanged("SelectCurrentProjectAsCacheFile"); }
        }

        public string FileCachePath
        {
            get { return _settings.FileCachePath; }
            set { _settings.FileCachePath = value; RaisePropertyChanged("FileCachePath"); }
        }

        public bool EnableFileCache
        {
            get { return _settings.EnableFileCache; }
            set { _settings.EnableFileCache = value; RaisePropertyChanged("EnableFileCache"); }
        }

        public bool EnableBackup
        {
            get { return _settings.EnableBackup; }
            set { _settings.EnableBackup = value; RaisePropertyChanged("EnableBackup"); }
        }

        public string BackupPath
        {
            get { return _settings.BackupPath; }
            set { _settings.BackupPath = value; RaisePropertyChanged("BackupPath"); }
        }

        public string DBInstallPath
        {
            get { return _settings.DBInstallPath; }
            set { _settings.DBInstallPath = value; RaisePropertyChanged("DBInstallPath"); }
        }

        public TaskTriggerType BackupType
        {
            get { return _settings.BackupType; }
            set { _settings.BackupType = value; RaisePropertyChanged("BackupType"); }
        }

        public int BackupCycleDay
        {
            get { return _settings.BackupCycleDay; }
            set { _settings.BackupCycleDay = value; RaisePropertyChanged("BackupCycleDay"); }
        }

        public int BackupWeekDay
        {
            get { return _settings.BackupWeekDay; }
            set { _settings.BackupWeekDay = value; RaisePropertyChanged("BackupWeekDay"); }
        }

        public int BackupMonthDay
        {
            get { return _settings.BackupMonthDay; }
            set { _settings.BackupMonthDay = value; RaisePropertyChanged("BackupMonthDay"); }
        }

        public int RetainedNum
        {
            get { return _settings.RetainedNum; }
            set { _settings.RetainedNum = value; RaisePropertyChanged("RetainedNum"); }
        }

        /// <summary>
        /// Shows the stored database connection in the database settings.
        /// </summary>
        public void Init(DataBaseConfigViewModel dataBaseConfigViewModel)
        {
            DatabaseType type;
            if (!string.IsNullOrEmpty(_settings.ConnectionString) && Enum.TryParse(_settings.DatabaseType, out type))
            {
                dataBaseConfigViewModel.RefreshDbConfigData(_settings.ConnectionString, type);
            }
        }

        /// <summary>
        /// Keeps the database connection of the database settings and writes the settings.
        /// </summary>
        public void Save(DataBaseConfigViewModel dataBaseConfigViewModel)
        {
            _settings.DatabaseType = dataBaseConfigViewModel.CurrentDbType.ToString();
            _settings.ConnectionString = dataBaseConfigViewModel.CurrentViewModel?.ConnectionString;
            _applet?.OnSave();
        }
    }
}
