/*
 * Top-level alarm node. It makes sure the current project has both the Alarm and the AlarmHandle
 * server applets, creating empty ones when they are missing. It then shows them as two
 * non-deletable children: the alarm group tree rooted at the applet's RootGroup, and the alarm
 * handle settings node. Its only menu entry extracts multi-language resources for the alarm
 * configuration.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using Path = System.IO.Path;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class AlarmNode : NodeBase
    {
        public AlarmNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resource.AlarmNodeCaption;
            Image = BitmapToBitmapImage(Resource.Alarm);
            NodePath = Caption;
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.TreeContextMenuExtractMultiLanguage,
                    Command = new DelegateCommand<object>(param => ExtractMutiLanguage()),
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(Resource.Extract),
                        Width = 16,
                        Height = 16
                    }
                }
            };

            ContextItemsVisibility = true;
            ProjectManager pm = ProjectManager.CreateInstance();

            // AddApplet runs before the lookup below so that ServerApplets has an Alarm entry to
            // return.
            if (!pm.CurrentProject.ServerApplets.ContainsKey("Alarm"))
            {
                pm.CurrentProject.AddApplet("Alarm", "", false, false, false);
            }

            #region

            AlarmApplet alarmApplet = pm.CurrentProject.ServerApplets["Alarm"] as AlarmApplet;
            // isRootNode true keeps the root group node free of rename and delete entries, and
            // IsDeletable false also marks it non-deletable.
            Children.Add(new AlarmGroupNode(alarmApplet.RootGroup, this, true) {IsDeletable = false});

            #endregion

            if (!pm.CurrentProject.ServerApplets.ContainsKey("AlarmHandle"))
            {
                pm.CurrentProject.AddApplet("AlarmHandle", "", false, false, false);
            }

            #region

            AlarmHandleApplet appletConfig = pm.CurrentProject.ServerApplets["AlarmHandle"] as AlarmHandleApplet;
            Children.Add(new AlarmHandleNode(appletConfig, this) {IsDeletable = false});

            #endregion
        }

        #region Resource

        private void ExtractMutiLanguage()
        {
            // Passes the relative path Project\Alarm, joined with the platform separator, to the
            // window-to-resource converter.
            LantaDex.RTDB.Config.Language.ViewModel.ConvertToResourceForWindow.WindowToRessourceConverter(Path.Combine("Project", "Alarm"));
        }
        #endregion
    }
}
