/*
 * Looks up a localized string by key, first in the running application's resource dictionary and
 * then in the compiled Resource class.
 */
using LantaDex.RENNOTIX.BB.Resources;
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace LantaDex.RENNOTIX.BB
{
    internal static class MultiLanguageUtil
    {
        internal static string GetResource(string keyName)
        {
            ResourceDictionary resourceDictionary = Application.Current.Resources;
            if (resourceDictionary != null && resourceDictionary.Contains(keyName))
            {
                // Application resources take precedence, so a dictionary loaded at run time
                // overrides the compiled string. A key found in neither place gives whatever
                // ResourceManager.GetString returns.
                return resourceDictionary[keyName].ToString();
            }
            return Resource.ResourceManager.GetString(keyName);
        }
    }
}
