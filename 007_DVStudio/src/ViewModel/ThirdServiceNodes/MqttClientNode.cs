/*
 * Represents one MQTT client as an editable node under an MQTT service node in the project tree,
 * identified by an Id that keys every lookup in the shared MqttDataConfigService. Its context menu
 * offers modify, copy, delete and rename. Modify opens a modal client configuration dialog and
 * follows a changed profile name into the node's caption. A rename goes through IsValidName, which
 * rejects names already used by a sibling, and then AfterRename, which saves the name to the
 * service and falls back to ReCaption if saving fails. Delete tells the parent to drop the client
 * by its caption and then disposes the node.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;

using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Remoting.Mqtt.Service;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;
using DVStudio.Resources;

namespace DVStudio.ViewModel.ThirdServiceNodes
{
    class MqttClientNode:NodeBase
    {
        /// <summary>
        /// Comes from the parent service node. Every config read and write in this class goes
        /// through it with this node's Id.
        /// </summary>
        private MqttDataConfigService _configService;

        public string Id { get; private set; }

        /// <summary>
        /// Parent must be assigned before NodePath is built, because NodePath reads
        /// Parent.NodePath.
        /// </summary>
        public MqttClientNode(MqttServiceNode parent, MqttDataConfigService configService, string id, string clientName)
        {
            Id = id;
            _configService = configService;

            Parent = parent;
            Image = BitmapToBitmapImage(Resource.mqtt);
            IsEditable = true;
            Caption = clientName;

            // Path.Combine joins the parent's path and the caption, e.g. "MQTT" and "Client1" give
            // "MQTT\Client1" on Windows. It is built once here from the initial caption, and
            // nothing in this class recomputes it after a rename.
            NodePath = System.IO.Path.Combine(Parent.NodePath, Caption);

            InitMenu();
        }

        /// <summary>
        /// Builds the four context menu entries. Modify and Rename are bound directly to this node
        /// through DelegateCommand, while Copy and Delete use WPF's routed ApplicationCommands, so
        /// those two take effect only where a command binding handles them.
        /// </summary>
        private void InitMenu()
        {

            ContextItems = new ObservableCollection<System.Windows.Controls.Control>();

            ContextItems.Add(new MenuItem
            {
                Header = Resource.TreeContextMenuModify,
                Command = new DelegateCommand<object>(ModifyMqttClient),
                Icon = new Image()
                {
                    Source = BitmapToBitmapImage(Resource.Edit),
                    Height = 16,
                    Width = 16
                }
            });

            ContextItems.Add(new MenuItem
            {
                Header = Resource.TreeContextMenuCopy,
                Command = ApplicationCommands.Copy,
                Icon = new Image { Source = BitmapToBitmapImage(Resource.copybig), Width = 16, Height = 16 }
            });

            ContextItems.Add(new MenuItem
            {
                Header = Resource.TreeContextMenuDelete,
                Command = ApplicationCommands.Delete,
                Icon = new Image() { Source = BitmapToBitmapImage(Resource.Delete), Width = 16, Height = 16 }
            });

            ContextItems.Add(new MenuItem
            {
                Header = Resource.TreeContextMenuRename,
                Command = new DelegateCommand<object>(param => { Rename(); }),
                Icon = new Image { Source = BitmapToBitmapImage(Resource.rename), Width = 16, Height = 16 }
            });

            ContextItemsVisibility = true;
        }

        /// <summary>
        /// Loads the client's config model by Id and switches it to edit mode before the dialog
        /// sees it, then shows the dialog modally over the main window.
        /// </summary>
        public void ModifyMqttClient(object param)
        {
            Window parent = Application.Current.MainWindow;
            var model = _configService.GetMqttClientConfigModel(Id);

            model.IsAddMode = false;
            Window newDialog = new LantaDex.RTDB.Config.Remoting.Mqtt.View.MqttClientConfigView(model);
            newDialog.Owner = parent;

            bool? retValue = newDialog.ShowDialog();
            // ShowDialog returns null or false on cancel, and those cases leave the node
            // untouched.
            if (retValue != null && retValue.Value)
            {
                string newName = model.ProfileName;
                // The comparison is ordinal, so a case-only change such as "Client1" to "client1"
                // still counts as a new name.
                if (string.CompareOrdinal(Caption, newName) != 0)
                {
                    Rename();
                    Caption = newName;
                }
            }
        }

        public override object CreateView()
        {
            // Builds a new topic/tag configuration view over this client's tag model on every
            // call.
            var model = _configService.GetMqttTagConfigModel(Id);

            var view = new LantaDex.RTDB.Config.Remoting.Mqtt.View.TopicTagConfigView { ViewModel = model };
            return view;
        }

        /// <summary>
        /// Rejects the name if the base check fails, or if any other sibling already uses it,
        /// comparing case-insensitively. A sibling is skipped when its Id matches this node's, so
        /// renaming "Pump" to "PUMP" on this node is allowed, while a sibling named "pump" blocks
        /// it.
        /// </summary>
        protected override bool IsValidName(string name)
        {
            if (!base.IsValidName(name))
            {
                return false;
            }

            foreach (var node in Parent.Children)
            {
                var client = node as MqttClientNode;
                if (client.Id != Id && string.Compare(client.Caption, name, true) == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the new caption to the config service first. If that write fails, ReCaption runs,
        /// and the base post-rename step still runs in both cases.
        /// </summary>
        protected override void AfterRename()
        {
            if (!Save())
            {
                ReCaption();
            }

            base.AfterRename();
        }

        /// <summary>
        /// Any exception from UpdateClientName becomes a false result, and its details are not
        /// kept.
        /// </summary>
        private bool Save()
        {
            try
            {
                _configService.UpdateClientName(Id, Caption);
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Records this node as the shared copied node and sets the MQTT client flag on the
        /// CopyStateClass singleton.
        /// </summary>
        public override void Copy()
        {
            NodeBase.CopiedNode = this;
            CopyStateClass.Instance.MqttClientCopyState = true;
        }

        /// <summary>
        /// Does nothing more unless the base delete succeeds. The parent removes the client by
        /// Caption, not by Id, so the caption must still match the parent's record at this point.
        /// </summary>
        public override bool Delete()
        {
            if (base.Delete())
            {
                ((MqttServiceNode)Parent).DeleteClient(Caption);

                this.Dispose();
                return true;
            }
            return false;
        }
    }

}
