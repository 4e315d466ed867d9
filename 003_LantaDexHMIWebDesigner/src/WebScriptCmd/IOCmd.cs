/*
 * Exposes device IO operations to the script engine: each public method carries a ScriptVisible
 * attribute with a description key and its signature written out as text. No method reads its
 * arguments or any shared state, so calls may come in any order and repeat without effect. String
 * queries return string.Empty, int commands return int.MinValue and bool setters return false,
 * whatever the input, null included. The signature text in each attribute is a plain string, so
 * renaming a parameter or changing a return type leaves it out of step unless it is edited
 * alongside.
 */
using DIAView.Common.Script;
using LantaDex.HMI.Core;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// WEB组态脚本--设备IO
    /// </summary>
    public class IOCmd
    {
        /// <summary>
        /// Does nothing; the class has no fields to set up.
        /// </summary>
        public IOCmd()
        {

        }

        /// <summary>
        /// 获取设备连接最后时间
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_GetDeviceConnectLastTime"
            , "string GetDeviceConnectLastTime(string deviceName)")]
        public string GetDeviceConnectLastTime(string deviceName)
        {
            // Returns string.Empty for any device name, null or unknown alike; no time value is
            // ever produced.
            return string.Empty;
        }

        /// <summary>
        /// 获取设备连接设置参数
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_GetDeviceConnectPara"
            , "string GetDeviceConnectPara(string deviceName)")]
        public string GetDeviceConnectPara(string deviceName)
        {
            // Returns string.Empty whatever the device name, so scripts get no connection
            // parameters back.
            return string.Empty;
        }

        /// <summary>
        /// 获取设备断开最后时间
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_GetDeviceDisconnectLastTime"
            , "string GetDeviceDisconnectLastTime(string deviceName)")]
        public string GetDeviceDisconnectLastTime(string deviceName)
        {
            // Same as the connect-time query: string.Empty for every input.
            return string.Empty;
        }

        /// <summary>
        /// 获取设备状态
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_GetDeviceStatus"
            , "int GetDeviceStatus(string deviceName)")]
        public int GetDeviceStatus(string deviceName)
        {
            // int.MinValue comes back for every device name; it is far from 0 or any small
            // positive value, so a script comparing the result with those never matches.
            return int.MinValue;
        }

        /// <summary>
        /// 获取设备下指定地址名称的IO地址
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <param name="addressName">地址名称</param>
        [ScriptVisible("ScriptDes_IOCmd_GetItemAddress"
            , "string GetItemAddress(string deviceName, string addressName)")]
        public string GetItemAddress(string deviceName, string addressName)
        {
            // Neither argument is read; string.Empty is returned for every device and address name
            // pair.
            return string.Empty;
        }

        /// <summary>
        /// 获取本机IP
        /// </summary>
        [ScriptVisible("ScriptDes_IOCmd_GetLocalIP"
            , "string GetLocalIP()")]
        public string GetLocalIP()
        {
            // Returns string.Empty on every call; no network interface is queried.
            return string.Empty;
        }

        /// <summary>
        /// 获取本机局域网IP
        /// </summary>
        [ScriptVisible("ScriptDes_IOCmd_GetLocalLansIP"
            , "string GetLocalLansIP()")]
        public string GetLocalLansIP()
        {
            // Like GetLocalIP, returns string.Empty without looking at any interface.
            return string.Empty;
        }

        /// <summary>
        /// 获取设备Mac地址
        /// </summary>
        [ScriptVisible("ScriptDes_IOCmd_GetMacAddress"
            , "string GetMacAddress(string ip)")]
        public string GetMacAddress(string ip)
        {
            // The ip argument is ignored; string.Empty is returned even for a well-formed address.
            return string.Empty;
        }

        /// <summary>
        /// 获取设备查找设备耗时
        /// </summary>
        [ScriptVisible("ScriptDes_IOCmd_GetScanDeviceSpendTime"
            , "string GetScanDeviceSpendTime(string deviceName)")]
        public string GetScanDeviceSpendTime(string deviceName)
        {
            // Returns string.Empty, never a duration, for any device name.
            return string.Empty;
        }

        /// <summary>
        /// 重启设备
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_ReStart"
            , "int ReStart(string deviceName)")]
        public int ReStart(string deviceName)
        {
            // Returns int.MinValue for every device name; no device is restarted.
            return int.MinValue;
        }

        /// <summary>
        /// 设置设备串口波特率
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <param name="baudRate">波特率</param>
        [ScriptVisible("ScriptDes_IOCmd_SetDeviceCOMBaudRate"
            , "bool SetDeviceCOMBaudRate(string deviceName, string baudRate)")]
        public bool SetDeviceCOMBaudRate(string deviceName, string baudRate)
        {
            // baudRate arrives as a string and is not parsed; false is returned for every input.
            return false;
        }

        /// <summary>
        /// 设置设备串口
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <param name="comport">串口号</param>
        [ScriptVisible("ScriptDes_IOCmd_SetDeviceCOMPort"
            , "bool SetDeviceCOMPort(string deviceName, string comport)")]
        public bool SetDeviceCOMPort(string deviceName, string comport)
        {
            // Returns false for every device and port string; no setting changes.
            return false;
        }

        /// <summary>
        /// 设置设备Socket IP
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <param name="ip">IP</param>
        [ScriptVisible("ScriptDes_IOCmd_SetDeviceSocketIP"
            , "bool SetDeviceSocketIP(string deviceName, string ip)")]
        public bool SetDeviceSocketIP(string deviceName, string ip)
        {
            // The ip string is neither checked nor stored; the result is always false.
            return false;
        }

        /// <summary>
        /// 设置设备Socket Port
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <param name="port">端口</param>
        [ScriptVisible("ScriptDes_IOCmd_SetDeviceSocketPort"
            , "bool SetDeviceSocketPort(string deviceName, string port)")]
        public bool SetDeviceSocketPort(string deviceName, string port)
        {
            // port is passed as a string and never parsed or range-checked; false comes back every
            // time.
            return false;
        }

        /// <summary>
        /// 启动设备
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_StartDevice"
            , "int StartDevice(string deviceName)")]
        public int StartDevice(string deviceName)
        {
            // Returns int.MinValue for every device name; nothing is started.
            return int.MinValue;
        }

        /// <summary>
        /// 停止设备
        /// </summary>
        /// <param name="deviceName">设备名</param>
        [ScriptVisible("ScriptDes_IOCmd_StopDevice"
            , "int StopDevice(string deviceName)")]
        public int StopDevice(string deviceName)
        {
            // Mirrors StartDevice: int.MinValue for any input, and no device state changes.
            return int.MinValue;
        }
    }
}
