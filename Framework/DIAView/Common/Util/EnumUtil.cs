using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace DIAView.Common.Util
{
    /// <summary>
    /// Reads the Description attributes of enum values.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// The description of each value of the enum, by the value's number.
        /// </summary>
        public static Dictionary<int, string> GetEnumDescDictionary(Type enumType)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            foreach (object value in Enum.GetValues(enumType))
            {
                result[Convert.ToInt32(value)] = Description(enumType, value);
            }
            return result;
        }

        /// <summary>
        /// The caption of each value of the enum: its description used as a key of the string
        /// resources of the named assembly, or the description itself when the key is not there.
        /// </summary>
        public static Dictionary<T, string> GetValues<T>(Type enumType, string resourceAssemblyName)
        {
            List<ResourceManager> managers = ResourceManagers(resourceAssemblyName);
            Dictionary<T, string> result = new Dictionary<T, string>();
            foreach (object value in Enum.GetValues(enumType))
            {
                string key = Description(enumType, value);
                string caption = managers.Select(m => SafeGetString(m, key)).FirstOrDefault(s => !string.IsNullOrEmpty(s));
                result[(T)value] = caption ?? key;
            }
            return result;
        }

        private static string Description(Type enumType, object value)
        {
            FieldInfo field = enumType.GetField(Enum.GetName(enumType, value));
            DescriptionAttribute attribute = field != null ? (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) : null;
            return attribute != null ? attribute.Description : value.ToString();
        }

        private static List<ResourceManager> ResourceManagers(string assemblyName)
        {
            List<ResourceManager> managers = new List<ResourceManager>();
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly == null)
            {
                return managers;
            }
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            foreach (Type type in types.Where(t => t.Name == "Resource" || t.Name == "Resources"))
            {
                PropertyInfo property = type.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                ResourceManager manager = property != null ? property.GetValue(null, null) as ResourceManager : null;
                if (manager != null)
                {
                    managers.Add(manager);
                }
            }
            return managers;
        }

        private static string SafeGetString(ResourceManager manager, string key)
        {
            try
            {
                return manager.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
