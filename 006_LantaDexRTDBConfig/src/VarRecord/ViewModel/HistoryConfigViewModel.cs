/*
 * Edits the history storage settings of the "VarRecord" server applet. The constructor copies
 * HistoryConfig into bindable properties, and Save writes back only the fields that differ,
 * calling the applet's OnSave once if any did. Connection settings go through a
 * DataBaseConfigViewModel: Init(dbConfigViewModel) loads the provider, timeout and connection
 * string into it, and Save reads them back from the entry for its current type. A new ArchivePath
 * also moves an existing archive file, after the user confirms.
 */
using System;
using System.Windows;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using DIAView.Common.Helpers;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.HDA.Applet;
using LantaDex.RTDB.HDA.Model;
using LantaDex.RTDB.HDA.Timer;
using SCADA.RTDB.Framework;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public class HistoryConfigViewModel : NotificationObject
    {
        /// <summary>
        /// StorageTime stays within 30..9999.
        /// </summary>
        private int _storageTime;
        private bool _IsEnableHistory;
        private bool _EnableArchive;
        private bool _EnableAutoArchive;
        private string _ArchivePath;
        private readonly HistoryApplet _applet;
        public HistoryConfig HistoryConfig { get; private set; }

        public int StorageTime
        {
            get
            {
                // Anything below 30, including 0 before Init, reads as 30.
                if (_storageTime < 30)
                    _storageTime = 30;
                return _storageTime;
            }
            set
            {
                if (_storageTime != value)
                {
                    // Values below 30 are ignored and values above 9999 are clamped: 20 leaves the
                    // field as it was, and 12000 stores 9999.
                    if (value < 30)
                    {
                        return;
                    }
                    _storageTime = value;
                    if (_storageTime > 9999)
                    {
                        _storageTime = 9999;
                    }
                    RaisePropertyChanged("StorageTime");
                }
            }
        }

        public bool IsEnableHistory
        {
            get { return _IsEnableHistory; }
            set
            {
                if (_IsEnableHistory != value)
                {
                    _IsEnableHistory = value;
                    RaisePropertyChanged("IsEnableHistory");
                }
            }
        }

        public bool EnableArchive
        {
            get { return _EnableArchive; }
            set
            {
                if (_EnableArchive != value)
                {
                    _EnableArchive = value;
                    RaisePropertyChanged("EnableArchive");
                }
            }
        }

        public bool EnableAutoArchive
        {
            get { return _EnableAutoArchive; }
            set
            {
                if (_EnableAutoArchive != value)
                {
                    _EnableAutoArchive = value;
                    RaisePropertyChanged("EnableAutoArchive");
                }
            }
        }

        public string ArchivePath
        {
            get { return _ArchivePath; }
            set
            {
                // Raises a change notification even when the value is the same.
                _ArchivePath = value;
                RaisePropertyChanged("ArchivePath");
            }
        }

        public HistoryConfigViewModel()
        {
            // A missing applet, or one of another type, throws here.
            _applet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["VarRecord"] as HistoryApplet;
            if (_applet == null)
            {
                throw new NullReferenceException("HistoryApplet");
            }

            HistoryConfig = _applet.StorageModel.Config;
            Init();
        }

        private void Init()
        {
            // Values go through the setters, so a stored time of 10 is ignored and reads as 30;
            // Save then sees 10 != 30 and writes 30 back.
            StorageTime = HistoryConfig.StorageTime;
            IsEnableHistory = HistoryConfig.IsEnableHistory;
            EnableArchive = HistoryConfig.EnableArchive;
            EnableAutoArchive = HistoryConfig.EnableAutoArchive;
            ArchivePath = HistoryConfig.ArchivePath;
            
        }

        internal void Init(DataBaseConfigViewModel dbConfigViewModel)
        {
            // The stored provider name must be one DbTypeProviderHelper knows, or this throws
            // KeyNotFoundException.
            DatabaseType dbType = DbTypeProviderHelper.GetDbTypeByProviderName(HistoryConfig.ProviderName);
            ViewModelBase dbConfig = dbConfigViewModel.GetBaseViewModelIndex(dbType);
            dbConfig.ConnectionTimeout = HistoryConfig.ConnectionTimeout;
            dbConfig.ProviderNameString = HistoryConfig.ProviderName;

            dbConfigViewModel.RefreshDbConfigData(HistoryConfig.ConnectionString, dbType);
            // The MSSQL entry gets IsCheckServiceRemote set whatever type was loaded.
            dbConfigViewModel.GetBaseViewModelIndex(DatabaseType.MSSQL).IsCheckServiceRemote = true;

        }

        internal void Save(DataBaseConfigViewModel dbConfigViewModel)
        {
            ViewModelBase dbConfig = dbConfigViewModel.GetBaseViewModelIndex(dbConfigViewModel.CurrentDbType);
            // Only MSSQL and SQLite are saved; for other types Save returns without writing
            // anything, history and archive fields included.
            if (dbConfigViewModel.CurrentDbType != DatabaseType.MSSQL && dbConfigViewModel.CurrentDbType != DatabaseType.SQLite)
            {
                return;
            }

            bool isSaved = false;
            if (HistoryConfig.ProviderName != dbConfig.ProviderNameString)
            {
                isSaved = true;
                HistoryConfig.ProviderName = dbConfig.ProviderNameString;
            }

            if (HistoryConfig.ConnectionTimeout != dbConfig.ConnectionTimeout)
            {
                HistoryConfig.ConnectionTimeout = dbConfig.ConnectionTimeout;
                isSaved = true;
            }

            // Captured before MasterDbName is updated so the existing archive file can still be
            // found under its old name.
            string oldDbName = HistoryConfig.MasterDbName;
            if (HistoryConfig.MasterDbName != dbConfig.DatabaseName)
            {
                HistoryConfig.MasterDbName = dbConfig.DatabaseName;
                isSaved = true;
            }
            if (HistoryConfig.ConnectionString != dbConfig.ConnectionString)
            {
                HistoryConfig.ConnectionString = dbConfig.ConnectionString;
                isSaved = true;
            }

            if (HistoryConfig.StorageTime != StorageTime)
            {
                HistoryConfig.StorageTime = StorageTime;
                isSaved = true;
            }
            if (HistoryConfig.IsEnableHistory != IsEnableHistory)
            {
                HistoryConfig.IsEnableHistory = IsEnableHistory;
                isSaved = true;
            }
            if (HistoryConfig.EnableArchive != EnableArchive)
            {
                HistoryConfig.EnableArchive = EnableArchive;
                isSaved = true;
            }
            if (HistoryConfig.EnableAutoArchive != EnableAutoArchive)
            {
                HistoryConfig.EnableAutoArchive = EnableAutoArchive;
                isSaved = true;
            }
            if (HistoryConfig.ArchivePath != ArchivePath)
            {
                // The old archive file is named after the database name before this save; it is
                // moved to the new path under the name as it stands after the update above.
                string oldPath=System.IO.Path.Combine(HistoryConfig.ArchivePath,oldDbName+ ".archive");
                // If no archive exists at the old location, only the path changes and no file is
                // moved.
                if (System.IO.File.Exists(oldPath))
                {
                    // Declining or a failed move keeps the old ArchivePath, but the fields above
                    // that differed are still saved.
                    if (DIAView.Common.Helpers.DIAViewMessageBoxHelper.ShowConfirmDialog(Resources.Resource.ModifyBackupPathInfo, null))
                    {
                        try
                        {
                            // File.Move throws if the target exists or the folder is missing. Its
                            // message is shown and the path is left as it was.
                            System.IO.File.Move(oldPath,System.IO.Path.Combine(ArchivePath ,this.HistoryConfig.MasterDbName + ".archive"));
                        }
                        catch (Exception ex)
                        {
                            DIAView.Common.Helpers.DIAViewMessageBoxHelper.ShowErrorMessageBox(ex.Message, null);
                            if (isSaved)
                            {
                                _applet.OnSave();
                            }
                            return;
                        }
                    }
                    else
                    {
                        if (isSaved)
                        {
                            _applet.OnSave();
                        }
                        return;
                    }
                }
                HistoryConfig.ArchivePath = ArchivePath;
                isSaved = true;
            }

            // All changed fields are persisted with a single OnSave.
            if (isSaved)
            {
                _applet.OnSave();
            }
        }
    }
}
