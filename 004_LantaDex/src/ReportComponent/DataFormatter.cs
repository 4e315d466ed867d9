/*
 * Describes one report column: a header name, a delegate that reads the cell value from a source
 * item, and a display position used to order the columns.
 */
using System;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// 包装TSource的一个属性
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    public class DataFormatter<TSource> : IComparable<DataFormatter<TSource>>
    {
        public string ColumnName
        {
            get;
            set;
        }

        public Func<TSource, object> DgSetValue
        {
            get;
            set;
        }

        public int DisplayIndex
        {
            get;
            set;
        }


        #region IComparable<DataFormatter<TSource>> 成员

        /// <summary>
        /// Sorts by DisplayIndex in ascending order; because a null other returns 1, null entries
        /// sort before every formatter.
        /// </summary>
        public int CompareTo(DataFormatter<TSource> other)
        {

            if (other == null)
            {
                return 1;
            }

            return DisplayIndex.CompareTo(other.DisplayIndex);
        }

        #endregion
    }
}
