/*
 * Represents the OPC UA settings as a fixed, non-deletable tree node. It starts with a resource
 * caption and icon, lets SetCaption replace that caption and raise a change notification, and
 * builds a new UAConfigurationView over the current project each time CreateView is called.
 */
using System.Windows.Controls;
using System.Windows;

using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Remoting.OPCUA.View;
using LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel;
using DVStudio.Resources;
using SCADA.RTDB.Framework;

namespace DVStudio.ViewModel.ThirdServiceNodes
{
    public class OpcuaServiceNode:NodeBase
    {
        private bool _isLoad ;

        public OpcuaServiceNode(ITreeNode parent)
        {
            this.Parent = parent;

            _caption = Resource.ThirdServiceOPCUANodeCaption;
            Image = BitmapToBitmapImage(Resource.opcua);

            // NodePath is taken from the caption once, here, and SetCaption does not update it.
            NodePath = Caption;

            IsDeletable = false;            
        }

        public void SetCaption(string name)
        {
            _caption = name;
            RaisePropertyChanged("Caption");
        }

        public override object CreateView()
        {
           UAConfigurationView view = new UAConfigurationView(new UAConfiguration(ProjectManager.CreateInstance().CurrentProject));
           return view;
        }


        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
