/*
 * Provides the tree node for the history variable group. Its constructor makes sure the current
 * project has a server applet keyed "VarRecord", adding one when absent. It keeps that applet's
 * StorageModel when the applet is a HistoryApplet. The only context menu item opens the database
 * configuration dialog, and CreateView shows the group view over the shared
 * VarRecordGroupViewModel.
 */
using System.Windows;
using LantaDex.RTDB.HDA.Model;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.VarRecord.View;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using SCADA.RTDB.Framework;
using Delta.Windows.ControlCommon;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DVStudio.Resources;
using LantaDex.RTDB.HDA.Applet;

namespace DVStudio.ViewModel
{
    public class NewHistoryVariableGroupNode : NodeBase
    {
        public NewHistoryVariableGroupNode(ITreeNode parent,ProjectManager projectManager)
        {
            this.Parent = parent;
            this._caption = Resource.NewHistoryVariableGroupNodeCaption;
            NodePath = Caption;
            this.Image = BitmapToBitmapImage(Resource.HistoryVariable);
            // Building this node can change the project, because a "VarRecord" applet is added
            // before it is read back below.
            if(!projectManager.CurrentProject.ServerApplets.ContainsKey("VarRecord"))
            {
                projectManager.CurrentProject.AddApplet("VarRecord", "", false, false, false);
            }
            HistoryApplet loggingApplet = projectManager.CurrentProject.ServerApplets["VarRecord"] as HistoryApplet;
            // The as cast yields null for an applet of another type, which leaves _storageModel
            // null.
            if(loggingApplet != null)
            {
                _storageModel = loggingApplet.StorageModel;
            }
            // Replaces any existing menu collection with a new one holding a single item.
            ContextItems = new ObservableCollection<Control>()
            {
                new MenuItem()
                {
                    Header = Resource.DbConfig,
                    Command = new DelegateCommand<object>(param => { this.DbConfig(); }),
                    Icon = new System.Windows.Controls.Image()
                    {
                        Source = BitmapToBitmapImage(Resource.DatabaseAccess),
                        Height = 16,
                        Width = 16
                    }
                }
            };
            ContextItemsVisibility = true;
        }
        private StorageModel _storageModel;
        public StorageModel StorageModel
        {
            get { return _storageModel; }
            set
            {
                // A null assignment is ignored and raises no change notification, so once set, the
                // model can be replaced but not cleared.
                if (value!=null)
                {
                    _storageModel = value;
                    RaisePropertyChanged("StorageModel");
                }
            }
        }

        public override object CreateView()
        {
            return new VarReocrdGroupView(VarRecordGroupViewModel.GetInstance());
        }
        private void DbConfig()
        {
            // A new HistoryConfigViewModel is created on each opening. The dialog is centered on
            // the main window and shown modally.
            Window resourceWindow = new HistoryConfigView(new HistoryConfigViewModel());
            resourceWindow.Owner = Application.Current.MainWindow;
            resourceWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            resourceWindow.ShowDialog();
        }
    }
}
