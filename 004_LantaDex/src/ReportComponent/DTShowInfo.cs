using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using NPOI.SS.Util;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent
{
    internal class DTShowInfo
    {
        public DataTable Data { get; set; }

        public int FirstRow { get; set; }

        public int FirstColumn { get; set; }
    } 

    /// <summary>
    /// Rows are equal when the ToString text of each of their first _columnCount columns is equal,
    /// column by column. The hash joins the same texts, so equal rows hash alike.
    /// </summary>
    internal class DataRowEqualityComparer : IEqualityComparer<DataRow>
    {
        private int _columnCount;

        public DataRowEqualityComparer(int columnCount)
        {
            _columnCount = columnCount;
        }

        public bool Equals(DataRow x, DataRow y)
        {
            for (int i = 0; i < _columnCount; i++)
            {
                if (!x[i].ToString().Equals(y[i].ToString()))
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(DataRow obj)
        {
            var oString = "";
            for (int i = 0; i < _columnCount; i++)
            {
                oString += obj[i].ToString();
            }

            return oString.GetHashCode();
        }
    }
}
