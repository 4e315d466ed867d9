/*
 * Looks up a localized string by key, preferring the running application's resource dictionary and
 * otherwise falling back to the compiled resource table.
 */
using LantaDex.HMI.Core.Common;
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace LantaDex.ReportComponent
{
    internal static class MultiLanguageUtil
    {
        internal static string GetResource(string keyName)
        {
            ResourceDictionary dict = Application.Current.Resources;
            // At design time, or when the key is absent from the dictionary, the resource manager
            // answers instead, and it returns null for an unknown key.
            if (CommonHelper.IsRunTime && dict != null && dict.Contains(keyName))
            {
                return dict[keyName].ToString();
            }
            else
                return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
        }
    }

}
