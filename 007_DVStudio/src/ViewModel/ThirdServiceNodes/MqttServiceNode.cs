/*
 * Tree node for the MQTT third-party service, listing the configured MQTT clients as children. It
 * creates one MqttDataConfigService and passes that same instance to every MqttClientNode it
 * builds, so the node and its children share it. New clients come from a configuration dialog, and
 * pasted clients from the service copying a copied MqttClientNode by Id. IsDeletable and
 * IsEditable are switched off for this node.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Remoting.Mqtt;
using LantaDex.RTDB.Config.Remoting.Mqtt.Service;
using LantaDex.RTDB.Config.Remoting.Mqtt.View;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;
using DiaView.MainFrame.Interface;
using SCADA.RTDB.Model.Remoting.MQTT;
using System.Collections.Generic;
using DVStudio.Resources;

namespace DVStudio.ViewModel.ThirdServiceNodes
{
    public class MqttServiceNode:NodeBase
    {
        private MqttDataConfigService _configService;
        public MqttServiceNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resource.ThirdServiceMqttNodeCaption;
            Image = BitmapToBitmapImage(Resources.Resource.mqtt); ;
            NodePath = Caption;

            // The menu is built before _configService exists; its commands only use the service
            // when invoked.
            InitContextMenu();
            _configService = new MqttDataConfigService();
            CreateChildrenNode(_configService.GetAllClient());
            IsDeletable = false;
        }

        public void DeleteClient(string clientName)
        {
            // Only forwards the name to the service; no child node is removed here.
            _configService.DeleteClient(clientName);
        }

        private void InitContextMenu()
        {
            ContextItems = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.Control>
            {
               new MenuItem 
               { 
                   Header = Resource.TreeContextMenuNew, 
                   Command = new DelegateCommand<object>(AddMqttClient),
                   Icon = new System.Windows.Controls.Image()
                   {
                       Source = BitmapToBitmapImage(Resources.Resource.add),
                       Width = 16,
                       Height = 16
                   } 
               },
               new MenuItem
               {
                   Header = Resource.TreeContextMenuPaste,
                   Command = ApplicationCommands.Paste,
                   Icon = new System.Windows.Controls.Image()
                   {
                       Source = BitmapToBitmapImage(Resources.Resource.pastebig),
                       Width = 16,
                       Height = 16
                   }
               }
            };
            ContextItemsVisibility = true;
            IsEditable = false;
        }

        private void CreateChildrenNode(List<MqttDataClientConfig> clientConfigs)
        {
            // Children is replaced with a fresh collection, so a null config list leaves the node
            // empty.
            Children = new System.Collections.ObjectModel.ObservableCollection<ITreeNode>();
            if (clientConfigs == null)
            {
                return;
            }
            foreach (var config in clientConfigs)
            {
                Children.Add(new MqttClientNode(this, _configService, config.Id, config.ProfileName));
            }
        }

        public override void Paste()
        {
            // Only copied MqttClientNode instances are pasted. A service error is shown in a
            // message box and no node is added, but the node expands in every case.
            if (NodeBase.CopiedNode is MqttClientNode node)
            {
                try
                {
                    var config = _configService.AddClientByPasted(node.Id);
                    var newNode = new MqttClientNode(this, _configService, config.Id, config.ProfileName);
                    Children.Add(newNode);
                }
                catch (System.Exception ex)
                {
                    _configService.ShowErrorMessageBox(ex.Message, null);
                }
            }
            IsExpanded = true;
        }

        private void AddMqttClient(object param)
        {
            var config = _configService.GetNewClient();
            // The default client name is made unique against the captions of the existing
            // children.
            string name = MqttDataReportConfigHelper.GetNextName(_configService.ClientDefaultName, Children, x => x.Caption);
            config.ProfileName = name;
            
            var mainWindow = System.Windows.Application.Current.MainWindow;
            var viewModel = _configService.ToMqttClientConfigViewModel(config);
            viewModel.IsAddMode = true;
            var win = new MqttClientConfigView(viewModel)
            {
                Owner = mainWindow
            };
            var result = win.ShowDialog();
            // A child is added only when the dialog returns true. It uses viewModel.ProfileName,
            // which the dialog may have changed, rather than the generated name.
            if (result.HasValue && result.Value)
            {
                var newNode = new MqttClientNode(this, _configService, config.Id, viewModel.ProfileName);
                Children.Add(newNode);
                // OnNodeAdded is raised on the new child itself.
                newNode.OnNodeAdded(newNode);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
