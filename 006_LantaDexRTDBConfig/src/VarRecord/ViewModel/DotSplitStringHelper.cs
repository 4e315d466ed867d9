/*
 * Converts between a comma-separated string and the list of its parts.
 */
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Helpers;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public class DotSplitStringHelper
    {
        public static List<string> InternalGetList(string str)
        {
            // Parts are not trimmed and empty parts are kept: "a,,b" gives ["a","","b"].
            return str.Split(new char[]{','}).ToList();
        }

        public static string GetString(List<string> list)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException("list");
            }
            // The round trip returns the same list only if no element contains a comma.
            return string.Join(",", list);
        }
    }
}
