using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Operation;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// The names scripts reach on an object after its path (its public properties): an alarm or operation
    /// variable may not be named like one, and a reference ending in one names the object before it.
    /// </summary>
    public static class KeysVerify
    {
        /// <summary>
        /// The public property names of the types (case ignored).
        /// </summary>
        public static Dictionary<string, string> GetPublicKeys<T1, T2, T3, T4>()
        {
            var keys = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var type in new[] { typeof(T1), typeof(T2), typeof(T3), typeof(T4) })
            {
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    keys[property.Name] = property.Name;
                }
            }
            return keys;
        }

        private static bool IsPropertyName(Type[] types, string name)
        {
            return !string.IsNullOrEmpty(name) && types.SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                .Any(p => string.Equals(p.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// True when the name is taken by a property of alarms (and may not name an alarm).
        /// </summary>
        public static bool VerifyAlarmName(string name)
        {
            return IsPropertyName(new[] { typeof(AlarmBase), typeof(AnalogAlarm), typeof(DigitalAlarm) }, name);
        }

        /// <summary>
        /// True when the name is taken by a property of operation variables.
        /// </summary>
        public static bool VerifyOperationName(string name)
        {
            return IsPropertyName(new[] { typeof(OperationVariable) }, name);
        }

        public static void ShowAlarmVerifyTipsWindow()
        {
            MessageBox.Show(Application.Current.MainWindow, Resource.NameIsAlarmProperty, Resource.Tips);
        }

        public static void ShowOperationVerifyTipsWindow()
        {
            MessageBox.Show(Application.Current.MainWindow, Resource.NameIsOperationVariableProperty, Resource.Tips);
        }
    }
}
