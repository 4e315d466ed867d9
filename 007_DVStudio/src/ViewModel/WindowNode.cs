using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.RTDB.Config.Language.ViewModel;
using DVStudio.Resources;
using SCADA.RTDB.Model.HMI;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// Project tree entry for one desktop window: the file &lt;project&gt;\&lt;NodePath&gt;.xaml, listed in
    /// the HMI applet's graphic pages. The designer behind it is made when the window is opened.
    /// </summary>
    public class WindowNode : NodeBase
    {
        private readonly HMIApplet _hmiApplet;

        private HMIDesignControl _hmiDesignControl;

        /// <summary>
        /// With isLoad false this is a new window: its empty file is written and it is added to the
        /// applet's graphic pages.
        /// </summary>
        public WindowNode(HMIApplet applet, NodeBase parent, string name, bool isLoad = true)
        {
            _hmiApplet = applet;
            Parent = parent;
            NodePath = Path.Combine(parent.NodePath, name);
            _caption = name;
            IsEditable = true;
            Image = BitmapToBitmapImage(Resource.Window);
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
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuExtractMultiLanguage,
                    Command = new DelegateCommand<object>(param => ExtractMultiLanguage()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Extract), Width = 16, Height = 16 }
                }
            };
            ContextItemsVisibility = true;

            if (!isLoad)
            {
                string projectDirectory = _hmiApplet.HmiAppletConfiguration.ProjectDirectory;
                _hmiDesignControl = new HMIDesignControl();
                _hmiDesignControl.CreateWindow(projectDirectory, Path.Combine(projectDirectory, NodePath + ".xaml"), name);
                _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Add(name, NodePath + ".xaml");
                _hmiApplet.UpdateGraphicPages();
                var project = ProjectConfigManager.GetInstance<IProject>();
                if (project != null)
                {
                    project.SaveProjectConfiguration();
                }
            }
        }

        /// <summary>
        /// The designer of the window; throws until the window has been opened or created.
        /// </summary>
        public HMIDesignControl DesignControl
        {
            get
            {
                if (_hmiDesignControl == null)
                {
                    throw new NullReferenceException("_hmiDesignControl");
                }
                return _hmiDesignControl;
            }
        }

        /// <summary>
        /// Shows the new name only; the file and the applet are renamed by the caller.
        /// </summary>
        public void SetCaption(string name)
        {
            _caption = name;
            RaisePropertyChanged("Caption");
        }

        /// <summary>
        /// Opens the window in its designer; null (after a message) when the file is missing or
        /// can't be read.
        /// </summary>
        public override object CreateView()
        {
            string tip = string.Empty;
            if (_hmiDesignControl == null)
            {
                _hmiDesignControl = new HMIDesignControl();
            }
            MainViewModel viewModel = Application.Current.MainWindow.DataContext as MainViewModel;
            string projectDirectory = _hmiApplet.HmiAppletConfiguration.ProjectDirectory;
            string filePath = Path.Combine(projectDirectory, NodePath + ".xaml");
            string message;
            if (!File.Exists(filePath))
            {
                tip = Resource.MessageBoxContent5;
                Image = BitmapToBitmapImage(Resource.WindowRedCross);
            }
            else if (!_hmiDesignControl.LoadWindow(projectDirectory, filePath, out message))
            {
                tip = Resource.MessageBoxContent8;
                Image = BitmapToBitmapImage(Resource.WindowRedCross);
            }
            else
            {
                Image = BitmapToBitmapImage(Resource.Window);
            }
            if (tip != string.Empty)
            {
                MessageBox.Show(tip, Resource.MessageBoxHeader2, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
            _hmiDesignControl.Name = Caption;
            WindowsCommandBinding windowsCommandBinding = new WindowsCommandBinding(viewModel, _hmiDesignControl);
            _hmiDesignControl.Tag = windowsCommandBinding;
            windowsCommandBinding.InitCommand(_hmiDesignControl);
            return _hmiDesignControl;
        }

        /// <summary>
        /// A window name is unique over the project's windows (ignoring case) and no keyword.
        /// </summary>
        protected override bool IsValidName(string name)
        {
            if (!InValidCondition(name))
            {
                return false;
            }
            bool isRepeat = _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages
                .Any(page => !string.Equals(page.Path, NodePath + ".xaml", StringComparison.OrdinalIgnoreCase)
                             && string.Equals(page.Name, name, StringComparison.OrdinalIgnoreCase));
            if (isRepeat || IsContainKeyword(name) || name == "window")
            {
                MessageBox.Show(Resource.MessageBoxContent1, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the file and the window's entries in the applet.
        /// </summary>
        public override bool Delete()
        {
            if (!base.Delete())
            {
                return false;
            }
            try
            {
                string filePath = Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, NodePath + ".xaml");
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                var element = _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement;
                element.GraphicPages.Remove(NodePath + ".xaml");
                element.StartPages.Remove(NodePath + ".xaml");
                _hmiApplet.UpdateGraphicPages();
                var project = ProjectConfigManager.GetInstance<IProject>();
                if (project != null)
                {
                    project.SaveProjectConfiguration();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            return true;
        }

        public override void Copy()
        {
            base.Copy();
            CopyStateClass.Instance.WindowCopyState = true;
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_hmiDesignControl != null)
            {
                _hmiDesignControl.Close();
                _hmiDesignControl = null;
            }
        }

        /// <summary>
        /// Cancel leaves the window untouched.
        /// </summary>
        public void ExtractMultiLanguage()
        {
            if (MessageBoxShow.OkCancelResult(Resource.ExtractMultiLanguage) == MessageBoxResult.Cancel)
            {
                return;
            }
            InternalExtractMultiLanguage();
            MessageBox.Show(LantaDex.RTDB.Config.Resources.Resource.ExtractSuccess);
        }

        /// <summary>
        /// Puts the window's texts into the multi-language resources, as the faceplate node does
        /// for a faceplate.
        /// </summary>
        internal void InternalExtractMultiLanguage()
        {
            var windowMap = new WindowSearchAndReplace.WindowVariable();
            DIAView.Common.CrossReferenceModel.Model.CrossRefModel crossRefModel = windowMap.Search(NodePath);
            if (crossRefModel == null)
            {
                return;
            }
            Dictionary<string, List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> dictionary = ConvertToResourceForWindow.ExtractMultiLanguage(crossRefModel);
            using (DIAView.Common.Helpers.OperateContext.Create())
            {
                Dictionary<string, Action> saveActions = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
                DIAView.Common.Helpers.OperateContext.Context.Items["SaveActions"] = saveActions;
                DIAView.Common.Helpers.OperateContext.Context.Items["SaveXmlDocs"] = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> item in dictionary)
                {
                    DIAView.Common.CrossReferenceModel.CrossRefMap.Replace(item.Value, item.Key, windowMap);
                }
                foreach (Action action in saveActions.Values)
                {
                    DIAView.Common.Helpers.ExceptionUtil.Catch(action, null);
                }
            }
        }
    }
}
