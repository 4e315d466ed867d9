using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using DIAView.IO.FrameRun;
using DIAView.IO.FrameUI.View;
using DIAView.IO.UIPackage.Resources;
using DVStudio.Resources;
using SCADA.RTDB.Framework;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// Project tree folder of the IO devices (the project's "IO" applet), a
    /// <see cref="IoDeviceNode"/> per device.
    /// </summary>
    public class IoDataExchangerNode : NodeBase
    {
        private readonly IOServerApplet _ioApplet;

        /// <summary>
        /// With no open project the folder stays empty.
        /// </summary>
        public IoDataExchangerNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = IOResource.IoCommunication;
            NodePath = "IO";
            Image = BitmapToBitmapImage(Resource.io);
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.IoDataExchangerNodeNew,
                    Command = new DelegateCommand<object>(param => AddDevice()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.add), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuPaste,
                    Command = ApplicationCommands.Paste,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.pastebig), Width = 16, Height = 16 }
                }
            };
            ContextItemsVisibility = true;
            ProjectManager pm = ProjectManager.CreateInstance();
            if (pm.CurrentProject == null)
            {
                return;
            }
            if (!pm.CurrentProject.ServerApplets.ContainsKey("IO"))
            {
                pm.CurrentProject.AddApplet("IO", "", false, false, false);
            }
            _ioApplet = pm.CurrentProject.ServerApplets["IO"] as IOServerApplet;
            if (_ioApplet == null)
            {
                return;
            }
            foreach (IODevice device in _ioApplet.IODevicesRoot.Devices)
            {
                Children.Add(new IoDeviceNode(device, this));
            }
        }

        /// <summary>
        /// The IO applet; null without a project.
        /// </summary>
        internal IOServerApplet IOApplet
        {
            get { return _ioApplet; }
        }

        public override object CreateView()
        {
            return _ioApplet == null ? null : new IODeviceView(_ioApplet.IODevicesRoot);
        }

        private void AddDevice()
        {
            if (_ioApplet == null)
            {
                return;
            }
            var device = new IODevice { Name = UniqueName("Device") };
            _ioApplet.IODevicesRoot.Devices.Add(device);
            var node = new IoDeviceNode(device, this);
            Children.Add(node);
            OnNodeAdded(node);
            _ioApplet.OnSave();
            IsExpanded = true;
        }

        /// <summary>
        /// The prefix followed by the lowest number no device uses.
        /// </summary>
        internal string UniqueName(string prefix)
        {
            int i = 0;
            while (_ioApplet.IODevicesRoot.Devices.Any(d => string.Equals(d.Name, prefix + i, StringComparison.OrdinalIgnoreCase)))
            {
                i++;
            }
            return prefix + i;
        }

        /// <summary>
        /// Pastes a copied device (with its data items) under a new name.
        /// </summary>
        public override void Paste()
        {
            var copied = CopiedNode as IoDeviceNode;
            if (copied != null && _ioApplet != null)
            {
                var device = new IODevice { Name = UniqueName(copied.IODeviceModel.Name + "_") };
                foreach (IODataItem item in copied.IODeviceModel.IoDataItems)
                {
                    device.IoDataItems.Add(new IODataItem { Name = item.Name, ParentIoDevice = device });
                }
                _ioApplet.IODevicesRoot.Devices.Add(device);
                var node = new IoDeviceNode(device, this);
                Children.Add(node);
                OnNodePasted(copied.NodePath, node.NodePath, node);
                _ioApplet.OnSave();
            }
            IsExpanded = true;
        }
    }

    /// <summary>
    /// Project tree entry of one IO device, opened in the IO device view.
    /// </summary>
    public class IoDeviceNode : NodeBase
    {
        public IoDeviceNode(IODevice device, IoDataExchangerNode parent)
        {
            IODeviceModel = device;
            Parent = parent;
            _caption = device.Name;
            NodePath = System.IO.Path.Combine(parent.NodePath, device.Name);
            IsEditable = true;
            Image = BitmapToBitmapImage(Resource.io);
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.TreeContextMenuCopy,
                    Command = ApplicationCommands.Copy,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.copybig), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Delete), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(param => Rename()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.rename), Width = 16, Height = 16 }
                }
            };
            ContextItemsVisibility = true;
        }

        /// <summary>
        /// The device.
        /// </summary>
        public IODevice IODeviceModel { get; private set; }

        private IOServerApplet Applet
        {
            get { return (Parent as IoDataExchangerNode)?.IOApplet; }
        }

        public override object CreateView()
        {
            return Applet == null ? null : new IODeviceView(Applet.IODevicesRoot, IODeviceModel);
        }

        protected override bool IsValidName(string name)
        {
            if (!InValidCondition(name))
            {
                return false;
            }
            if (Applet != null && Applet.IODevicesRoot.Devices.Any(d => d != IODeviceModel && string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                System.Windows.MessageBox.Show(Resource.MessageBoxContent12, Resource.MessageBoxHeader, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        protected override void AfterRename()
        {
            IODeviceModel.Name = Caption;
            base.AfterRename();
            Applet?.OnSave();
        }

        public override bool Delete()
        {
            var applet = Applet;
            if (!base.Delete())
            {
                return false;
            }
            if (applet != null)
            {
                applet.IODevicesRoot.Devices.Remove(IODeviceModel);
                applet.OnSave();
            }
            return true;
        }

        public override void Copy()
        {
            base.Copy();
            CopyStateClass.Instance.IOCopyState = true;
        }
    }
}
