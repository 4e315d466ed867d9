/*
 * Plain data holders for the HMI client, with no logic beyond one constructor. ProjectConfigInfo
 * bundles a ProjectInfo and an HmiInfo so a single object carries both configuration sections.
 * DicItem and SubscibeItem record a message or subscription number together with the object paths
 * it covers. VariableScribleItem, VariableValueInfo, DataValueItem and WindowPathItem each pair a
 * path or name with a value, a time, a property name or a list of paths. Every member is an
 * auto-property, so reference-typed members stay null until a caller assigns them.
 */
using DIAView.Common.GlobalStyleParameters;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Media;

namespace LantaDex.HMI.ClientService.Model
{
    /// <summary>
    /// 客户端消息推送类
    /// </summary>
    [Serializable]
    public class DicItem
	{
        /// <summary>
        /// 消息序号
        /// </summary>
        internal uint ID { get; set; }
        /// <summary>
        /// 对象路径数组
        /// </summary>
        internal string[] paths { get; set; }
	}

    /// <summary>
    /// Either section may be null until it is assigned; nothing here builds them.
    /// </summary>
    public class ProjectConfigInfo 
    {
        /// <summary>
        /// 转换工程配置文件Project节点
        /// </summary>
        public ProjectInfo Project { get; set; }

        /// <summary>
        /// 转换工程配置文件HMI节点
        /// </summary>
        public HmiInfo HMI { get; set; }
    }

    

    /// <summary>
    /// Only stores flags and sizes; nothing here checks that combinations such as IsFull and
    /// ResizeAble agree.
    /// </summary>
    public class HmiInfo
    {
        /// <summary>
        /// 是否全屏
        /// </summary>
        public bool IsFull { get; set; }

        public bool ShieldKeyF11 { get; set; }

        public bool ResizeAble { get; set; }

        public bool IsAutoRun { get; set; }

        public bool AutoFitFullScreen { get; set; }

        public bool ShowMainMenu { get; set; }

        public bool ShowTitleBar { get; set; }

        /// <summary>
        /// Kept as a string; this class does not parse or validate it.
        /// </summary>
        public string HMIKeyboardSize { get; set; }

        public string HMIMouseStyle { get; set; }

        public bool ShieldAltF4 { get; set; }
        public bool ShieldSwitchKey { get; set; }
        public bool ShieldWin { get; set; }
        public bool ShowMaximizeButton { get; set; }
        public double MultiHeight { get; set; }

        public double MultiWidth { get; set; }

        /// <summary>
        /// Null until assigned, because no initializer creates the dictionary.
        /// </summary>
        public Dictionary<string, string> GraphicPages { get; set; }

        public Dictionary<string, string> StartPages { get; set; }

        public string HMIKeyboardStyle { get; set; }

        /// <summary>
        /// System.Windows.Media.Color is a struct, so an unset value is all channels zero, which is
        /// transparent black.
        /// </summary>
        public Color HMIScrollBarBackground { get; set; }

        public int HMIScrollBarWidth { get; set; }

        public Color HMIScrollBarThumbBackground { get; set; }

        public double HMIScrollBarThumbMinValue { get; set; }

        /// <summary>
        /// Enum type from DIAView.Common.GlobalStyleParameters; an unset value is the enum's zero
        /// member.
        /// </summary>
        public HMICalendarTimeSizeType HMICalendarTimeSize { get; set; }

        /// <summary>
        /// 是否已启用Windows登录保护
        /// </summary>
        public bool IsEnWinPerProtection { get; set; }

        /// <summary>
        /// 是否以模态方式打开对话框
        /// </summary>
        public bool IsDialogMode { get; set; }
    }

    /// <summary>
    /// Timeouts and retry counts are plain ints with no range checks, so zero or negative values
    /// pass through unchanged.
    /// </summary>
    public class ProjectInfo
    {
        /// <summary>
        /// 工程路径
        /// </summary>
        public string ProjectDirectory { get; set; }

