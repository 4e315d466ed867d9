using System;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Marks a member left out of the JSON of a script object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class MessageJsonIgnoreAttribute : Attribute
    {
    }
}
