/*
 * Root tree node for third-party services, holding fixed MQTT, OPC UA and Web API service
 * children, each marked not deletable. SetCaption replaces the caption and raises a Caption change
 * so bound views show the new text.
 */
using DiaView.MainFrame.Interface;
using DVStudio.Resources;

namespace DVStudio.ViewModel.ThirdServiceNodes
{
    public class ThirdServiceNode : NodeBase
    {
        bool _isLoad = false;
        public ThirdServiceNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resource.ThirdServiceNodeCaption;
            Image = BitmapToBitmapImage(Resources.Resource.thirdservice);
            NodePath = Caption;
            Children.Add(new MqttServiceNode(this) { IsDeletable = false });
            Children.Add(new OpcuaServiceNode(this) { IsDeletable = false });
            Children.Add(new WebapiServiceNode(this) { IsDeletable = false });
        }
        public void SetCaption(string name)
        {
            _caption = name;
            RaisePropertyChanged("Caption");
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
