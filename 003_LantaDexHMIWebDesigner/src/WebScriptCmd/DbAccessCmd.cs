using System;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// 数据库相关
    /// </summary>
    public class DbAccessCmd
    {
        /// <summary>
        /// AddColumn, ExecuteBatchInsertData, ExecuteCreateDatabaseTable and SetPrimary declare
        /// their dt parameter as Array, not DataTable. Script callers must therefore pass an array.
        /// </summary>
        public DbAccessCmd()
        {
        }

        /// <summary>
        /// AddColumn
        /// </summary>
        /// <param name="dt">System.Data.DataTable</param>
        /// <param name="name">String</param>
        /// <param name="caption">String</param>
        /// <param name="dataType">Int32</param>
        /// <param name="maxLength">Int32</param>
        /// <param name="isAllowNull">true 或者false</param>
        /// <param name="isAutoIncrement">true 或者false</param>
        /// <param name="isUnique">true 或者false</param>
        /// <returns>bool</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_AddColumn", "ScriptDes_DbAccessCmd_AddColumn1")]
        public bool AddColumn(Array dt, string name, string caption, int dataType, int maxLength, bool isAllowNull,
            bool isAutoIncrement, bool isUnique)
        {
            // This always returns false, for any column definition.
            return false;
        }

        /// <summary>
        /// CreateTable 用于创建新的表
        /// </summary>
        /// <param name="tableName">String</param>
        /// <returns>如果存在则返回true,如果不存在返回false</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_CreateTable", "ScriptDes_DbAccessCmd_CreateTable1")]
        public bool CreateTable(string tableName)
        {
            // This returns false for every tableName, whether or not the table exists.
            return false;
        }

        /// <summary>
        /// ExecuteBatchInsertData
        /// </summary>
        /// <param name="conninfo">String</param>
        /// <param name="providerName">String</param>
        /// <param name="dt">System.Data.DataTable</param>
        /// <returns>bool</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_ExecuteBatchInsertData",
            "ScriptDes_DbAccessCmd_ExecuteBatchInsertData1")]
            public bool ExecuteBatchInsertData(string conninfo, string providerName, Array dt)
        {
            // This always returns false, whatever conninfo, providerName or dt is given.
            return false;
        }

        /// <summary>
        /// ExecuteCheckTableIsExisted
        /// </summary>
        /// <param name="conninfo">String</param>
        /// <param name="providerName">String</param>
        /// <param name="tableName">String</param>
        /// <returns>bool</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_ExecuteCheckTableIsExisted",
            "ScriptDes_DbAccessCmd_ExecuteCheckTableIsExisted1")]
            public bool ExecuteCheckTableIsExisted(string conninfo, string providerName, string tableName)
        {
            // This always returns false, whatever tableName is given.
            return false;
        }

        /// <summary>
        /// ExecuteCreateDatabaseTable
        /// </summary>
        /// <param name="conninfo">String</param>
        /// <param name="providerName">String</param>
        /// <param name="dt">System.Data.DataTable</param>
        /// <param name="otherParameter">String</param>
        /// <returns>String</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_ExecuteCreateDatabaseTable",
            "ScriptDes_DbAccessCmd_ExecuteCreateDatabaseTable1")]
            public string ExecuteCreateDatabaseTable(string conninfo, string providerName, Array dt, string otherParameter)
        {
            // This returns string.Empty, never null.
            return string.Empty;
        }

        /// <summary>
        /// ExecuteDropDatabaseTable
        /// </summary>
        /// <param name="conninfo">String</param>
        /// <param name="providerName">String</param>
        /// <param name="tableName">String</param>
        /// <returns>bool</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_ExecuteDropDatabaseTable", "ScriptDes_DbAccessCmd_ExecuteDropDatabaseTable1")]
            public bool ExecuteDropDatabaseTable(string conninfo, string providerName, string tableName)
        {
            // This always returns false.
            return false;
        }

        /// <summary>
        /// SetPrimary 设置索引字段值
        /// </summary>
        /// <param name="dt">System.Data.DataTable</param>
        /// <param name="key">String</param>
        /// <returns>如果执行成功返回true，否则返回false</returns>
        [ScriptVisible("ScriptDes_DbAccessCmd_SetPrimary", "ScriptDes_DbAccessCmd_SetPrimary1")]
            public bool SetPrimary(Array dt, string key)
        {
            // This always returns false for any key.
            return false;
        }
    }
}
