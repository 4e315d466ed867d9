using System;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Lenient conversions of values read from the server: what can't be converted gives the type's default.
    /// </summary>
    public static class PubConvert
    {
        public static int ObjToInt(this object obj)
        {
            int result;
            if (obj == null || obj is DBNull)
            {
                return 0;
            }

            if (obj is bool)
            {
                return (bool)obj ? 1 : 0;
            }

            if (int.TryParse(obj.ToString(), out result))
            {
                return result;
            }

            double number;
            return double.TryParse(obj.ToString(), out number) && number >= int.MinValue && number <= int.MaxValue
                ? (int)number
                : 0;
        }

        public static bool ObjToBool(this object obj)
        {
            if (obj == null || obj is DBNull)
            {
                return false;
            }

            if (obj is bool)
            {
                return (bool)obj;
            }

            bool result;
            if (bool.TryParse(obj.ToString(), out result))
            {
                return result;
            }

            double number;
            return double.TryParse(obj.ToString(), out number) && number != 0;
        }

        public static DateTime ObjToDate(this object obj)
        {
            if (obj is DateTime)
            {
                return (DateTime)obj;
            }

            DateTime result;
            return obj != null && DateTime.TryParse(obj.ToString(), out result) ? result : DateTime.MinValue;
        }
    }
}
