/*
 * Returns the localized text for a key, preferring the running WPF application's resource
 * dictionary and falling back to the compiled Resource table when that dictionary lacks the key.
 */
using System.Windows;

namespace LantaDex.RTDB.Config.Utility
{
    internal static class MultiLanguageUtil
    {
        internal static string GetResource(string keyName)
        {
            ResourceDictionary resourceDict = Application.Current.Resources;
            if (resourceDict != null && resourceDict.Contains(keyName))
            {
                return resourceDict[keyName].ToString();
            }

            return Resources.Resource.ResourceManager.GetString(keyName);
        }
    }
}
