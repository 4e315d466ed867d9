/*
 * Small contracts for reflection-style accessors: binding a MethodInfo, getting or setting a value
 * on a target object, and invoking with an argument array.
 */
using System.Reflection;

namespace LantaDex.HMI.ClientService.Common
{
    internal interface IBindMethod
    {
        void BindMethod(MethodInfo method);
    }

    public interface IGetValue
    {
        object Get(object target);
    }

    public interface IInvokeMethod
    {
        object Invoke(object target, object[] parameters);
    }

    public interface ISetValue
    {
        void Set(object target, object val);
    }
}
