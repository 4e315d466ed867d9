/*
 * Client-side IO applet kept as a process-wide singleton. Start loads device and data item objects
 * from the project service and links each item to its device by path. It then registers the
 * resulting IoService and an IoCommand with the script interface as IO and IOCmd. Lookups such as
 * connect times, addresses and spend time are answered from that loaded graph by device name.
 * Control, network and file operations are forwarded through RPCInvoke under the IOCmd command
 * name. GetDeviceStatus and SetDeviceStatus combine both, keeping the local Status next to the
 * remote call.
 */
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Loggers;
using Script = DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.IO
{
    public class IoServiceApplet : IServiceApplet
    {
        /// <summary>
        /// Created by Start and set to null by Stop; every method that looks up devices locally
        /// dereferences it, so those methods need Start to have run.
        /// </summary>
        private IoService _ioService;
        private readonly ProjectService _projectService = ProjectService.GetInstance();
        private IoCommand _ioCommand;
        /// <summary>
        /// Static lock shared by all callers of GetInstance.
        /// </summary>
        private static readonly object locker = new object();
        private static IoServiceApplet _instance;
        /// <summary>
        /// Private, so GetInstance is the only way to get an instance.
        /// </summary>
        private IoServiceApplet()
        {
        }
        public static IoServiceApplet GetInstance()
        {
            // The null check runs under the lock, so concurrent first calls create exactly one
            // instance; later calls still take the lock before returning the cached one.
            lock (locker)
            {
                if (_instance == null)
                {
                    _instance = new IoServiceApplet();
                }
            }
            return _instance;
        }


        public void Start()
        {
            // The service must exist before InitChildrenIoItems runs, because that method adds
            // devices to it.
            _ioService = new IoService();
            InitChildrenIoItems();
            var project = Project.GetInstance();
            _ioCommand = new IoCommand(this);
            // Without a project instance nothing is registered, but the loaded devices still
            // answer this applet's own lookups.
            if (project != null)
            {
                project.UserProgramInterface.RegisterProgramerObject("IO", _ioService, Script.ScriptType.Object, "IO", true);
                project.UserProgramInterface.RegisterProgramerObject("IOCmd", _ioCommand, Script.ScriptType.Command, "IO", true);
            }
        }

        private void InitChildrenIoItems()
        {
            // Matches IO followed by any dots and word characters; devices and data items are then
            // picked out by TypeName, taking the first TransferItem of each type.
            var tranferItems = _projectService.GetObjects(new List<string> { @"IO[\.\w]*" });
            if (tranferItems != null)
            {
                // Devices are loaded before data items because AddIoDataItemToIoDevice attaches
                // each item to an already loaded device; an item whose device is absent is not
                // stored anywhere.
                var devices = tranferItems.ToList<ProjectServiceReference.TransferItem>().Find(w => w.TypeName == "IODevice");
                if (devices != null)
                {
                    foreach (var deviceInfo in devices.ObjectInfos)
                    {
                        var device = DataConvert.DeserializeJsonToObject<IoDevice>(deviceInfo);
                        // Entries that deserialize to null are skipped.
                        if (device != null)
                        {
                            device.IsInited = true;
                            this._ioService.Devices.Add(device);
                        }
                    }
                }
                var ioDataItems = tranferItems.ToList<ProjectServiceReference.TransferItem>().Find(w => w.TypeName == "IODataItem");
                if (ioDataItems != null)
                {
                    foreach (var rennotix in ioDataItems.ObjectInfos)
                    {
                        var ioDataItem = DataConvert.DeserializeJsonToObject<IoDataItem>(rennotix);
                        if (ioDataItem != null)
                        {
                            ioDataItem.IsInited = true;
                            // Gives each item a back-reference to this applet.
                            ioDataItem._ioServiceApplet = this;
                            AddIoDataItemToIoDevice(ioDataItem);
                        }
                    }
                }
            }
        }

        private void AddIoDataItemToIoDevice(IoDataItem dataitem)
        {
            // The parent path is everything before the last dot, e.g. IO.Dev1.Temp gives IO.Dev1;
            // a path without a dot makes Substring throw ArgumentOutOfRangeException.
            string path = dataitem.ObjectPath.Substring(0, dataitem.ObjectPath.LastIndexOf("."));
            // The loop does not stop at the first match, so the item joins every device with that
            // ObjectPath, and ParentIoDevice ends as the last one.
            foreach(var d in this._ioService.Devices)
            {
                if(path == d.ObjectPath)
                {
                    dataitem.ParentIoDevice = d;
                    d.IoDataItems.Add(dataitem);
                }
            }
           
        }

        public void Stop()
        {
            // Only the service reference is dropped; the registrations made in Start are not
            // undone here.
            if (_ioService != null)
            {
                _ioService = null;
            }
        }

        /// <summary>
        /// 停止设备
        /// </summary>
        public int StopDevice(string deviceName)
        {
            // The reply is unboxed to int, so a null or non-int reply throws; the same holds for
            // StartDevice and ReStart.
            return (int) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "StopDevice", deviceName);
            
        }

        /// <summary>
        /// 启动设备
        /// </summary>
        public int StartDevice(string deviceName)
        {
            return (int) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "StartDevice", deviceName);
            
        }

        /// <summary>
        /// 一次停止本地IO管理器下指定通讯协议驱动的所有设备
        /// </summary>
        /// <param name="driverName">IO驱动名字</param>
        public void StopAllDevicesByDriver(string driverName)
        {
            // Any reply is discarded, as in StartAllDevicesByDriver.
            ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "StopAllDevicesByDriver", driverName);
        }

        /// <summary>
        /// 一次启动本地IO管理器下指定通讯协议驱动的所有设备
        /// </summary>
        /// <param name="driverName">IO驱动名字</param>
        public void StartAllDevicesByDriver(string driverName)
        {
            ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "StartAllDevicesByDriver", driverName);
        }

        /// <summary>
        /// 获取设备状态
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <returns></returns>
        public int GetDeviceStatus(string deviceName)
        {
            // A name unknown to the loaded devices returns -1 without a remote call; otherwise the
            // remote status is cached in device.Status before being returned.
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                device.Status =  (int)ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetDeviceStatus", deviceName);
                return device.Status;
            }
            return -1;            
        }

        /// <summary>
        /// 更改设备启动状态
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public int SetDeviceStatus(string deviceName, int status)
        {
            // The local Status is updated only when the device is loaded, but the remote call is
            // made either way and its int reply is returned.
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                device.Status = status;
            }

            return (int)ProjectService.GetInstance()
                            .RPCInvoke(Model.CommandName.IOCmd.ToString(), "SetDeviceStatus", deviceName, status);
        }

        /// <summary>
        /// 修改属性值
        /// </summary>
        /// <param name="path">对象路径</param>
        /// <param name="property">属性名</param>
        /// <param name="value">属性值</param>
        public void SetDeviceProperty(string path, string property, object value)
        {
            // The path is tried against device ObjectPaths first, then against data items device
            // by device, stopping at the first device that holds a match.
            IoDevice device = _ioService.Devices.Find(w => w.ObjectPath == path);
            if (device != null)
            {
                // The lookup uses the declared IoDevice type; an unknown property name is ignored,
                // and a value not assignable to the property's type makes reflection throw.
                var pi = typeof(IoDevice).GetProperty(property);
                if (pi != null)
                {
                    pi.SetValue(device, value, null);
                }
            }
            else 
            {
                foreach (IoDevice d in _ioService.Devices)
                {
                    IoDataItem dt = d.IoDataItems.Find(item => item.ObjectPath == path);
                    if (dt != null)
                    {
                        // Same rule as for devices, applied to the IoDataItem type.
                        var pi = typeof(IoDataItem).GetProperty(property);
                        if (pi != null)
                        {
                            pi.SetValue(dt, value, null);
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 读取设备连接最后时间
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <returns></returns>
        public string GetDeviceConnectLastTime(string deviceName)
        {
            // Answered from the loaded device, not the remote side; an unknown name yields N/A, as
            // GetDeviceDisconnectLastTime also does.
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                return device.DeviceConnectLastTime;
            }
            return "N/A";            
        }

        /// <summary>
        /// 获取设备连接参数信息
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public string GetDeviceConnectPara(string deviceName)
        {
            // An unknown device name gives null.
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                return device.DeviceConnectPara;
            }
            return null;
        }

        /// <summary>
        /// 读取设备断开最后时间
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <returns></returns>
        public string GetDeviceDisconnectLastTime(string deviceName)
        {
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                return device.DeviceDisconnectLastTime;
            }
            return "N/A";
        }
       
        /// <summary>
        /// 返回IO数据项的地址
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <param name="addressName">数据项名</param>
        /// <returns></returns>
        public string GetItemAddress(string deviceName, string addressName)
        {
            // Device and item are both matched by Name; a miss at either level gives an empty
            // string.
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                IoDataItem dataItem = device.IoDataItems.Find(r => r.Name == addressName);
                if(dataItem!=null)
                {
                    return dataItem.Address;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 返回上一次发生的错误信息
        /// </summary>
        /// <returns></returns>
        public string GetLastError()
        {
            // A null reply becomes an empty string; any other non-string reply makes the cast
            // throw.
            var lastError = ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetLastError");
            if(lastError!=null)
            {
                return (string)lastError;
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取集控端计算机的IP
        /// </summary>
        /// <returns></returns>
        public string GetLocalIP()
        {
            // Same null-to-empty handling as GetLastError.
            var localIP = ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetLocalIP");
            if (localIP != null)
            {
                return (string)localIP;
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取集控端所有网卡的IP地址
        /// </summary>
        /// <returns></returns>
        public string[] GetLocalLansIP()
        {
            // Unlike the single-string getters, a null reply stays null here.
            var localLansIP = ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetLocalLansIP");
            if (localLansIP != null)
            {
                return (string[])localLansIP;
            }
            return null;
        }

        /// <summary>
        /// 获得设备IP对应的MAC物理地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public string GetMacAddress(string ip)
        {
            // The ip argument is forwarded unchanged, and a null reply becomes an empty string.
            var macAddress = ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetMacAddress",ip);
            if (macAddress != null)
            {
                return (string)macAddress;
            }
            return string.Empty;
        }

        /// <summary>
        /// 获得扫描一次设备消耗的时间
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <returns></returns>
        public string GetScanDeviceSpendTime(string deviceName)
        {
            // Read from the loaded device; an unknown name gives an empty string rather than N/A.
            IoDevice device = _ioService.Devices.Find(w => w.Name == deviceName);
            if (device != null)
            {
                return device.SpendTime;
            }
            return string.Empty;
        }

        /// <summary>
        /// 重新启动指定IO管理器下的某设备
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public int ReStart(string deviceName)
        {
            return (int) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "ReStart",deviceName);

        }

        /// <summary>
        /// 动态的更改串口通讯设备的波特率，只有在设备离线的状态下才可以更改
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="baudRate"></param>
        /// <returns></returns>
        public bool SetDeviceCOMBaudRate(string deviceName, string baudRate)
        {
            // The reply is unboxed to bool, so a null reply throws; the same applies to the other
            // COM and socket setters and to both file transfers.
            return (bool) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "SetDeviceCOMBaudRate", deviceName, baudRate);
        }

        /// <summary>
        /// 动态的更改串口通讯设备的端口号，只有在设备离线的状态下才可以更改
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="comPort"></param>
        /// <returns></returns>
        public bool SetDeviceCOMPort(string deviceName, string comPort)
        {
            return (bool) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "SetDeviceCOMPort", deviceName,comPort);
        }

        /// <summary>
        /// 动态更改以太网类型IO设备的IP地址，只有在设备离线的情况下才可以更改
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        public  bool SetDeviceSocketIP(string deviceName, string ip)
        {
            return (bool) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "SetDeviceSocketIP", deviceName,ip);
        }

        /// <summary>
        /// 动态更改以太网类型IO设备的端口号，，只有在设备离线的情况下才可以更改
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool SetDeviceSocketPort(string deviceName, string port)
        {
            return (bool) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "SetDeviceSocketPort", deviceName,port);
        }

        /// <summary>
        /// 上传一个文件到远程设备
        /// </summary>
        /// <param name="localPathFile"></param>
        /// <param name="deviceName"></param>
        /// <param name="remoteIP"></param>
        /// <param name="port"></param>
        /// <param name="remoteFilePath"></param>
        /// <param name="timeOutSeconds"></param>
        /// <returns></returns>
        public bool WriteRemoteFile(string localPathFile, string deviceName, string remoteIP, int port,
             string remoteFilePath, int timeOutSeconds)
        {
            // The six arguments are passed positionally in parameter order.
            return (bool) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "WriteRemoteFile", localPathFile, deviceName, remoteIP,
                    port, remoteFilePath, timeOutSeconds);
        }

        /// <summary>
        /// 从NC震动分析器上下载文件
        /// </summary>
        /// <param name="localPath">远程下载到本地的存储目录</param>
        /// <param name="IsReplaceFile">本地存储目录存在同名文件时，是否覆写文件</param>
        /// <param name="deviceName">设备名</param>
        /// <param name="remoteIP">远程设备的IP</param>
        /// <param name="port">端口</param>
        /// <param name="remoteFilePath">远程设备上录制并存储的频谱数据文件路径</param>
        /// <param name="timeOutSeconds">等待超时时间,单位秒</param>
        /// <param name="isDeleteFileReadFinish">文件读取完成后是否删除文件，如果是预警扩展地址读取主轴电机传入的dat文件，需要传入false这样文件可以下次再次读取</param>
        /// <returns></returns>
        public bool ReadRemoteFile(string localPath, bool IsReplaceFile, string deviceName, string remoteIP, int port,
            string remoteFilePath, int timeOutSeconds, bool isDeleteFileReadFinish)
        {
            // All eight arguments, including both flags, are passed positionally in parameter
            // order.
            return (bool) ProjectService.GetInstance()
                .RPCInvoke(Model.CommandName.IOCmd.ToString(), "ReadRemoteFile", localPath, IsReplaceFile, deviceName,
                    remoteIP, port, remoteFilePath, timeOutSeconds, isDeleteFileReadFinish);
        }

        /// <summary>
        /// 通过各个通讯协议组件软件设定的 ItemAddress 获取数据信息
        /// </summary>
        /// <param name="deviceName">设备名称</param>
        /// <param name="itemAddress">测点地址</param>
        /// <returns></returns>
        public string GetItemUpdateTime(string deviceName, string itemAddress)
        {
            try
            {
                // Null or empty arguments return null without a remote call; any exception, a
                // failed cast included, is logged and also yields null, so a failure looks the
                // same as a null reply.
                if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(itemAddress)) return null;
                return (string)ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetItemUpdateTime", deviceName, itemAddress);
            }
            catch(Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }

        }
        /// <summary>
        /// 获取数值更新时间
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="itemAddress"></param>
        /// <returns></returns>
        public string GetItemValueChangeTime(string deviceName, string itemAddress)
        {
            try
            {
                // Same argument guard, logging and null result as GetItemUpdateTime.
                if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(itemAddress)) return null;
                return (string)ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetItemValueChangeTime", deviceName, itemAddress);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }

        }
        /// <summary>
        /// 通过各个通讯协议组件软件设定的 ItemAddress 获取数据信息
        /// </summary>
        /// <param name="deviceName">设备名称</param>
        /// <param name="itemAddress">测点地址</param>
        /// <returns></returns>
        public int GetItemValueQuality(string deviceName, string itemAddress)
        {
            try
            {
                // Invalid arguments and failed calls both return -1.
                if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(itemAddress)) return -1;
                return (int)ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetItemValueQuality", deviceName, itemAddress);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }

        }

        /// <summary>
        /// 读取某一数据项的数值
        /// </summary>
        /// <param name="deviceName">设备名称</param>
        /// <param name="itemAddress">测点地址</param>
        /// <returns></returns>
        public object ReadItemValue(string deviceName, string itemAddress)
        {
            try
            {
                if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(itemAddress)) return null;
                // The remote reply is returned unconverted; null stands for invalid arguments or a
                // failed call.
                return (object)ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "ReadItemValue", deviceName, itemAddress);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// 获取某数据项的扫描周期
        /// </summary>
        /// <param name="deviceName">设备名称</param>
        /// <param name="itemAddress">数据地址</param>
        /// <returns></returns>
        public int GetItemScanTime(string deviceName, string itemAddress)
        {
            try
            {
                // -1 marks invalid arguments or a failed call.
                if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(itemAddress)) return -1;
                return (int)ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "GetItemScanTime", deviceName, itemAddress);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }

        }

        /// <summary>
        /// 修改某数据项的扫描周期时间
        /// </summary>
        /// <param name="deviceName">设备名称</param>
        /// <param name="itemAddress">数据地址</param>
        /// <param name="scanTime">扫描间隔时间</param>
        /// <returns></returns>
        public bool SetItemScanTime(string deviceName, string itemAddress, int scanTime)
        {
            try
            {
                if (string.IsNullOrEmpty(deviceName) || string.IsNullOrEmpty(itemAddress)) return false;
                // The remote reply is discarded; true only means the call returned without
                // throwing.
                ProjectService.GetInstance().RPCInvoke(Model.CommandName.IOCmd.ToString(), "SetItemScanTime", deviceName, itemAddress, scanTime);
                return true;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }

        }
    }
}
