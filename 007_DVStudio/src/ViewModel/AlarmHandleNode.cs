/*
 * Tree node for alarm handling settings. It holds the alarm handle applet, shows a fixed caption
 * and icon with no context menu, uses the caption as NodePath, and opens an AlarmHandleView over
 * that applet's view model.
 */
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.AlarmHandle;
using LantaDex.RTDB.Config.AlarmHandle.View;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using DVStudio.Resources;
using SCADA.RTDB.Model.AlarmHandle;

namespace DVStudio.ViewModel
{
    public class AlarmHandleNode : NodeBase
    {
        private AlarmHandleApplet _applet;

        public AlarmHandleNode(AlarmHandleApplet alarmHandleApplet, ITreeNode parent)
        {
            _applet = alarmHandleApplet;
            Parent = parent;

            _caption = Resource.AlarmHandleNodeConfigCaption;
            Image = BitmapToBitmapImage(Resource.AlarmSetting);
            NodePath = Caption;
        }

        public override object CreateView()
        {
            return new AlarmHandleView(AlarmHandleViewModel.GetInstance(_applet, true));
        }
    }
}
