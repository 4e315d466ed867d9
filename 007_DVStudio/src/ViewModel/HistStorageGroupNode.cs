using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using DVStudio.Resources;
using LantaDex.RTDB.Config.HistGroupsStorage.View;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using SCADA.RTDB.Model.HistGroupsStorage;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// Project tree entry of one history storage group, opened in 006's storage group view.
    /// </summary>
    public class HistStorageGroupNode : NodeBase
    {
        /// <summary>
        /// The group; the main view model's reference checks read it.
        /// </summary>
        internal readonly HistStorageGroup _histStorageGroup;

        public HistStorageGroupNode(HistStorageGroup histStorageGroup, ITreeNode parent)
        {
            _histStorageGroup = histStorageGroup;
            Parent = parent;
            _caption = histStorageGroup.Name;
            NodePath = System.IO.Path.Combine(parent.NodePath, _caption);
            IsEditable = true;
            Image = BitmapToBitmapImage(Resource.HistoryGroups);
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.DbConfig,
                    Command = new DelegateCommand<object>(param => DbConfig()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.DatabaseAccess), Width = 16, Height = 16 }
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

        public override object CreateView()
        {
            return new HistStorageGroupView(HistStorageGroupViewModel.GetInstance(_histStorageGroup));
        }

        /// <summary>
        /// The group's database settings (connection, table, expired data): modal, centred on the main window.
        /// </summary>
        private void DbConfig()
        {
            Window window = new HistDbConfig(new HistDbConfigViewModel(_histStorageGroup));
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowDialog();
        }

        /// <summary>
        /// A group name is unique among the storage groups (ignoring case).
        /// </summary>
        protected override bool IsValidName(string name)
        {
            if (!InValidCondition(name))
            {
                return false;
            }
            foreach (ITreeNode sibling in Parent.Children)
            {
                if (sibling != this && string.Equals(sibling.Caption, name, System.StringComparison.OrdinalIgnoreCase))
                {
                    System.Windows.MessageBox.Show(Resource.MessageBoxContent12, Resource.MessageBoxHeader, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The group takes the new name, and the storage applet is saved.
        /// </summary>
        protected override void AfterRename()
        {
            HistStorageGroupViewModel.GetInstance(_histStorageGroup).Close();
            _histStorageGroup.Name = Caption;
            base.AfterRename();
            (Parent as HistoryVariableStoreNode)?.SaveHistGroup();
        }

        public override bool Delete()
        {
            if (!base.Delete())
            {
                return false;
            }
            var store = Parent as HistoryVariableStoreNode;
            if (store != null && store.HistStorageGroups != null)
            {
                HistStorageGroupViewModel.GetInstance(_histStorageGroup).Close();
                store.HistStorageGroups.ChildHistRecordGroupCollection.Remove(_histStorageGroup);
                store.SaveHistGroup();
            }
            return true;
        }
    }
}
