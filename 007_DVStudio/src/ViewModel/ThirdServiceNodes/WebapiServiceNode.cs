/*
 * Represents the Web API settings as a fixed, non-deletable tree node. It starts with a resource
 * caption and icon, and SetCaption replaces the caption and raises the change notification. Each
 * CreateView call builds a new WebAPIConfigurationView over the current project.
 */
using System.Windows.Controls;
using System.Windows;

using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Remoting.WebAPI.View;
using DVStudio.Resources;
using SCADA.RTDB.Framework;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;

namespace DVStudio.ViewModel.ThirdServiceNodes
{
    public class WebapiServiceNode:NodeBase
    {
        bool _isLoad ;

        public WebapiServiceNode(ITreeNode parent)
        {
            this.Parent = parent;

            _caption = Resource.ThirdServiceWebAPINodeCaption;
            Image = BitmapToBitmapImage(Resource.webapi);

            // NodePath keeps the initial caption, and a later SetCaption leaves it unchanged.
            NodePath = Caption;
            IsDeletable = false;                       
        }
       

        public override object CreateView()
        {
            // The view receives the current project twice: once directly and once through its new
            // view model.
            WebAPIConfigurationView view = new WebAPIConfigurationView(new WebAPIConfigViewModel(ProjectManager.CreateInstance().CurrentProject), ProjectManager.CreateInstance().CurrentProject);
            return view;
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
