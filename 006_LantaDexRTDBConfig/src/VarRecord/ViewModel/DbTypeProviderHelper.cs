/*
 * Maps each supported DatabaseType to a provider invariant name and a display label, using a fixed
 * five-entry table filled once in the static constructor. Each lookup is a linear search, and an
 * unknown type or provider name throws KeyNotFoundException; for example,
 * GetDbTypeByProviderName("System.Data.SqlClient") returns MSSQL, and GetDisplayName of that type
 * gives "SQL Server".
 */
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.DatabaseAccess.Model;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public static class DbTypeProviderHelper
    {
        private class  InfoItem
        {
            public DatabaseType DbType { get; set; }
            public string ProviderName { get; set; }
            public string DisplayName { get; set; }
        } 


        /// <summary>
        /// Each type and provider name appears once in the table, so FirstOrDefault finds the
        /// single match whatever the order.
        /// </summary>
        static List<InfoItem> Items = new List<InfoItem>();

        static DbTypeProviderHelper()
        {
            Items.Add(new InfoItem() { DbType = DatabaseType.SQLCE, ProviderName = "System.Data.SqlServerCe.4.0", DisplayName = "SQL Server Compact" });
            Items.Add(new InfoItem() { DbType = DatabaseType.MSSQL, ProviderName = "System.Data.SqlClient", DisplayName = "SQL Server" });
            Items.Add(new InfoItem() { DbType = DatabaseType.MySQL, ProviderName = "MySql.Data.MySqlClient", DisplayName = "MySQL" });
            Items.Add(new InfoItem() { DbType = DatabaseType.Oracle, ProviderName = "Oracle.DataAccess.Client", DisplayName = "Oracle" });
            Items.Add(new InfoItem() { DbType = DatabaseType.SQLite, ProviderName = "System.Data.SQLite", DisplayName = "SQLite" }); 
        }


        public static string GetProviderName(DatabaseType dbType)
        {
            InfoItem item = Items.FirstOrDefault(s => s.DbType == dbType);
            if (item == null)
            {
                throw new KeyNotFoundException();
            }
            return item.ProviderName;
        }

        public static string GetDisplayName(DatabaseType dbType)
        {
            InfoItem item = Items.FirstOrDefault(s => s.DbType == dbType);
            if (item == null)
            {
                throw new KeyNotFoundException();
            }
            return item.DisplayName;
        }


        public static DatabaseType GetDbTypeByProviderName(string providerName)
        {
            // The match is exact and case-sensitive, so a null or differently cased provider name
            // throws.
            InfoItem item = Items.FirstOrDefault(s => s.ProviderName == providerName);
            if (item == null)
            {
                throw new KeyNotFoundException();
            }
            return item.DbType;
        }



    }
}
