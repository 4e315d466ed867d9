using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Interface;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace DIAView.IO.FrameRun
{
    /// <summary>
    /// The IO part of a project: the devices the server talks to and their data items.
    /// </summary>
    public class IOServerApplet : ServerApplet, IIOCommand, IIoDevCommand
    {
        /// <summary>
        /// The devices.
        /// </summary>
        public IOModel IODevicesRoot { get; set; } = new IOModel();

        /// <summary>
        /// Saves the devices.
        /// </summary>
        public void SaveAll()
        {
            OnSave();
        }

        /// <summary>
        /// The number of data items of all devices.
        /// </summary>
        public int GetAllIOPoints()
        {
            return IODevicesRoot.Devices.Sum(d => d.IoDataItems.Count);
        }

        /// <summary>
        /// The number of data items counted against the licence (every item of every device).
        /// </summary>
        public int GetChargeIOPoints()
        {
            return GetAllIOPoints();
        }

        /// <summary>
        /// Links each data item back to its device once read.
        /// </summary>
        protected internal override void OnLoaded()
        {
            foreach (var device in IODevicesRoot.Devices)
            {
                foreach (var item in device.IoDataItems)
                {
                    item.ParentIoDevice = device;
                }
            }
        }
    }

    /// <summary>
    /// The devices of the IO part (the runtime object "IO" of a project).
    /// </summary>
    public class IOModel
    {
        /// <summary>
        /// The devices.
        /// </summary>
        public List<IODevice> Devices { get; set; } = new List<IODevice>();
    }

    /// <summary>
    /// A device (a PLC, a card...) and the data items read from it.
    /// </summary>
    public class IODevice
    {
        /// <summary>
        /// The device's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The data items (tags) of the device.
        /// </summary>
        public List<IODataItem> IoDataItems { get; set; } = new List<IODataItem>();
    }

    /// <summary>
    /// A data item (tag) of a device.
    /// </summary>
    public class IODataItem
    {
        /// <summary>
        /// The item's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The device the item belongs to.
        /// </summary>
        [JsonIgnore]
        public IODevice ParentIoDevice { get; set; }

        /// <summary>
        /// The item's address in the device.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// The variable the item's value goes to (its absolute path).
        /// </summary>
        public string VariablePath { get; set; }

        /// <summary>
        /// The item's description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The highest raw value the device gives (the top of the scaling range).
        /// </summary>
        public double MeasureHigh { get; set; }

        /// <summary>
        /// How often the item is read, in milliseconds.
        /// </summary>
        public int ScanTime { get; set; }

        /// <summary>
        /// Read and write (0), read only (1) or write only (2).
        /// </summary>
        public int ReadWriteType { get; set; }

        /// <summary>
        /// No conversion (0), linear (1) or square (2) of the raw value.
        /// </summary>
        public int DataConversionTypeInt { get; set; }
    }
}
