using System.Reflection;

namespace LantaDex.HMI.ClientService.Common
{
    /// <summary>
    /// Calls through reflection members found by name (ClientHelper's script dispatch).
    /// </summary>
    public static class FastReflectionExtensions
    {
        public static object FastInvoke(this MethodInfo method, object target, params object[] args)
        {
            return method.Invoke(target, args);
        }

        public static object FastGetValue(this PropertyInfo property, object target)
        {
            return property.GetValue(target, null);
        }

        public static void FastSetValue(this PropertyInfo property, object target, object value)
        {
            property.SetValue(target, value, null);
        }
    }
}
