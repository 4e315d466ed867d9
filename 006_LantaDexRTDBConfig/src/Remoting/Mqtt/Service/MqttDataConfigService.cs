/*
 * Keeps the MQTT publisher client list held in the current project's MqttDataReportApplet and
 * converts entries to and from the editor view models. The constructor fetches the MQTT and
 * variable applets from the current project. Add, paste, connection update and tag update persist
 * through OnSave, while delete and rename call Repository.Save. ClientAdded and ClientDeleted fire
 * only after the change is saved. New client IDs and default names are generated here, and message
 * box helpers attach dialogs to a given window or to the main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.Remoting;
using LantaDex.RTDB.Config.Remoting.Mqtt;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Remoting.MQTT;
using SCADA.RTDB.Model.Variable;
using LantaDex.RTDB.Config.Resources;
using System.Windows;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.Service {
    /// <summary>
    /// MQTT数据服务配置服务
    /// </summary>
    public class MqttDataConfigService {
        /// <summary>
        /// MQTT应用服务
        /// </summary>
        private readonly MqttDataReportApplet _mqttApplet;

        /// <summary>
        /// 变量应用服务
        /// </summary>
        private readonly VariableApplet _variableApplet;

        /// <summary>
        /// 客户端添加事件
        /// </summary>
        public event Action<MqttDataClientConfig> ClientAdded;

        /// <summary>
        /// 客户端删除事件
        /// </summary>
        public event Action<MqttDataClientConfig> ClientDeleted;

        /// <summary>
        /// 客户端默认名称
        /// </summary>
        public readonly string ClientDefaultName = "MQTTPublisher";

        /// <summary>
        /// 初始化<see cref="MqttDataConfigService"/>类的新实例
        /// </summary>
        public MqttDataConfigService() {
            // Both applets are looked up once by key, and the as casts leave a field null if its
            // entry is of another type.
            var projectApplet = ProjectManager.CreateInstance();
            _mqttApplet = projectApplet.CurrentProject.ServerApplets["MqttDataReportApplet"] as MqttDataReportApplet;
            _variableApplet = projectApplet.CurrentProject.ServerApplets["Variable"] as VariableApplet;
        }

        /// <summary>
        /// 获取所有客户端
        /// </summary>
        /// <returns>客户端配置模型列表</returns>
        public List<MqttDataClientConfig> GetAllClient() {
            return this._mqttApplet.Configuration.ClientConfigs;
        }

        /// <summary>
        /// 通过id获取MQTT客户端
        /// </summary>
        /// <param name="id">客户端id</param>
        /// <param name="throwExceptionIfNotExists">当不存在时是否抛出异常</param>
        /// <returns>客户端配置模型</returns>
        /// <exception cref="System.Exception">MQTT客户端不存在!</exception>
        public MqttDataClientConfig GetClientConfigById(string id, bool throwExceptionIfNotExists = false) {
            // Ids match with an ordinal, case-sensitive compare, and the first match wins.
            var clientConfig = this._mqttApplet.Configuration.ClientConfigs.FirstOrDefault(x => string.CompareOrdinal(x.Id, id) == 0);
            if (clientConfig == null && throwExceptionIfNotExists) {
                throw new Exception(Resource.MQTT_Error_ClientNotFound);
            }

            return clientConfig;
        }

        /// <summary>
        /// 获取新的客户端ID
        /// </summary>
        /// <returns>客户端ID</returns>
        public string GetNewClientId() {
            // Format "N" gives 32 hex digits without hyphens, so the result is "LantaDex-"
            // followed by those digits.
            var clientId = $"LantaDex-{Guid.NewGuid():N}";
            return clientId;
        }

        /// <summary>
        /// 获取新的客户端
        /// </summary>
        /// <returns>客户端配置模型</returns>
        public MqttDataClientConfig GetNewClient() {
            // Builds an unsaved, disabled client that is not added to the list. Callers add it
            // through AddClient.
            var defaultName = this.ClientDefaultName;
            // A null client list is treated as empty, so the first name comes straight from the
            // default name.
            var clientConfigs = this._mqttApplet.Configuration.ClientConfigs ?? new List<MqttDataClientConfig>();
            // Derives the profile name from ClientDefaultName and the existing profile names so it
            // does not clash with them.
            var name = MqttDataReportConfigHelper.GetNextName(defaultName, clientConfigs, x => x.ProfileName);

            var newMqttClientConfig = new MqttDataClientConfig {
                Enable = false,
                ProfileName = name,
                ConnectOption = new MqttConnectOption {
                    ClientId = this.GetNewClientId(),
                    BrokerAddress = "localhost",
                    BrokerPort = 1883,
                    ConnectTimeout = 10,
                    KeepAlive = 60
                },
                PublishOption = new PublishOption {
                    ReportInterval = 10
                }
            };
            return newMqttClientConfig;
        }

        /// <summary>
        /// 通过粘贴添加客户端
        /// </summary>
        /// <param name="id">客户端id</param>
        /// <returns>客户端配置模型</returns>
        public MqttDataClientConfig AddClientByPasted(string id) {
            // Throws if the copied client no longer exists.
            var modelSource = this.GetClientConfigById(id, true);
            // The name is derived from the source's profile name against all current profile
            // names.
            var name = MqttDataReportConfigHelper.GetNextName(modelSource.ProfileName, this._mqttApplet.Configuration.ClientConfigs, x => x.ProfileName);

            var newClientId = this.GetNewClientId();
            var newMqttClientConfig = modelSource.Clone();
            newMqttClientConfig.ProfileName = name;
            // Both the MQTT client ID and the config Id are replaced so the copy does not share
            // either identity with its source. The Id uses a bare GUID without the "LantaDex-"
            // prefix.
            newMqttClientConfig.ConnectOption.ClientId = newClientId;
            newMqttClientConfig.Id = Guid.NewGuid().ToString("N");
            this._mqttApplet.Configuration.ClientConfigs.Add(newMqttClientConfig);

            this._mqttApplet.OnSave();
            this.ClientAdded?.Invoke(newMqttClientConfig);
            return newMqttClientConfig;
        }

        /// <summary>
        /// 添加客户端
        /// </summary>
        /// <param name="viewModel">连接模型配置</param>
        /// <exception cref="System.Exception">客户端名称重复!</exception>
        public void AddClient(MqttClientConfigViewModel viewModel) {
            // Profile names are compared case-insensitively, so "Pub" and "PUB" count as
            // duplicates. Only the name is checked, and the Id comes from the view model
            // unchanged.
            var same = this._mqttApplet.Configuration.ClientConfigs.Count(x => string.Compare(x.ProfileName, viewModel.ProfileName, true) == 0);
            if (same > 0) {
                throw new Exception(Resource.MQTT_Error_ClientNameDuplicate);
            }

            // The new entry is saved before ClientAdded fires, so listeners see persisted state.
            var clientConfig = this.ToMqttDataClientConfig(viewModel);
            this._mqttApplet.Configuration.ClientConfigs.Add(clientConfig);

            this._mqttApplet.OnSave();
            this.ClientAdded?.Invoke(clientConfig);
        }

        /// <summary>
        /// 删除客户端
        /// </summary>
        /// <param name="clientName">客户端名称</param>
        public void DeleteClient(string clientName) {
            // Deletes by profile name, compared case-insensitively, not by Id. An unknown name
            // does nothing and raises no event.
            var model = this._mqttApplet.Configuration.ClientConfigs.FirstOrDefault(x => string.Compare(x.ProfileName, clientName, true) == 0);
            if (model != null) {
                this._mqttApplet.Configuration.ClientConfigs.Remove(model);
                this._mqttApplet.Repository.Save();

                this.ClientDeleted?.Invoke(model);
            }
        }

        /// <summary>
        /// 更新客户端配置
        /// </summary>
        /// <param name="viewModel">连接模型配置</param>
        /// <exception cref="System.Exception">客户端名称重复!</exception>
        public void UpdateClientConnectConfig(MqttClientConfigViewModel viewModel) {
            // The client's own entry is excluded by Id, so renaming "Pub" to "pub" on the same
            // client passes. Here Ids compare case-insensitively, but the lookup below is ordinal.
            var same = this._mqttApplet.Configuration.ClientConfigs.Count(x => string.Compare(x.ProfileName, viewModel.ProfileName, true) == 0 && string.Compare(x.Id, viewModel.Id, true) != 0);
            if (same > 0) {
                throw new Exception(Resource.MQTT_Error_ClientNameDuplicate);
            }

            // Edits the stored config in place rather than replacing it, and raises no event.
            MqttDataClientConfig clientConfig = this.GetClientConfigById(viewModel.Id, true);
            clientConfig.Enable = viewModel.Enable;
            clientConfig.ProfileName = viewModel.ProfileName;
            clientConfig.ConnectOption.ClientId = viewModel.ClientId;
            clientConfig.ConnectOption.BrokerAddress = viewModel.BrokerAddress;
            clientConfig.ConnectOption.BrokerPort = viewModel.BrokerPort;
            clientConfig.ConnectOption.ConnectTimeout = viewModel.ConnectTimeout;
            clientConfig.ConnectOption.KeepAlive = viewModel.KeepAlive;
            clientConfig.ConnectOption.CleanSession = viewModel.CleanSession;
            clientConfig.PublishOption.TopicOption.Topic = viewModel.Topic;
            clientConfig.PublishOption.TopicOption.QoS = viewModel.QoS;
            clientConfig.PublishOption.TopicOption.Retain = viewModel.Retain;
            clientConfig.PublishOption.PublishDataWhenProjectExit = viewModel.PublishDataWhenProjectExit;
            clientConfig.PublishOption.ReportInterval = viewModel.PublishInterval;

            clientConfig.ConnectOption.UserCredential.UserName = viewModel.UserName;
            clientConfig.ConnectOption.UserCredential.Password = viewModel.Password;
            clientConfig.ConnectOption.SslTslOption.Enable = viewModel.EnableSSL;
            // The certificate type is forced to self-signed on every update, and a new option
            // object replaces the old certificate settings as a whole.
            clientConfig.ConnectOption.SslTslOption.CertificateType = ClientCertificateType.SelfSigned;
            clientConfig.ConnectOption.SslTslOption.CertificateOption = new SelfSignedCertificatesOption {
                CAFile = viewModel.CAFile,
                ClientCertificateFile = viewModel.ClientCertificateFile,
                ClientKeyFile = viewModel.ClientKeyFile,
                ClientKeyPassword = viewModel.ClientKeyPassword
            };
            this._mqttApplet.OnSave();
        }

        /// <summary>
        /// 更新客户端名称
        /// </summary>
        /// <param name="id">客户端id</param>
        /// <param name="newName">新的客户端名称</param>
        public void UpdateClientName(string id, string newName) {
            // Throws when the Id is unknown. The new name is not checked against other clients
            // here.
            var model = this.GetClientConfigById(id, true);
            model.ProfileName = newName;

            this._mqttApplet.Repository.Save();
        }

        /// <summary>
        /// 更新客户端标签配置
        /// </summary>
        /// <param name="viewModel">标签配置模型</param>
        public void UpdateClientTagConfig(TopicTagConfigViewModel viewModel) {
            var clientConfig = this.GetClientConfigById(viewModel.Id, true);
            // The tag list is rebuilt from the view model's items in their order, so tags dropped
            // in the editor disappear from the config.
            clientConfig.TagConfigs.Clear();
            foreach (var topicTagItem in viewModel.TopicTagItems) {
                var tagConfig = new TagConfig {
                    TagName = topicTagItem.TagName,
                    VariableId = topicTagItem.VariableId,
                    Enable = topicTagItem.Enable,
                    RecordMode = topicTagItem.RecordMode,
                    ScanInterval = topicTagItem.ScanInterval,
                    Deadband = topicTagItem.DeadBand,
                    Description = topicTagItem.Description
                };
                clientConfig.TagConfigs.Add(tagConfig);
            }

            this._mqttApplet.OnSave();
        }

        /// <summary>
        /// 获取MQTT客户端配置视图模型
        /// </summary>
        /// <param name="clientName">客户端名称</param>
        /// <returns>MQTT客户端配置视图模型</returns>
        public MqttClientConfigViewModel GetMqttClientConfigModel(string clientName) {
            // The argument is matched against the client Id, not the profile name.
            var clientConfig = this.GetClientConfigById(clientName, true);
            var mqttClientConfig = this.ToMqttClientConfigViewModel(clientConfig);
            return mqttClientConfig;
        }

        /// <summary>
        /// 获取MQTT标签配置视图模型
        /// </summary>
        /// <param name="id">客户端id</param>
        /// <returns>MQTT标签配置视图模型</returns>
        public TopicTagConfigViewModel GetMqttTagConfigModel(string id) {
            var clientConfig = this.GetClientConfigById(id, true);
            var mqttTagConfig = this.ToTopicTagConfigViewModel(clientConfig);
            return mqttTagConfig;
        }

        /// <summary>
        /// 通过变量配置路径获取变量模型
        /// </summary>
        /// <param name="variablePath">变量配置路径</param>
        /// <returns>变量模型</returns>
        public VariableBase GetVariableByVariablePath(string variablePath) {
            // Returns null when the path is not a key in VariableMaps.
            if (this._variableApplet.VariableMaps.TryGetValue(variablePath, out var variableModel)) {
                return variableModel;
            }

            return null;
        }

        /// <summary>
        /// 通过变量ID获取变量模型
        /// </summary>
        /// <param name="variableId">变量ID</param>
        /// <returns>变量模型</returns>
        public VariableBase GetVariableByVariableId(int variableId) {
            if (this._variableApplet.VariableMapsFromId.TryGetValue(variableId, out var variableModel)) {
                return variableModel;
            }

            // On a miss TryGetValue leaves the out variable at its default, so this returns null
            // for an unknown id too.
            return variableModel;
        }

        /// <summary>
        /// 转换MqttDataClientConfig
        /// </summary>
        /// <param name="viewModel">视图模型</param>
        /// <returns>MQTT数据客户端配置</returns>
        private MqttDataClientConfig ToMqttDataClientConfig(MqttClientConfigViewModel viewModel) {
            // Fills the nested options of a fresh config, so it relies on the MqttDataClientConfig
            // constructor to create ConnectOption, PublishOption and their children.
            var config = new MqttDataClientConfig();
            config.Id = viewModel.Id;
            config.ProfileName = viewModel.ProfileName;
            config.ServerType = viewModel.ServerType;
            config.Enable = viewModel.Enable;
            config.ConnectOption.ClientId = viewModel.ClientId;
            config.ConnectOption.BrokerAddress = viewModel.BrokerAddress;
            config.ConnectOption.BrokerPort = viewModel.BrokerPort;
            config.ConnectOption.ConnectTimeout = viewModel.ConnectTimeout;
            config.ConnectOption.KeepAlive = viewModel.KeepAlive;
            config.ConnectOption.CleanSession = viewModel.CleanSession;
            config.PublishOption.TopicOption.Topic = viewModel.Topic;
            config.PublishOption.TopicOption.QoS = viewModel.QoS;
            config.PublishOption.TopicOption.Retain = viewModel.Retain;
            config.PublishOption.ReportInterval = viewModel.PublishInterval;
            config.PublishOption.PublishDataWhenProjectExit = viewModel.PublishDataWhenProjectExit;
            config.ConnectOption.UserCredential.UserName = viewModel.UserName;
            config.ConnectOption.UserCredential.Password = viewModel.Password;
            config.ConnectOption.SslTslOption.Enable = viewModel.EnableSSL;
            config.ConnectOption.SslTslOption.CertificateType = ClientCertificateType.SelfSigned; // 默认使用自签名证书
            config.ConnectOption.SslTslOption.CertificateOption.CAFile = viewModel.CAFile;
            config.ConnectOption.SslTslOption.CertificateOption.ClientCertificateFile = viewModel.ClientCertificateFile;
            config.ConnectOption.SslTslOption.CertificateOption.ClientKeyFile = viewModel.ClientKeyFile;
            config.ConnectOption.SslTslOption.CertificateOption.ClientKeyPassword = viewModel.ClientKeyPassword;
            return config;
        }

        /// <summary>
        /// 转换MqttClientConfigViewModel
        /// </summary>
        /// <param name="clientConfig">MQTT客户端配置</param>
        /// <returns>MQTT客户端配置视图模型</returns>
        public MqttClientConfigViewModel ToMqttClientConfigViewModel(MqttDataClientConfig clientConfig) {
            // Mirrors ToMqttDataClientConfig field by field except ServerType, and passes this
            // service to the view model.
            var connect = clientConfig.ConnectOption;
            var topic = clientConfig.PublishOption.TopicOption;
            var viewModel = new MqttClientConfigViewModel(this) {
                Id = clientConfig.Id,
                Enable = clientConfig.Enable,
                ProfileName = clientConfig.ProfileName,
                ClientId = connect.ClientId,
                BrokerAddress = connect.BrokerAddress,
                BrokerPort = connect.BrokerPort,
                ConnectTimeout = connect.ConnectTimeout,
                KeepAlive = connect.KeepAlive,
                CleanSession = connect.CleanSession,
                Topic = topic.Topic,
                QoS = topic.QoS,
                Retain = topic.Retain,
                PublishDataWhenProjectExit = clientConfig.PublishOption.PublishDataWhenProjectExit,
                PublishInterval = clientConfig.PublishOption.ReportInterval,
                UserName = clientConfig.ConnectOption.UserCredential.UserName,
                Password = clientConfig.ConnectOption.UserCredential.Password,
                EnableSSL = clientConfig.ConnectOption.SslTslOption.Enable,
                CAFile = clientConfig.ConnectOption.SslTslOption.CertificateOption.CAFile,
                ClientCertificateFile = clientConfig.ConnectOption.SslTslOption.CertificateOption.ClientCertificateFile,
                ClientKeyFile = clientConfig.ConnectOption.SslTslOption.CertificateOption.ClientKeyFile,
                ClientKeyPassword = clientConfig.ConnectOption.SslTslOption.CertificateOption.ClientKeyPassword,
            };
            return viewModel;
        }

        /// <summary>
        /// 转换为TopicTagConfigViewModel
        /// </summary>
        /// <param name="clientConfig">MQTT客户端配置对象</param>
        /// <returns>标签配置视图模型对象</returns>
        public TopicTagConfigViewModel ToTopicTagConfigViewModel(MqttDataClientConfig clientConfig) {
            // The tag view model starts with an empty item collection, and SetGridData then fills
            // it from the stored tag configs.
            var viewModel = new TopicTagConfigViewModel(clientConfig.Id, this) {
                TopicTagItems = new System.Collections.ObjectModel.ObservableCollection<TopicTagItem>()
            };

            viewModel.SetGridData(clientConfig.TagConfigs);

            return viewModel;
        }

        /// <summary>
        /// 提示错误消息弹窗
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="owner">父窗口</param>
        public void ShowErrorMessageBox(string message, Window owner = null) {
            // Without an owner, the dialog is parented to the application's main window.
            if (owner == null) {
                owner = Application.Current.MainWindow;
            }

            MessageBox.Show(owner, message, Resource.Operate_Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// 提示成功消息弹窗
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="owner">父窗口</param>
        public void ShowSuccessMessageBox(string message, Window owner = null) {
            // Same fallback as the error box, shown with the tips title and no icon.
            if (owner == null) {
                owner = Application.Current.MainWindow;
            }

            MessageBox.Show(owner, message, Resource.Tips, MessageBoxButton.OK, MessageBoxImage.None);
        }
    }
}
