/*
 * Exposes device-control and local network helper operations as [ScriptVisible] methods. Each
 * method hands its arguments, unchanged and in the same order, to the IoServiceApplet given to the
 * constructor and returns that applet's result as is. The only state kept is that applet
 * reference, so the applet alone decides what status codes, error text and success flags mean.
 * This class adds no validation, conversion or error handling, and any exception the applet throws
 * reaches the caller.
 */
using DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.IO
{
    public class IoCommand
    {
        /// <summary>
        /// Assigned once in the constructor and never reassigned. There is no null check, so a null
        /// applet only surfaces as a NullReferenceException on the first method call.
        /// </summary>
        readonly IoServiceApplet _applet;
        public IoCommand(IoServiceApplet applet)
        {
            _applet = applet;
        }
        /// <summary>
        /// 停止指定的设备
        /// </summary>
        [ScriptVisible]
        public int StopDevice(string deviceName)
        {
            // The int result is the applet's own return code, passed through without
            // interpretation. StartDevice, SetDeviceStatus and ReStart work the same way.
            return _applet.StopDevice(deviceName);
        }
        /// <summary>
        /// 启动指定的设备
        /// </summary>
        [ScriptVisible]
        public int StartDevice(string deviceName)
        {
            return _applet.StartDevice(deviceName);
        }
        /// <summary>
        /// 停止相同驱动程序的所有设备
        /// </summary>
        [ScriptVisible]
        public void StopAllDevicesByDriver(string driverName)
        {
            // Returns nothing, so a caller gets no per-device outcome from this call or from
            // StartAllDevicesByDriver.
            _applet.StopAllDevicesByDriver(driverName);
        }
        /// <summary>
        /// 启动相同驱动程序的所有设备
        /// </summary>
        [ScriptVisible]
        public void StartAllDevicesByDriver(string driverName)
        {
            _applet.StartAllDevicesByDriver(driverName);
        }
        /// <summary>
        /// 获取当前设备状态
        /// </summary>
        [ScriptVisible]
        public int GetDeviceStatus(string deviceName)
        {
            return _applet.GetDeviceStatus(deviceName);
        }

        /// <summary>
        /// 开启或关闭设备
        /// </summary>
        [ScriptVisible]
        public int SetDeviceStatus(string deviceName,int status)
        {
            // status is not range-checked here; any int value is forwarded.
            return _applet.SetDeviceStatus(deviceName, status);
        }
        /// <summary>
        /// 获取设备上一次连接成功的时间
        /// </summary>
        [ScriptVisible]
        public string GetDeviceConnectLastTime(string deviceName)
        {
            return _applet.GetDeviceConnectLastTime(deviceName);
        }
        /// <summary>
        /// 获取设备连接参数
        /// </summary>
        [ScriptVisible]
        public string GetDeviceConnectPara(string deviceName)
        {
            return _applet.GetDeviceConnectPara(deviceName);
        }
        /// <summary>
        /// 获取设备上次断开时间
        /// </summary>
        [ScriptVisible]
        public string GetDeviceDisconnectLastTime(string deviceName)
        {
            return _applet.GetDeviceDisconnectLastTime(deviceName);
        }

        /// <summary>
        /// 返回指定ItemID相关联的Address属性值 
        /// </summary>
        [ScriptVisible]
        public string GetItemAddress(string deviceName, string addressName)
        {
            // Both names go straight to the applet, which does the item lookup within the device.
            return _applet.GetItemAddress(deviceName, addressName);
        }
        /// <summary>
        /// 获取上一次的错误信息
        /// </summary>
        [ScriptVisible]
        public string GetLastError()
        {
            return _applet.GetLastError();
        }
        /// <summary>
        /// 获取本机IP 
        /// </summary>
        [ScriptVisible]
        public string GetLocalIP()
        {
            return _applet.GetLocalIP();
        }
        /// <summary>
        ///  获取本机局域网IP
        /// </summary>
        [ScriptVisible]
        public string[] GetLocalLansIP()
        {
            // Returns whatever the applet returns; the array is not copied or filtered at this
            // layer.
            return _applet.GetLocalLansIP();
        }
        /// <summary>
        /// 根据IP获取物理地址  
        /// </summary>
        [ScriptVisible]
        public string GetMacAddress(string ip)
        {
            // The IP and MAC helpers take no device name but are served by the same applet.
            return _applet.GetMacAddress(ip);
        }
        /// <summary>
        /// 获取设备扫描时间
        /// </summary>
        [ScriptVisible]
        public string GetScanDeviceSpendTime(string deviceName)
        {
            return _applet.GetScanDeviceSpendTime(deviceName);
        }
        /// <summary>
        /// 重启设备
        /// </summary>
        [ScriptVisible]
        public int ReStart(string deviceName)
        {
            return _applet.ReStart(deviceName);
        }
        /// <summary>
        /// 设置串口设备的波特率
        /// </summary>
        [ScriptVisible]
        public bool SetDeviceCOMBaudRate(string deviceName, string baudRate)
        {
            // The baud rate here, and the COM port, IP and socket port in the following setters,
            // are all passed as strings. Any parsing, and the meaning of the bool result, belong
            // to the applet.
            return _applet.SetDeviceCOMBaudRate(deviceName, baudRate);
        }

        /// <summary>
        /// 设置设备COM口通讯端口
        /// </summary>
        [ScriptVisible]
        public bool SetDeviceCOMPort(string deviceName, string comPort)
        {
            return _applet.SetDeviceCOMPort(deviceName, comPort);
        }
        /// <summary>
        /// 设置设备SocketTCP通讯IP
        /// </summary>
        [ScriptVisible]
        public bool SetDeviceSocketIP(string deviceName, string ip)
        {
            return _applet.SetDeviceSocketIP(deviceName, ip);
        }
        /// <summary>
        /// 设置设备SocketTCP通讯端口
        /// </summary>
        [ScriptVisible]
        public bool SetDeviceSocketPort(string deviceName, string port)
        {
            return _applet.SetDeviceSocketPort(deviceName, port);
        }

        /// <summary>
        /// 将本地文件写入指定Socket设备的远程IP和文件路径
        /// </summary>
        [ScriptVisible]
        public bool WriteRemoteFile(string localPathFile,string deviceName,string remoteIP,int port,string remoteFilePath,int timeOutSeconds)
        {
            // All six arguments, including timeOutSeconds, are forwarded untouched; this layer
            // applies no default or limit to the timeout.
            return _applet.WriteRemoteFile(localPathFile, deviceName, remoteIP, port, remoteFilePath, timeOutSeconds);
        }
        /// <summary>
        /// 从指定Socket设备的远程IP和文件路径读取文件保存到本地
        /// </summary>
        [ScriptVisible]
        public bool ReadRemoteFile(string localPath, bool IsReplaceFile, string deviceName, string remoteIP, int port, string remoteFilePath,int timeOutSeconds, bool isDeleteFileReadFinish)
        {
            // Eight arguments are forwarded in declaration order; IsReplaceFile and
            // isDeleteFileReadFinish are interpreted only by the applet.
            return _applet.ReadRemoteFile(localPath,IsReplaceFile, deviceName, remoteIP, port, remoteFilePath,timeOutSeconds, isDeleteFileReadFinish);
        }

    }
}
