/*
 * Backs an editing dialog for one MQTT client profile: broker connection, publishing, credentials
 * and SSL file settings. Most property setters drop values that fail a range or name check,
 * keeping the old value and raising no change notice. Commands generate a client id, browse for
 * SSL files, test the connection, save and cancel. Save hands this object to the config service,
 * which adds or updates it depending on IsAddMode, then asks the host to close. The connection
 * test runs on a pool thread and uses the parent window's dispatcher for UI updates, while
 * IsProcessing keeps Save and the test disabled.
 */
using LantaDex.RTDB.Config.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DIAView.Common.DataMember;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Remoting.Mqtt.Service;
using SCADA.RTDB.Model.Remoting.MQTT;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel
{
    public class MqttClientConfigViewModel : NotificationObjectWithErrorInfo
    {
        public Func<MqttClientConfigViewModel, bool> OnSave;
        /// <summary>
        /// Invoked with CloseWindowReasonCode.Save after a successful save and with
        /// CloseWindowReasonCode.Cancel on cancel; if no host has set it, nothing closes.
        /// </summary>
        public CloseWindowFunction RequsetClose;

        /// <summary>
        /// Tab indexes for SelectedTabItemPageIndex; topic validation failures switch to the basic
        /// page so the offending field is visible.
        /// </summary>
        private const int BASIC_CONFIG_PAGE_INDEX = 0;
        private const int ADVANCE_CONFIG_PAGE_INDEX = 1;

        private MqttDataConfigService _configService;

        #region Binding data
        /// <summary>
        /// True while a save or connection test runs, and read by CanSave and CanConnetTest. As a
        /// plain field it raises no notice, so button state depends on WPF re-querying CanExecute,
        /// which ConnectToBroker forces in its finally block.
        /// </summary>
        private bool IsProcessing = false;

        /// <summary>
        /// Chooses between AddClient and UpdateClientConnectConfig in Save.
        /// </summary>
        public bool IsAddMode { get; set; } = false;

        private int _selectedTabItemPageIndex = BASIC_CONFIG_PAGE_INDEX;
        public int SelectedTabItemPageIndex
        {
            get => _selectedTabItemPageIndex;
            set
            {
                if (_selectedTabItemPageIndex == value)
                {
                    return;
                }
                _selectedTabItemPageIndex = value;
                RaisePropertyChanged("SelectedTabItemPageIndex");
            }
        }

        private string _message;
        /// <summary>
        /// Status text shown during the connection test: set to Resource.Connecting when it starts
        /// and cleared to an empty string when it ends.
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                if (_message != value)
                {
                    _message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }

        private string _profileName;
        [Required]
        public string ProfileName
        {
            get => _profileName;
            set
            {
                if (_profileName != value)
                {
                    // The value is stored only if OnClientNameChanged accepts it, so an invalid
                    // name leaves the previous name in place.
                    OnClientNameChanged(value);
                }
            }
        }
        private void OnClientNameChanged(string newName)
        {
            // A name failing IsValidIdentifierName is discarded without an error or change notice.
            if (!NameValidationHelper.IsValidIdentifierName(newName))
            {
                return;
            }
            _profileName = newName;
            RaisePropertyChanged("ProfileName");
        }

        private bool _enable;
        public bool Enable
        {
            get => _enable;
            set
            {
                if (_enable == value)
                {
                    return;
                }
                _enable = value;
                RaisePropertyChanged("Enable");
            }
        }

        private string _brokerAddress;
        [Required]
        public string BrokerAddress
        {
            get => _brokerAddress;
            set
            {
                if (_brokerAddress == value)
                {
                    return;
                }
                // Rejects whitespace-only input, but an accepted value is stored untrimmed, so "
                // host " keeps its spaces.
                if (string.IsNullOrEmpty(value.Trim()))
                {
                    return;
                }
                _brokerAddress = value;
                RaisePropertyChanged("BrokerAddress");
            }
        }

        private int _brokerPort;
        public int BrokerPort
        {
            get => _brokerPort;
            set
            {
                if (_brokerPort == value)
                {
                    return;
                }
                // Zero and negative ports are ignored; there is no upper bound here, so 70000
                // would be stored.
                if (value <= 0)
                {
                    return;
                }

                _brokerPort = value;
                RaisePropertyChanged("BrokerPort");
            }
        }

        private string _clientId;
        public string ClientId
        {
            get => _clientId;
            set
            {
                if (_clientId == value)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value.Trim()))
                {
                    return;
                }
                _clientId = value;
                RaisePropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// Seconds by default of 5; values outside 1 to 3600 are ignored, e.g. 0 or 3601 leave the
        /// current value.
        /// </summary>
        private int _connectTimeout = 5;
        public int ConnectTimeout
        {
            get => _connectTimeout;
            set
            {
                if (_connectTimeout == value)
                {
                    return;
                }
                if (value < 1 || value > 3600)
                {
                    return;
                }
                _connectTimeout = value;
                RaisePropertyChanged("ConnectTimeout");
            }
        }

        /// <summary>
        /// Defaults to 60 and accepts 1 to ushort.MaxValue (65535), so the value always fits an
        /// unsigned 16-bit field.
        /// </summary>
        private int _keepAlive = 60;
        public int KeepAlive
        {
            get => _keepAlive;
            set
            {
                if (_keepAlive == value)
                {
                    return;
                }
                if (value <= 0 || value > ushort.MaxValue)
                {
                    return;
                }

                _keepAlive = value;
                RaisePropertyChanged("KeepAlive");
            }
        }

        private bool _cleanSession = false;
        public bool CleanSession
        {
            get => _cleanSession;
            set
            {
                if (_cleanSession == value)
                {
                    return;
                }

                _cleanSession = value;
                RaisePropertyChanged("CleanSession");
            }
        }

        /// <summary>
        /// Copied into MqttConnectOption.MqttVersion for the connection test.
        /// </summary>
        public string MqttVersion
        {
            get;
            set;
        } = "3.1.1";

        public bool Retain
        {
            get;
            set;
        } = false;

        private string _topic;
        public string Topic
        {
            get => _topic;
            set
            {
                if (_topic == value)
                {
                    return;
                }
                // Whitespace-only topics are dropped here; the rest go through the identifier
                // check in OnTopicChanged.
                if (string.IsNullOrEmpty(value.Trim()))
                {
                    return;
                }
                OnTopicChanged(value);
            }
        }
        private void OnTopicChanged(string newTopic)
        {
            // Topics that are not valid identifier names are ignored, so the stored topic keeps
            // its last accepted value.
            if (!NameValidationHelper.IsValidIdentifierName(newTopic))
            {
                return;
            }
            _topic = newTopic;
            RaisePropertyChanged("Topic");
        }

        /// <summary>
        /// Auto-property without change notification; AllQoSNames supplies the display labels for
        /// its three levels.
        /// </summary>
        public MqttQoSLevel QoS { get; set; }

        private int _publishInterval = 10;
        public int PublishInterval
        {
            get => _publishInterval;
            set
            {
                if (_publishInterval == value)
                {
                    return;
                }

                // Accepts 1 to 99999, default 10; for example 100000 or 0 is ignored.
                if (value > 99999 || value < 1)
                {
                    return;
                }
                _publishInterval = value;
                RaisePropertyChanged("PublishInterval");
            }
        }


        private bool _publishDataWhenProjectExit = false;
        public bool PublishDataWhenProjectExit
        {
            get => _publishDataWhenProjectExit;
            set
            {
                if (_publishDataWhenProjectExit == value)
                {
                    return;
                }
                _publishDataWhenProjectExit = value;
                RaisePropertyChanged("PublishDataWhenProjectExit");
            }
        }

        private string _userName;
        public string UserName
        {
            get => _userName;
            set
            {
                if (_userName == value)
                {
                    return;
                }

                _userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Held as a plain string and copied into MqttClientCredentials.Password for the connection
        /// test.
        /// </summary>
        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                if (_password == value)
                {
                    return;
                }

                _password = value;
                RaisePropertyChanged("Password");
            }
        }

        private bool _enableSSL = false;
        public bool EnableSSL
        {
            get => _enableSSL;
            set
            {
                if (_enableSSL == value)
                {
                    return;
                }
                _enableSSL = value;
                RaisePropertyChanged("EnableSSL");
            }

        }
        /// <summary>
        /// Copied into SslTslOption.SSLTSLProtocol when the connection test builds its options.
        /// </summary>
        public string SSLTSLProtocol
        {
            get;
            set;
        } = "3.1.1";

        private string _caFile;
        public string CAFile
        {
            get => _caFile;
            set
            {
                if (_caFile == value)
                {
                    return;
                }

                _caFile = value;
                RaisePropertyChanged("CAFile");
            }
        }

        private string _clientCertificateFile;
        public string ClientCertificateFile
        {
            get => _clientCertificateFile;
            set
            {
                if (_clientCertificateFile == value)
                {
                    return;
                }

                _clientCertificateFile = value;
                RaisePropertyChanged("ClientCertificateFile");
            }
        }

        private string _clientKeyFile;
        public string ClientKeyFile
        {
            get => _clientKeyFile;
            set
            {
                if (_clientKeyFile == value)
                {
                    return;
                }

                _clientKeyFile = value;
                RaisePropertyChanged("ClientKeyFile");
            }
        }

        private string _clientKeyPassword;
        public string ClientKeyPassword
        {
            get => _clientKeyPassword;
            set
            {
                if (_clientKeyPassword == value)
                {
                    return;
                }

                _clientKeyPassword = value;
                RaisePropertyChanged("ClientKeyPassword");
            }
        }

        /// <summary>
        /// Defaults to DIAView.
        /// </summary>
        public MqttConnectProfileType ServerType { get; set; } = MqttConnectProfileType.DIAView;

        public string Id { get; set; }

        #region Command
        private DelegateCommand _newClientIdCommand;
        private DelegateCommand _openCAFileSelectCommand;
        private DelegateCommand _openCertFileSelectCommand;
        private DelegateCommand _openKeyFileSelectCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand _saveCommand;
        private DelegateCommand _connetTestCommand;
        #endregion

        #region Commands

        public DelegateCommand NewClientIdCommand
        {
            get => _newClientIdCommand;
        }
        public DelegateCommand OpenCAFileSelectCommand
        {
            get => _openCAFileSelectCommand;
        }

        public DelegateCommand OpenCertFileSelectCommand
        {
            get => _openCertFileSelectCommand;
        }
        public DelegateCommand OpenKeyFileSelectCommand
        {
            get => _openKeyFileSelectCommand;
        }
        public DelegateCommand CancelCommand
        {
            get => _cancelCommand;
        }

        public DelegateCommand SaveCommand
        {
            get => _saveCommand;
        }

        public DelegateCommand ConnetTestCommand
        {
            get => _connetTestCommand;
        }

        #endregion

        #endregion

        #region Public proptery
        /// <summary>
        /// Filled in the constructor with one label per QoS level, each label starting with the
        /// numeric level.
        /// </summary>
        public Dictionary<MqttQoSLevel, string> AllQoSNames { get; set; }
        #endregion

        #region Constrator
        /// <summary>
        /// The service is used for client id generation, message boxes and persisting the profile,
        /// so it must be supplied before any command runs.
        /// </summary>
        public MqttClientConfigViewModel(MqttDataConfigService configService)
        {
            _configService = configService;

            //Init Command
            InitCommand();
            AllQoSNames = new Dictionary<MqttQoSLevel, string>()
            {
                {MqttQoSLevel.qos0,"0 - At most once"},
                {MqttQoSLevel.qos1,"1 - At least once"},
                {MqttQoSLevel.qos2,"2 - Exactly once"}
            };
        }
        #endregion

        #region initial Command
        private void InitCommand()
        {
            // All three browse commands share CanSelectFile, so they are enabled only while
            // EnableSSL is true.
            _openCAFileSelectCommand = new DelegateCommand(SelectCAFile, CanSelectFile);
            _openCertFileSelectCommand = new DelegateCommand(SelectCertFile, CanSelectFile);
            _openKeyFileSelectCommand = new DelegateCommand(SelectKeyFile, CanSelectFile);
            _newClientIdCommand = new DelegateCommand(NewClientId, (x) => true);
            // Save and the connection test share the IsProcessing gate, so neither can start while
            // the other runs.
            _saveCommand = new DelegateCommand(Save, CanSave);
            _cancelCommand = new DelegateCommand(Cancel, CanCancel);
            _connetTestCommand = new DelegateCommand(ConnetTest, CanConnetTest);
        }
        //Auto create new client id
        private void NewClientId(object param)
        {
            // Goes through the ClientId setter, so a blank id from the service is ignored and the
            // old id stays.
            ClientId = _configService.GetNewClientId();
        }
        #region ConnetTest
        private bool CanConnetTest(object param)
        {
            return !IsProcessing;
        }
        private void ConnetTest(object para)
        {
            // The command parameter is expected to be the clicked Button; its hosting window
            // becomes the owner of message boxes and the dispatcher for UI updates from the worker
            // thread.
            System.Windows.Controls.Button btn = para as System.Windows.Controls.Button;
            Window parentWindows = Window.GetWindow(btn);

            try
            {
                // CheckInput throws rather than returning false when the topic is empty; the catch
                // below shows that message and the test never starts.
                if (!CheckInput())
                {
                    return;
                }
            }
            catch (Exception msg)
            {
                _configService.ShowErrorMessageBox(msg.Message, parentWindows);
                return;
            }
            // Runs the blocking connect on a pool thread without awaiting, so this handler returns
            // at once and the UI stays responsive.
            Task.Run(() => ConnectToBroker(parentWindows));
        }

        //test connect in other thread
        private void ConnectToBroker(Window window)
        {
            // Builds the connect options from the current property values; publish settings such
            // as Topic, QoS and PublishInterval are not part of it, and CertificateType is fixed
            // to NoEncryption while the file paths are still passed.
            SCADA.RTDB.Model.Remoting.MQTT.MqttConnectOption mqttClientOption = new
                SCADA.RTDB.Model.Remoting.MQTT.MqttConnectOption
            {
                ClientId = ClientId,
                CleanSession = CleanSession,
                MqttVersion = MqttVersion,

                BrokerAddress = BrokerAddress,
                BrokerPort = BrokerPort,
                ConnectTimeout = ConnectTimeout,

                KeepAlive = KeepAlive,

                UserCredential = new SCADA.RTDB.Model.Remoting.MQTT.MqttClientCredentials
                {
                    UserName = UserName,
                    Password = Password,
                },

                SslTslOption = new SCADA.RTDB.Model.Remoting.MQTT.SslTslOption()
                {
                    Enable = EnableSSL,
                    SSLTSLProtocol = SSLTSLProtocol,
                    CertificateType = SCADA.RTDB.Model.Remoting.MQTT.ClientCertificateType.NoEncryption,

                    CertificateOption = new SCADA.RTDB.Model.Remoting.MQTT.SelfSignedCertificatesOption()
                    {
                        CAFile = CAFile,
                        ClientCertificateFile = ClientCertificateFile,
                        ClientKeyFile = ClientKeyFile,
                        ClientKeyPassword = ClientKeyPassword
                    }
                }
            };
            try
            {
                // Set on the worker thread so Save and the test report as unavailable while
                // connecting.
                IsProcessing = true;
                // With a null window the status text and all message boxes below are skipped,
                // though the connect still runs.
                window?.Dispatcher.Invoke(() =>
                {
                    Message = Resource.Connecting;
                });
                // The static Init is paired with the static Dispose in finally, which runs whether
                // Connect succeeds, fails or throws.
                SCADA.RTDB.Model.Remoting.MQTT.DIAViewMqttPublisherClient.Init();
                SCADA.RTDB.Model.Remoting.MQTT.DIAViewMqttPublisherClient mqttClient = new SCADA.RTDB.Model.Remoting.MQTT.DIAViewMqttPublisherClient(mqttClientOption);
                mqttClient.Config();
                // A failed connect is reported through result.Message rather than by an exception.
                OperateResult result = mqttClient.Connect();
                window?.Dispatcher.Invoke(() =>
                {
                    if (result.Succeed)
                    {
                        _configService.ShowSuccessMessageBox(Resource.ConnectionTestSuccess, window);
                        // Disconnect runs inside the dispatcher callback, after the success
                        // message box call returns; on failure there is no connection to close.
                        mqttClient.Disconnect();
                    }
                    else
                    {
                        _configService.ShowErrorMessageBox(Resource.ConnectionTestFailedAndFailureReasonIs + result.Message, window);
                    }
                });
            }
            catch (Exception e)
            {
                // The full exception text goes to the debug log while the user sees only
                // e.Message.
                Logger.Debug("Mqtt Connect Test Failed. " + e.ToString());
                window?.Dispatcher.Invoke(() =>
                {
                    _configService.ShowErrorMessageBox(Resource.ConnectionTestFailedAndFailureReasonIs + e.Message, window);
                });
            }
            finally
            {
                IsProcessing = false;
                SCADA.RTDB.Model.Remoting.MQTT.DIAViewMqttPublisherClient.Dispose();
                window?.Dispatcher.Invoke(() =>
                {
                    Message = "";
                    // Forces WPF to re-evaluate CanExecute on the UI thread so Save and the test
                    // re-enable now that IsProcessing is false.
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        #endregion

        private bool CanSave(object param)
        {
            return !IsProcessing;
        }

        private void Save(object param)
        {
            try
            {
                if (!CheckInput())
                {
                    return;
                }
                // Set only after validation passes; finally resets it on every path, including the
                // early return and exceptions.
                IsProcessing = true;

                if (IsAddMode)
                {
                    // The view model itself is passed, so the service reads the profile from these
                    // properties.
                    _configService.AddClient(this);
                }
                else
                {
                    _configService.UpdateClientConnectConfig(this);
                }
                // Reached only if the add or update did not throw, so a failed save keeps the
                // dialog open.
                RequsetClose?.Invoke(CloseWindowReasonCode.Save);
            }
            catch (Exception e)
            {
                // No owner window is available here, so the error box is shown with a null owner.
                _configService.ShowErrorMessageBox(e.Message, null);
                return;
            }
            finally
            {
                IsProcessing = false;
            }
        }

        private bool CanCancel(object param)
        {
            return true;
        }

        private void Cancel(object param)
        {
            RequsetClose?.Invoke(CloseWindowReasonCode.Cancel);
        }

        /// <summary>
        /// Judge whether can select cert file
        /// </summary>
        private bool CanSelectFile(object param)
        {
            // Browse buttons follow the SSL checkbox; re-evaluation relies on WPF re-querying
            // CanExecute.
            return EnableSSL ? true : false;
        }
        #region BrowseCommand Relative

        private void SelectCAFile(object param)
        {
            // FilterIndex is 1-based, so the .crt filter is preselected; cancelling the dialog
            // leaves CAFile unchanged.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "CA Files(*.crt)|*.crt|All Files(*.*)|*.*",
                CheckFileExists = true,
                FilterIndex = 1
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                CAFile = openFileDialog.FileName;
            }
        }

        private void SelectCertFile(object param)
        {
            // Same dialog pattern as SelectCAFile, preselecting *.cert and writing
            // ClientCertificateFile only on OK.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Cert Files(*.cert)|*.cert|All Files(*.*)|*.*",
                CheckFileExists = true,
                FilterIndex = 1
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                ClientCertificateFile = openFileDialog.FileName;
            }
        }

        private void SelectKeyFile(object param)
        {
            // Same pattern again for the key file; ClientKeyFile changes only when the user
            // confirms a file.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Key Files(*.key)|*.key|All Files(*.*)|*.*",
                CheckFileExists = true,
                FilterIndex = 1
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                ClientKeyFile = openFileDialog.FileName;
            }
        }

        #endregion

        #endregion

        #region Check Data
        /// <summary>
        /// Checks only that Topic is set; it returns true or throws with a localized message, never
        /// false, so callers must catch.
        /// </summary>
        private bool CheckInput()
        {
            //Check topic can't be empty
            if (string.IsNullOrEmpty(Topic))
            {
                // Switches to the basic tab before throwing so the empty topic field is in view
                // when the error shows.
                SelectedTabItemPageIndex = BASIC_CONFIG_PAGE_INDEX;
                throw new Exception(Resource.MQTT_Error_TopicEmpty);

            }
            return true;
        }

        /// <summary>
        /// Has the static (value, ValidationContext) shape used by DataAnnotations custom
        /// validation. A null topic or a context whose object is not this view model passes as
        /// Success.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateTopicName(string topicName, ValidationContext validationContext)
        {
            MqttClientConfigViewModel instance = validationContext?.ObjectInstance as MqttClientConfigViewModel;
            if (instance != null && topicName != null)
            {
                // After the null check above, this catches only the empty string "", which is
                // reported as an invalid name.
                if (string.IsNullOrEmpty(topicName))
                {
                    instance.SelectedTabItemPageIndex = BASIC_CONFIG_PAGE_INDEX;
                    return new System.ComponentModel.DataAnnotations.ValidationResult(DIAView.Common.Resources.Resource.Error_InvalidName);
                }
                // A non-empty topic failing the identifier rule is rejected with the same message,
                // and the basic tab is selected so the user sees the field.
                if (!NameValidationHelper.IsValidIdentifierName(topicName))
                {
                    instance.SelectedTabItemPageIndex = BASIC_CONFIG_PAGE_INDEX;
                    return new System.ComponentModel.DataAnnotations.ValidationResult(DIAView.Common.Resources.Resource.Error_InvalidName);
                }
            }
            return System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }
        #endregion
    }
}
