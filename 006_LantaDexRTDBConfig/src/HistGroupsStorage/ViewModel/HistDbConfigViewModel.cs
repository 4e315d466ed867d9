/*
 * Holds an editable copy of one history storage group's table name and expired-data cleanup
 * settings for data binding, and writes them back to the group on save. Init copies the group's
 * values into the backing fields, and each setter marks IsChanged and raises a change notification
 * only when it accepts a new value. Save compares a supplied connection and the edited fields with
 * the group's current values. If any of them differ, it writes all of them back and then calls the
 * applet's OnSave.
 */
using System;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.DatabaseAccess.Model;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.HistGroupsStorage;

namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    public class HistDbConfigViewModel : NotificationObject
    {
        private readonly HistStorageGroup _histStorageGroup;
        private string _tableName;
        private bool _clearExpiredData;
        private int _clearNum;
        private DbClearUnit _dbClearUnit;
        public HistStorageGroup HistStorageGroup
        {
            get { return _histStorageGroup; }
        }

        /// <summary>
        /// The group must be non-null, since Init reads from it straight away so that bound
        /// properties start at the stored values.
        /// </summary>
        public HistDbConfigViewModel(HistStorageGroup histStorageGroup)
        {
            _histStorageGroup = histStorageGroup;
            Init();
        }

        #region binding properties

        public string TableName
        {
            get { return _tableName; }
            set
            {
                // The inequality test runs on the raw input before prefixing, so entering "Data"
                // while the name is "DIV_Data" still sets IsChanged and raises the notification.
                if (_tableName != value)
                {
                    // The prefix check ignores case: "Data" becomes "DIV_Data", while "div_data"
                    // is kept unchanged.
                    if (!value.StartsWith("DIV_", StringComparison.InvariantCultureIgnoreCase))
                    {
                        value = "DIV_" + value;
                    }

                    // A name that fails validation is dropped without notice, leaving the old name
                    // in place and raising no notification.
                    if (NameValidationHelper.IsValidDatabaseColumnName(value))
                    {
                        _tableName = value;
                        IsChanged = true;
                        RaisePropertyChanged("TableName");
                    }
                }
            }
        }

        public bool ClearExpiredData
        {
            get { return _clearExpiredData; }
            set
            {
                if (!Equals(_clearExpiredData, value))
                {
                    _clearExpiredData = value;
                    IsChanged = true;
                    RaisePropertyChanged("ClearExpiredData");
                }
            }
        }

        public int ClearNum
        {
            get { return _clearNum; }
            set
            {
                // Zero or negative counts are ignored, so the stored count stays positive unless
                // Init loads a non-positive one.
                if (_clearNum != value && value > 0)
                {
                    _clearNum = value;
                    IsChanged = true;
                    RaisePropertyChanged("ClearNum");
                }
            }
        }

        public DbClearUnit DbClearUnit
        {
            get { return _dbClearUnit; }
            set
            {
                if (!Equals(_dbClearUnit, value))
                {
                    _dbClearUnit = value;
                    IsChanged = true;
                    RaisePropertyChanged("DbClearUnit");
                }
            }
        }

        #endregion

        /// <summary>
        /// Only the setters set this flag, and nothing here clears it; Save does not read it and
        /// compares fields instead.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Writes the backing fields directly, so loading raises no notifications, does not set
        /// IsChanged, and applies no prefixing or validation to the stored table name.
        /// </summary>
        public void Init()
        {
            _tableName = _histStorageGroup.TableName;
            _clearExpiredData = _histStorageGroup.HistDbClear.IsEnabled;
            _clearNum = _histStorageGroup.HistDbClear.StorageNums;
            _dbClearUnit = _histStorageGroup.HistDbClear.DbClearUnit;
        }

        public void Save(DbConn dbConn)
        {
            var isChanged = false;
            var compareDbConn = _histStorageGroup.HistDbConn.DbConnStr;
            // Compares each connection setting one by one, so any single difference in server,
            // credentials, database, provider, port or table options counts as a change.
            if (dbConn.DataSource != compareDbConn.DataSource
                || dbConn.IntegratedSecurity != compareDbConn.IntegratedSecurity
                || dbConn.User != compareDbConn.User
                || dbConn.Password != compareDbConn.Password
                || dbConn.ConnectTimeout != compareDbConn.ConnectTimeout
                || dbConn.Database != compareDbConn.Database
                || dbConn.ProviderName != compareDbConn.ProviderName
                || dbConn.DatabaseType != compareDbConn.DatabaseType
                || dbConn.Port != compareDbConn.Port
                || dbConn.AttachedTable != compareDbConn.AttachedTable || dbConn.TableSpace != compareDbConn.TableSpace
                )
            {
                isChanged = true;
            }

            if (!Equals(_histStorageGroup.TableName, TableName)
                || !Equals(_histStorageGroup.HistDbClear.IsEnabled, ClearExpiredData)
                || !Equals(_histStorageGroup.HistDbClear.StorageNums, ClearNum)
                || !Equals(_histStorageGroup.HistDbClear.DbClearUnit, DbClearUnit))
            {
                isChanged = true;
            }

            // When nothing differs, nothing is written and OnSave is not called.
            if (isChanged)
            {
                // Stores the passed connection object itself, not its individual fields.
                _histStorageGroup.HistDbConn.DbConnStr = dbConn;
                _histStorageGroup.TableName = TableName;
                _histStorageGroup.HistDbClear.IsEnabled = ClearExpiredData;
                _histStorageGroup.HistDbClear.StorageNums = _clearNum;
                _histStorageGroup.HistDbClear.DbClearUnit = _dbClearUnit;
                // Reaches the applet through the parent group's context, so those links must be
                // set for the save to go through.
                _histStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.OnSave();
            }
        }
    }


}
