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
    /// Rows are equal when the ToString text of their first _columnCount columns, joined together,
    /// is equal. So ("1","23") equals ("12","3"). The hash uses the same text, keeping it
    /// consistent with Equals.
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
            var xString = "";
            var yString = "";
            for (int i = 0; i < _columnCount; i++)
            {
                xString += x[i].ToString();
                yString += y[i].ToString();
            }

            return xString.Equals(yString);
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
