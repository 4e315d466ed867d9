using System;
using System.Reflection;
using DIAView.Common.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Threads;
using Newtonsoft.Json;

namespace LantaDex.HMI.ClientService.Service
{
    /// <summary>
    /// Base of the client's copies of the server's project objects. A property value lives in the
    /// <see cref="DataCenter"/> under the object's path; once the object is inited, a value set here is also
    /// written to the server.
    /// </summary>
    [Serializable]
    public abstract class ProxyBase : IObject
    {
        /// <summary>
        /// The object's path on the server, e.g. "Alarm.Group1.HighTemp".
        /// </summary>
        public string ObjectPath { get; set; }

        /// <summary>
        /// False while the object is being read from the server (values only fill the data center); true
        /// afterwards (values set are written to the server too).
        /// </summary>
        [JsonIgnore]
        public bool IsInited { get; set; }

        /// <summary>
        /// Stores a property value in the data center and, once inited, queues its write to the server.
        /// </summary>
        protected virtual void UpdateObjectValue(string propertyName, object value)
        {
            DataCenter.GetInstance().UpdateObjectValue(ObjectPath, propertyName, value);
            if (IsInited)
            {
                ThreadServiceManager.GetInstance().WriteService.AddWriteTask(new DataValueItem
                {
                    ObjectPath = ObjectPath,
                    PropertyName = propertyName,
                    Value = value
                });
            }
        }

        /// <summary>
        /// The value of the public property of that name, or null.
        /// </summary>
        public virtual object GetProperty(string propertyName)
        {
            var property = string.IsNullOrEmpty(propertyName) ? null : GetType().GetProperty(propertyName);
            return property == null ? null : property.GetValue(this, null);
        }

        /// <summary>
        /// Sets the public property of that name, converting the value to its type; false when there is
        /// no such property or the value doesn't fit.
        /// </summary>
        public virtual bool SetProperty(string name, object value)
        {
            var property = string.IsNullOrEmpty(name) ? null : GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
            {
                return false;
            }

            try
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(this, value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
                return true;
            }
            catch (Exception exception) when (exception is InvalidCastException || exception is FormatException || exception is OverflowException || exception is TargetInvocationException || exception is ArgumentException)
            {
                ProxyLogger.Error(ObjectPath + "." + name + ": " + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets the property of that name.
        /// </summary>
        public virtual void SetPropertyValue(string name, object value)
        {
            SetProperty(name, value);
        }
    }
}
