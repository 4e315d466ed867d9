/*
 * Builds the electronic-signature branch of the project tree. The node gets an operation-variable
 * group child when the current project has an Operation applet, a fixed comment child, and a
 * context menu item that opens the signature settings dialog. When that dialog is confirmed, the
 * chosen enable flag is pushed into the user group settings found under a sibling user-authority
 * node.
 */
using SCADA.RTDB.Framework;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DiaView.MainFrame.Interface;
using DVStudio.Resources;
using LantaDex.RTDB.Config.ElectronicSign.View;
using System.Windows;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;
using DIAView.ElectronicSignature.Repository;
using LantaDex.RTDB.Config.ElectronicSign.ViewModel;
using DIAView.Common.Service;
using SCADA.RTDB.Model.Operation;
using Delta.Windows.ControlCommon;

namespace DVStudio.ViewModel.ElectronicSign
{
  public class ElectronicSignNode : NodeBase
  {
    public ElectronicSignNode(ITreeNode parent)
    {
      _caption = Resource.ESign;
      // The node path is the caption alone, and SignCommentNode builds its own path from it.
      NodePath = Caption;
      Image = BitmapToBitmapImage(Resource.OperatingVariables);
      Parent = parent;
      AddOperateVarNode();
      Children.Add(new SignCommentNode(this) { IsDeletable = false });
      ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.ESignConfig,
                    Command = new DelegateCommand<object>(param => SignConfig()),
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(Resource.DatabaseAccess),
                        Height = 16,
                        Width = 16
                    },
                }
            };
      ContextItemsVisibility = true;
    }

    private void AddOperateVarNode()
    {
      var pro = SCADA.RTDB.Framework.ProjectManager.CreateInstance();
      // ContainsKey guards the indexer, and the as cast yields null for an applet of another type,
      // in which case no group child is added.
      if (pro.CurrentProject.ServerApplets.ContainsKey("Operation"))
      {
        var opApplet = pro.CurrentProject.ServerApplets["Operation"] as OperationApplet;
        if (opApplet != null)
        {
          var node = new OperationGroupNode(opApplet.RootGroup, this, true) { IsDeletable = false };
          Children.Add(node);
        }
      }
    }

    private void SignConfig()
    {
      var vm = new SignConfigViewModel();
      var window = new SignConfigView(vm);
      window.Owner = System.Windows.Application.Current.MainWindow;
      window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
      // Only a dialog closed with a true result changes the user group; cancelling leaves it as it
      // is.
      if (window.ShowDialog() == true)
      {
        UpdateUserGroupNode(vm.EnableSign);
      }
    }
    private void UpdateUserGroupNode(bool isEnabledSign)
    {
      // First needs a sibling with the user-authority caption, and below it a child with the
      // user-group caption.
      var userAuthorityNode = Parent.Children.First(n => n.Caption == Resource.UserAuthorityNodeCaption);
      if (userAuthorityNode != null)
      {
        var userGroup = (UserGroupNode)userAuthorityNode.Children.First(n => n.Caption == Resource.UserGroupNodeCaption);
        var userGroupViewModel = UserGroupViewModel.GetInstance(userGroup.UserGroup, false);
        userGroupViewModel.IsEnabledSign = isEnabledSign;
        // Disabling only clears the flag on the view model; enabling also updates and saves it,
        // then opens the user group's view as if its node had been double-clicked.
        if (isEnabledSign)
        {
          userGroupViewModel.EnabledSignUpdate(isEnabledSign);
          userGroupViewModel.Save();
          (System.Windows.Application.Current.MainWindow.DataContext as MainViewModel).SolutionExplorerViewObjectOnNodeDoubleClick(userGroup);
        }
      }
    }
  }
}
