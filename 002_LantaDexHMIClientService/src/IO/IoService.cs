/*
 * Root of the IO tree. It holds an IoDeviceCollection, created on first access with this service
 * as parent, and reports the name of ServiceType.IO as its ObjectPath.
 */
using System;
using System.Security.Permissions;
using System.ServiceModel;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.Core;
using Newtonsoft.Json;

namespace LantaDex.HMI.ClientService.IO
{
    [Serializable]
    public class IoService
    {
        IoDeviceCollection _devices;

        public IoService()
        {

        }
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public IoDeviceCollection Devices
        {
            get { return _devices ?? (_devices = new IoDeviceCollection(this)); }
            set { _devices = value; }
        }

        [ScriptVisible]
        public object this[string name]
        {
            get
            {
                // Checks the _devices field rather than Devices, so before the collection exists
                // this returns null without creating it.
                return _devices != null
                    && _devices[name] != null
                    ? _devices[name]
                    : null;
            }
        }

        public string ObjectPath
        {
            get { return ServiceType.IO.ToString(); }
        }
    }
}
