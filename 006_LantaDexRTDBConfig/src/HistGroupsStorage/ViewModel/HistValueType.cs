/*
 * Static lookup tables that pair stored keys with localized display texts for history storage
 * settings: value types, storage modes and database clear units. Each table is built on its first
 * get and kept in a static field. A setter can replace a table, and setting it to null makes the
 * next get build the default table again.
 */
using SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage;
using System;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    public static class HistValueType
    {
        private static Dictionary<String, String> _variableTypes;

        public static Dictionary<String, String> VariableTypes
        {
            get
            {
                if (_variableTypes == null)
                {
                    // Keys are CLR type full names, so a double value type looks up as
                    // "System.Double" and shows the Analog text.
                    _variableTypes = new Dictionary<string, string>
                    {
                        {typeof(double).FullName, Config.Resources.Resource.Analog},
                        {typeof(Boolean).FullName, Config.Resources.Resource.Digital},
                        {typeof(string).FullName, Config.Resources.Resource.Text}
                    };
                }

                return _variableTypes;
            }

            set => _variableTypes = value;
        }

        private static Dictionary<string, string> _storageMode;

        public static Dictionary<string, string> StorageMode
        {
            get
            {
                // The keys are the fixed strings General and Subtraction; the resource texts are
                // read once here and not again while the field is set.
                return _storageMode ?? (_storageMode = new Dictionary<string, string>
                {
                    {"General", Config.Resources.Resource.GeneralStore},
                    {"Subtraction", Config.Resources.Resource.SubtractStore},
                });
            }

            set => _storageMode = value;
        }

        private static Dictionary<DbClearUnit, string> _dbClearUnit;

        public static Dictionary<DbClearUnit, string> DbClearUnit
        {
            get
            {
                // Enum members are written with their full namespace because inside this class the
                // name DbClearUnit refers to this property, not to the enum.
                return _dbClearUnit ?? (_dbClearUnit = new Dictionary<DbClearUnit, string>
                {
                    {SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage.DbClearUnit.Hour, Config.Resources.Resource.Hour},
                    {SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage.DbClearUnit.Day, Config.Resources.Resource.Day},
                    {SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage.DbClearUnit.Week, Config.Resources.Resource.Week},
                    {SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage.DbClearUnit.Month, Config.Resources.Resource.Month},
                    {SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage.DbClearUnit.Year, Config.Resources.Resource.Year}
                });
            }

            set => _dbClearUnit = value;
        }
    }
}