        /// <summary>
        /// 工程文件
        /// </summary>
        public string ProjectFile { get; set; }

        /// <summary>
        /// 工程启动时间
        /// </summary>
        public DateTime ProjectStartTime { get; set; }

        /// <summary>
        /// 读取超时时间
        /// </summary>
        public int ReadTimeout { get; set; }

        /// <summary>
        /// 写入超时时间
        /// </summary>
        public int WriteTimeout { get; set; }

        /// <summary>
        /// 服务端程序版本
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 是否同步服务器时间，专门为HMI而设
        /// </summary>
        public bool IsSynServerTime { get; set; }

        /// <summary>
        /// 全局命令
        /// </summary>
        public string[] Commands { get; set; }

        /// <summary>
        /// 是否允许在后台运行
        /// </summary>
        public bool IsRunInbackground { get; set; }

        /// <summary>
        /// 是否禁止文件操作
        /// </summary>
        public bool IsForbitFileOperation { get; set; }

        /// <summary>
        /// 进度条图片路径
        /// </summary>
        public string LoadingImagePath { get; set; }

        /// <summary>
        /// 运行时图片路径
        /// </summary>
        public string RuntimeImagePath { get; set; }

        /// <summary>
        /// Hmi通信断线重试次数
        /// </summary>
        public int HmiConnRetry { get; set; }

        /// <summary>
        /// Hmi重连服务器延时
        /// Unit: Millisecond
        /// </summary>
        public int HmiReconnectDelay { get; set; }

        /// <summary>
        /// Hmi断线重连持续时间
        /// Unit: Hour
        /// </summary>
        public int HmiReconnectDuration { get; set; }

        /// <summary>
        /// 关闭电子签名确认方式
        /// </summary>
        public DIAView.ElectronicSignature.SignConfirmType SigSystemClose { get; set; }
    }

    /// <summary>
    /// Tracks one subscription: its number, whether it is the active one, and the paths it covers.
    /// </summary>
    internal class SubscibeItem
    {
        public SubscibeItem()
        {
            // Created here so callers can Add paths at once; the public setter can still replace
            // the bag, even with null.
            ObjectPaths = new ConcurrentBag<string>();
        }

        /// <summary>
        /// ConcurrentBag lets several threads add without locking, but it keeps no order and
        /// accepts duplicate paths.
        /// </summary>
        public ConcurrentBag<string> ObjectPaths { get; set; }

        /// <summary>
        /// 是否是当前订阅ID
        /// </summary>
        public bool IsCurrent { get; set; }

        /// <summary>
        /// 推送消息序号
        /// </summary>
        public uint SubscribeId { get; set; }
    }

    /// <summary>
    /// Holds the same three members as VariableValueInfo in a different order; the two are separate
    /// types and cannot be converted into each other.
    /// </summary>
    public class VariableScribleItem
    {
        public DateTime TriggerTime { get; set; }

        public string VariablePath { get; set; }

        public object Value { get; set; }


    }

    public class VariableValueInfo
    {
        public string VariablePath { get; set; }

        public DateTime TriggerTime { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Like ContentInfo, but it also names which property of the object the value belongs to.
    /// </summary>
    public class DataValueItem
    {
        public DataValueItem()
        {

        }
        /// <summary>
        /// 变量对象路径
        /// </summary>
        public string ObjectPath { get; set; }
        /// <summary>
        /// 变量实时值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 属性名称
        /// </summary>
        public string PropertyName { get; set; }
    }

    /// <summary>
    /// Paths is null until assigned, because no constructor creates the list.
    /// </summary>
    public class WindowPathItem
    {
        /// <summary>
        /// 窗体名称
        /// </summary>
        public string WindowName { get; set; }

        /// <summary>
        /// 窗体路径集合
        /// </summary>
        public List<string> Paths { get; set; }
    }

}
