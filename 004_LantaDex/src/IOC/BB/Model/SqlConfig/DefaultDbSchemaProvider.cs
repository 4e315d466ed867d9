using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Util;
using LantaDex.HMI.Core.Core;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
    /// <summary>
    /// The project's tables and columns (from the project lookups) and the SQL functions and
    /// operators a query may use.
    /// </summary>
    public class DefaultDbSchemaProvider : IDbSchemaProvider
    {
        private readonly ICommonConversion _commonConversion;

        public DefaultDbSchemaProvider(ICommonConversion commonConversion)
        {
            _commonConversion = commonConversion;
        }

        /// <summary>The tables of every database access (empty without project lookups).</summary>
        public List<TableItem> GetTables()
        {
            return _commonConversion?.GetDatabaseAccessTables() ?? new List<TableItem>();
        }

        /// <summary>The columns of a database access's table.</summary>
        public List<TableColumnItem> GetTableColumns(string dataAccess)
        {
            return _commonConversion?.GetTableColumnItems(dataAccess) ?? new List<TableColumnItem>();
        }

        /// <summary>The aggregate functions (Avg, Count, Max, Min, Sum).</summary>
        public List<string> GetSqlFunctions()
        {
            return Enum.GetNames(typeof(SqlFunctionEnum)).ToList();
        }

        /// <summary>The comparison operators as written in SQL (=, !=, &gt;, ...).</summary>
        public List<string> GetSqlOperators()
        {
            return EnumUtil.GetEnumDescDictionary(typeof(SqlOperatorEnum)).Values.ToList();
        }
    }
}
