/*
 * Supplies fixed lookup tables that pair stored values with the text shown for them: record
 * storage modes, database-change modes, history storage modes, authentication choices and database
 * server kinds. Each table sits in a static field behind a property whose getter builds the
 * default dictionary on first read and returns that same instance afterwards. A setter swaps in
 * another dictionary for every later reader, and assigning null makes the next read rebuild the
 * defaults.
 */
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.History;
using System.Collections.Generic;
using System.Windows;

namespace LantaDex.RTDB.Config.HistoryVariable.ViewModel
{
    /// <summary>
    /// Variable record item storage mode
    /// </summary>
    public static class VariableRecordItemStorageMode
    {


        /// <summary>
        /// Null until the first read or assignment; the getter below fills it when it finds null.
        /// </summary>
        private static Dictionary<string, string> _variableRecordItemStorageModes;
        /// <summary>
        /// Variable record item storage mode
        /// </summary>
        public static Dictionary<string, string> VariableRecordItemStorageModes {
            get
            {
                // The resource strings are read only when the dictionary is built. The display
                // text therefore stays in the language that was current at first access until the
                // field is replaced or reset to null. Keys are fixed tokens, e.g. "None" maps to
                // Resource.NoRecord.
                _variableRecordItemStorageModes = _variableRecordItemStorageModes == null ? new Dictionary<string, string> {
                { "Changed", Resource.Changed },
                { "Periodicity", Resource.Periodicity },
                { "None", Resource.NoRecord}
                } : _variableRecordItemStorageModes;

                return _variableRecordItemStorageModes;
            }

            set
            {
                // Replaces the shared table for later reads; code that already holds the old
                // dictionary keeps using that instance.
                _variableRecordItemStorageModes = value;
            }
        }


        /// <summary>
        /// Change the database mode of the list
        /// </summary>
        private static Dictionary<ChangeDataBaseMode, string> _changeDataBaseModeList;
        /// <summary>
        /// Change the database mode of the list
        /// </summary>
        public static Dictionary<ChangeDataBaseMode, string> ChangeDataBaseModeList {
            get
            {
                // Each value is the enum member name from ToString, so the display text equals the
                // key name, e.g. ChangeDataBaseMode.CreateNewTable shows "CreateNewTable". Only
                // the seven listed members have entries; indexing with any other member throws
                // KeyNotFoundException.
                _changeDataBaseModeList = _changeDataBaseModeList == null ? new Dictionary<ChangeDataBaseMode, string> {

                { ChangeDataBaseMode.ClosedSetHistoryTrend, ChangeDataBaseMode.ClosedSetHistoryTrend.ToString() },
                { ChangeDataBaseMode.ChangeDataBase, ChangeDataBaseMode.ChangeDataBase.ToString() },
                { ChangeDataBaseMode.OpenReplaceDataBaseTable, ChangeDataBaseMode.OpenReplaceDataBaseTable.ToString() },
                { ChangeDataBaseMode.CreateNewTable, ChangeDataBaseMode.CreateNewTable.ToString()},
                { ChangeDataBaseMode.NotCreatNewTable, ChangeDataBaseMode.NotCreatNewTable.ToString()},
                { ChangeDataBaseMode.TableCreatedByDefault, ChangeDataBaseMode.TableCreatedByDefault.ToString()},
                { ChangeDataBaseMode.DataTableIsShifted, ChangeDataBaseMode.DataTableIsShifted.ToString()}
                } : _changeDataBaseModeList;
                return _changeDataBaseModeList;
            }

            set
            {
                _changeDataBaseModeList = value;
            }
        }



        private  static Dictionary<HistoryStorageMode, string> _historyStorageModeList;
        /// <summary>
        /// History Storage Mode of the list
        /// </summary>
        public  static Dictionary<HistoryStorageMode, string> HistoryStorageModeList {
            get
            {
                // Uses the same scheme: the four listed HistoryStorageMode members map to their
                // own names.
                _historyStorageModeList = _historyStorageModeList == null ? new Dictionary<HistoryStorageMode, string> {
                { HistoryStorageMode.Hybrid, HistoryStorageMode.Hybrid.ToString() },
                {  HistoryStorageMode.MemoryOnly ,  HistoryStorageMode.MemoryOnly .ToString() },
                { HistoryStorageMode.DatabaseOnly, HistoryStorageMode.DatabaseOnly.ToString() },
                { HistoryStorageMode.Mode, HistoryStorageMode.Mode.ToString() },
                } : _historyStorageModeList;
                return _historyStorageModeList;
            }

            set
            {
                _historyStorageModeList = value;
            }
        }




        private static Dictionary<bool, string> _integratedSecuritydDictionary;
        /// <summary>
        /// IntegratedSecuritydList
        /// </summary>
        public static Dictionary<bool, string> IntegratedSecuritydDictionary {
            get
            {
                // The bool key selects the authentication text. True gives
                // Resource.WindowsIdentityVerification and false gives
                // Resource.SQLIdentityVerification, so a flag can be shown by indexing with its
                // value.
                _integratedSecuritydDictionary = _integratedSecuritydDictionary == null ? new Dictionary<bool, string> {
                { true, Resource.WindowsIdentityVerification },
                { false, Resource.SQLIdentityVerification },

                } : _integratedSecuritydDictionary;
                return _integratedSecuritydDictionary;
            }

            set
            {
                _integratedSecuritydDictionary = value;
            }
        }


        private static Dictionary<string, string> _serverNamedDictionary;
        /// <summary>
        /// Server Named
        /// </summary>
        public static Dictionary<string, string> ServerNamedDictionary {
            get
            {
                // Keys and values are the same server names, so a chosen display entry can be used
                // directly as the key.
                _serverNamedDictionary = _serverNamedDictionary == null ? new Dictionary<string, string> {
                { "SQL Server Compact",
                    "SQL Server Compact" },
                { "SQL Server",
                    "SQL Server" },
                { "Oracle",
                    "Oracle" },

                } : _serverNamedDictionary;
                return _serverNamedDictionary;
            }

            set
            {
                _serverNamedDictionary = value;
            }
        }

    }
}
