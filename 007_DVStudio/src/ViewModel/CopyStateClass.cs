/*
 * Holds, in one shared instance, a flag for each kind of item currently copied or cut in the
 * studio, plus the XML text and device object of a copied IO configuration package. Each property
 * setter compares the new value with the stored one and raises PropertyChanged only on a real
 * change, so bindings see one notification per transition. ResetStates clears a set of these flags
 * through those setters.
 */
using Delta.Windows.ControlCommon;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// 此类用来标识复制或剪切状态
    /// 除了作用于复制功能外还用于剪切
    /// </summary>
    public class CopyStateClass : NotificationObject
    {
        #region Field

        /// <summary>
        /// Backing fields start false or null, so nothing counts as copied until a setter changes
        /// it.
        /// </summary>
        private bool _windowState = false;
        private bool _reportCopyState = false;
        private bool _varState = false;
        private bool _recipeCopyState = false;
        private bool _operationVarState = false;
        private bool _ioCopyState = false;
        private string _ioCopyStr = null;
        /// <summary>
        /// Device object of the copied IO package, kept alongside its XML in IOCopyStr.
        /// </summary>
        private DIAView.IO.FrameRun.IODevice _ioCopyDevice = null;
        private bool _webWindowState = false;
        private bool _mqttClientCopyState = false;
        private bool _structTypeCopyState = false;
        private bool _fptCopyState = false;
        #endregion

        #region Class
        /// <summary>
        /// The constructor is private, so the only instance is Instance, created once when the type
        /// is initialized.
        /// </summary>
        private CopyStateClass()
        {
        }
        #endregion
        /// <summary>
        /// A flag set through this instance is visible to any code that reads Instance.
        /// </summary>
        public static readonly CopyStateClass Instance = new CopyStateClass();

        #region Property
        /// <summary>
        /// WindowsHMI复制状态
        /// </summary>
        public bool WindowCopyState
        {
            get { return _windowState; }
            set
            {
                // Equal values return early, so assigning the same state twice raises no
                // PropertyChanged.
                if (_windowState == value)
                    return;
                _windowState = value;
                RaisePropertyChanged("WindowCopyState");
            }
        }

        /// <summary>
        /// Report复制状态
        /// </summary>
        public bool ReportCopyState
        {
            get { return _reportCopyState; }
            set
            {
                if (_reportCopyState == value)
                    return;
                _reportCopyState = value;
                RaisePropertyChanged("ReportCopyState");
            }
        }

        /// <summary>
        /// 变量复制状态
        /// </summary>
        public bool VarCopyState
        {
            get { return _varState; }
            set
            {
                if (_varState == value)
                    return;
                _varState = value;
                RaisePropertyChanged("VarCopyState");
            }
        }

        /// <summary>
        /// 配方复制状态
        /// </summary>
        public bool RecipeCopyState
        {
            get { return _recipeCopyState; }
            set
            {
                if (_recipeCopyState == value)
                    return;
                _recipeCopyState = value;
                RaisePropertyChanged("RecipeCopyState");
            }
        }

        /// <summary>
        /// 成组变量复制状态
        /// </summary>
        public bool OperationVarCopyState
        {
            get { return _operationVarState; }
            set
            {
                if (_operationVarState == value)
                    return;
                _operationVarState = value;
                RaisePropertyChanged("OperationVarCopyState");
            }
        }

        /// <summary>
        /// IO配置包复制状态
        /// </summary>
        public bool IOCopyState
        {
            get { return _ioCopyState; }
            set
            {
                if (_ioCopyState == value)
                    return;
                _ioCopyState = value;
                RaisePropertyChanged("IOCopyState");
            }
        }

        /// <summary>
        /// IO配置包Xml字符串
        /// </summary>
        public string IOCopyStr
        {
            get { return _ioCopyStr; }
            set
            {
                // Strings compare by value here, so assigning an equal XML string raises no
                // notification.
                if (_ioCopyStr == value)
                    return;
                _ioCopyStr = value;
                RaisePropertyChanged("IOCopyStr");
            }
        }

        /// <summary>
        /// IO配置包
        /// </summary>
        public DIAView.IO.FrameRun.IODevice IOCopyDevice
        {
            get { return _ioCopyDevice; }
            set
            {
                if (_ioCopyDevice == value)
                    return;
                _ioCopyDevice = value;
                RaisePropertyChanged("IOCopyDevice");
            }
        }

        /// <summary>
        /// WebHMI窗口复制状态
        /// </summary>
        public bool WebWindowCopyState
        {
            get { return _webWindowState; }
            set
            {
                if (_webWindowState == value)
                    return;
                _webWindowState = value;
                RaisePropertyChanged("WebWindowCopyState");
            }
        }

        /// <summary>
        /// Mqtt对象
        /// </summary>
        public bool MqttClientCopyState { get { return _mqttClientCopyState; } set { if (_mqttClientCopyState != value) { _mqttClientCopyState = value; RaisePropertyChanged("MqttClientCopyState"); } } }

        /// <summary>
        /// 结构体类型复制状态
        /// </summary>
        public bool StructTypeCopyState { get { return _structTypeCopyState; } set { if (_structTypeCopyState != value) { _structTypeCopyState = value; RaisePropertyChanged("StructTypeCopyState"); } } }
        /// <summary>
        /// 面板复制状态
        /// </summary>
        public bool FaceplateCopyState
        {
            get { return _fptCopyState; }
            set
            {
                // Same change check as the other setters, written with the inequality first.
                if (value != _fptCopyState)
                {
                    _fptCopyState = value;
                    RaisePropertyChanged("FaceplateCopyState");
                }
            }
        }

        #endregion
        #region Function
        /// <summary>
        /// 重置状态
        /// </summary>
        public void ResetStates()
        {
            // Sets eight flags to false through their setters, so only those that were true raise
            // PropertyChanged. RecipeCopyState, FaceplateCopyState, IOCopyStr and IOCopyDevice are
            // not assigned here.
            WindowCopyState = false;
            VarCopyState = false;
            ReportCopyState = false;
            OperationVarCopyState = false;
            IOCopyState = false;
            WebWindowCopyState = false;
            MqttClientCopyState = false;
            StructTypeCopyState = false;
        }
        #endregion
    }
}
