using System.Collections.Generic;
using System.Linq;
using Delta.Windows.ControlCommon;
using DIAView.IO.FrameRun;
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    /// <summary>
    /// One I/O link of the variable being added: the device and address its value is read from,
    /// the top of the raw range and the scan time. Shown under its Name among the dialog's I/O relations.
    /// </summary>
    public class ReceptionIOInfo : NotificationObject
    {
        private string _deviceName;
        private string _address;
        private string _description;
        private double _maxCollectionValue;
        private int _displayTime;
        private int _readWriteType;
        private int _dataConversionType;

        public ReceptionIOInfo(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The relation's name in the dialog.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The device read (one of the project's I/O devices).
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; RaisePropertyChanged("DeviceName"); }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; RaisePropertyChanged("Address"); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged("Description"); }
        }

        /// <summary>
        /// The highest raw value the device gives.
        /// </summary>
        public double MaxCollectionValue
        {
            get { return _maxCollectionValue; }
            set { _maxCollectionValue = value; RaisePropertyChanged("MaxCollectionValue"); }
        }

        /// <summary>
        /// The scan time, in milliseconds.
        /// </summary>
        public int DisplayTime
        {
            get { return _displayTime; }
            set { _displayTime = value; RaisePropertyChanged("DisplayTime"); }
        }

        /// <summary>
        /// Read and write (0), read only (1) or write only (2), as the runtime's data item reads it.
        /// </summary>
        public int ReadWriteType
        {
            get { return _readWriteType; }
            set { _readWriteType = value; RaisePropertyChanged("ReadWriteType"); }
        }

        /// <summary>
        /// No conversion (0), linear (1) or square (2) of the raw value, as the runtime's data item reads it.
        /// </summary>
        public int DataConversionType
        {
            get { return _dataConversionType; }
            set { _dataConversionType = value; RaisePropertyChanged("DataConversionType"); }
        }

        /// <summary>
        /// The names of the project's I/O devices.
        /// </summary>
        public List<string> DeviceNames
        {
            get
            {
                var applet = IoApplet();
                return applet == null ? new List<string>() : applet.IODevicesRoot.Devices.Select(d => d.Name).ToList();
            }
        }

        /// <summary>
        /// Raises the change of the device list.
        /// </summary>
        public void RefreshDevices()
        {
            RaisePropertyChanged("DeviceNames");
        }

        /// <summary>
        /// The open project's I/O applet; null when there is none.
        /// </summary>
        internal static IOServerApplet IoApplet()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            return project == null ? null : project.ServerApplets["IO"] as IOServerApplet;
        }

        /// <summary>
        /// Adds to the device a data item linking this address to the variable; false when the
        /// relation names no device of the project.
        /// </summary>
        public bool AddTo(string variablePath)
        {
            var applet = IoApplet();
            var device = applet == null ? null : applet.IODevicesRoot.Devices.FirstOrDefault(d => d.Name == DeviceName);
            if (device == null)
            {
                return false;
            }
            var baseName = variablePath.Substring(variablePath.LastIndexOf('.') + 1);
            var name = baseName;
            for (var i = 1; device.IoDataItems.Any(item => item.Name == name); i++)
            {
                name = baseName + i;
            }
            device.IoDataItems.Add(new IODataItem
            {
                Name = name,
                Address = Address,
                VariablePath = variablePath,
                Description = Description,
                MeasureHigh = MaxCollectionValue,
                ScanTime = DisplayTime,
                ReadWriteType = ReadWriteType,
                DataConversionTypeInt = DataConversionType,
                ParentIoDevice = device
            });
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
