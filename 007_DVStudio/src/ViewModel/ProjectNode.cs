/*
 * Forms the root of the studio's project tree for the open project. The constructor derives the
 * caption and path from the project file, builds the project context menu and creates the fixed
 * sequence of first-level nodes. Menu commands open the project folder, copy, show statistics,
 * rename, set the password and save a template. Further items may pack the project or open custom
 * authorization settings, and Close raises a static event for whoever handles closing. Renaming
 * renames and saves the project, then rebuilds every child node, and Dispose releases the child
 * nodes kept in fields.
 */
using System;
using System.IO;
using SCADA.RTDB.Framework;
using DIAView.Common.Interface;
using SCADA.RTDB.Model.Variable;
using System.Windows.Controls;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DVStudio.Resources;
using SCADA.RTDB.Model.Alarm;
using System.Collections.ObjectModel;
using DIAView.Common.Project;
using DiaView.MainFrame.Interface;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.WebHMI;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.Recipe;
using LantaDex.RTDB.Config.RTDBCrossRef;
using SCADA.RTDB.Model.Report;
using LantaDex.ReportComponent;
using DIAView.ProjectProtection;

namespace DVStudio.ViewModel
{
    public class ProjectNode : NodeBase, IDisposable
    {

        #region Event
        public delegate void CloseItemClick();

        /// <summary>
        /// Static, so subscribers attach once for any project node; the Close menu item raises it
        /// with no arguments.
        /// </summary>
        public static event CloseItemClick CloseItemClicked;

        protected virtual void OnCloseButtonClicked()
        {
            // The event is read into a local first, so the null check and the call see the same
            // handler list.
            CloseItemClick handler = CloseItemClicked; 
            if (handler != null) handler();
        }
        #endregion

        #region private method

        private void Deploy()
        {
            // Shows the deploy window for the current project's directory as a modal dialog owned
            // by the main window.
            var wnd=new global::Deploy.Client.UI.View.DeployWindow(ProjectManager.CreateInstance().CurrentProject.GetProjectDirectory())
            {
                Owner = Application.Current.MainWindow
            };
            wnd.ShowDialog();
        }

        private void Pack()
        {
            // The packaging tool is looked for beside the studio executable, and the constructor
            // offers this item only when that file exists. The project file path is quoted after
            // -p so a path with spaces stays one argument.
            string toolPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PackageGenerator.exe");
            var projectName = ProjectManager.CreateInstance().CurrentProject.ProjectFile;
            var arg = $"-p \"{projectName}\"";
            ProcessHelper.StartProcessIfAlreadyRunBackToFront(toolPath,"", arg);
        }

        private void SaveAsTemplate()
        {
            // The dialog starts with the project file's name without extension. An existing
            // template name is detected ignoring case, and then the template is added only if the
            // user answers Yes; a new name is added without asking.
            var projectName = ProjectManager.CreateInstance().CurrentProject.ProjectFile;
            string fileName = Path.GetFileNameWithoutExtension(projectName);
  
            var createTemplateView = new View.Wizard.CreateTemplateView(fileName, "");
            if (createTemplateView.ShowDialog().Value)
            {
                if(ViewModel.Wizard.TemplateManager.TemplateList.Any(t => t.Name.ToLower() == createTemplateView.TemplateName.ToLower()))
                {
                    var result = MessageBox.Show(Resource.AddorReplaceTemplate, Resource.MessageBoxHeader, MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        ViewModel.Wizard.TemplateManager.Add(projectName, createTemplateView.TemplateName, createTemplateView.TemplateDescription);
                    }
                }
                else
                {
                    ViewModel.Wizard.TemplateManager.Add(projectName, createTemplateView.TemplateName, createTemplateView.TemplateDescription);
                }
            }

        }


        private void SetPassword()
        {
            // The dialog starts from the stored password. Any result other than Cancel stores
            // NewPassWord and saves the project configuration.
            View.ChangePasswordBox changePasswordBox = new View.ChangePasswordBox(ScadaServer.GetInstance(true).Project.ProjectSetting.ProjectPassword);
            changePasswordBox.Owner = Application.Current.MainWindow;
            changePasswordBox.ShowDialog();
            if (changePasswordBox.ClickButton == MessageBoxResult.Cancel)
                return;
            ScadaServer.GetInstance(true).Project.ProjectSetting.ProjectPassword = changePasswordBox.NewPassWord;
            ScadaServer.GetInstance(true).Project.SaveProjectConfiguration();
        }

        /// <summary>
        /// 输入有效性判断
        /// </summary>
        protected override bool IsValidName(string name)
        {
            // Only the shared base check applies; there is no sibling comparison as in group
            // nodes.
            if (!InValidCondition(name))
                return false;

            return true;
        }
        public override void Copy()
        {
            base.Copy();
            // Besides the base copy, the project file path is put on the system clipboard as text.
            Clipboard.SetDataObject(ProjectManager.CreateInstance().CurrentProject.ProjectFile);
        }

        protected override void AfterRename()
        {
            // Renaming goes through the project itself and is saved at once, then the child nodes
            // are discarded and rebuilt. Any failure shows its message and calls ReCaption, and
            // base.AfterRename runs in both cases.
            try
            {
                var prjManager = ProjectManager.CreateInstance();
                prjManager.CurrentProject.RenameProject(Caption);
                prjManager.CurrentProject.SaveProjectConfiguration();
                this.Children.Clear();
                AddChildrenValues();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                ReCaption();
            }
            base.AfterRename();
        }

        /// <summary>
        /// 打开工程目录
        /// </summary>
        private void OpenProjectDirectory()
        {
            ProjectManager prjManager = ProjectManager.CreateInstance();
            // Opens Windows Explorer at the folder that holds the project file.
            System.Diagnostics.Process.Start("explorer.exe", Path.GetDirectoryName(prjManager.CurrentProject.ProjectFile));
        }

        /// <summary>
        /// 添加子节点 ，先Io节点然后其他节点，按顺序
        /// </summary>
        private void AddChildrenValues()
        {
            //Io节点
            Children.Add(new IoDataExchangerNode(this) { Level = 1, IsDeletable = false });

            // The IO node is added even with no open project; every other child needs the current
            // project and is skipped when there is none.
            ProjectManager projManager = ProjectManager.CreateInstance();
            if (projManager.CurrentProject == null) { return; }

            //Variable节点
            if (projManager.CurrentProject.ServerApplets.ContainsKey("Variable"))
            {
                // The variable node is created only when the project has a Variable applet of type
                // VariableApplet. It is kept in varGroupNode so Dispose can mark it as closing the
                // project.
                VariableApplet variableApplet = projManager.CurrentProject.ServerApplets["Variable"] as VariableApplet;
                if (variableApplet != null)
                {
                    varGroupNode = new VariableGroupNode(variableApplet.RootGroup, this, true) { Level = 1, IsDeletable = false };
                    Children.Add(varGroupNode);
                }
            }

            //Struct节点
            Children.Add(new ViewModel.Struct.StructVariableGroupNode(this) { Level = 1, IsDeletable = false });
            //Window节点
            Children.Add(new WindowGroupNode(this, true,"null",true) { Level = 1, IsDeletable = false });
            // The web window node appears only when web publishing is installed, so every
            // first-level node after the window node moves by one position depending on that.
            if (LantaDex.HMI.WebDesigner.Helpers.WebHMIHelper.WebHmiInstalled)
            {
                Children.Add(new WebWindowGroupNode(this, true, "null", true) { Level = 1, IsDeletable = false });
            }
            Children.Add(new FaceplateGroupNode(this, true, "null", true) { Level = 1, IsDeletable = false });
            // Also kept in the public ReportNode field, which Dispose releases.
            ReportNode = new ReportGroupNode(this) { Level = 1, IsDeletable = false };
            Children.Add(ReportNode);
            Children.Add(new AlarmNode(this) { Level = 1, IsDeletable = false });
            Children.Add(new UserAuthorityNode(this) { Level = 1, IsDeletable = false });
            Children.Add(new ViewModel.ElectronicSign.ElectronicSignNode(this) { Level = 1, IsDeletable = false });
            Children.Add(new HistoryVariableNode(this) { Level = 1, IsDeletable = false });
            //配方
            Children.Add(new RecipeGroupNode(this) { Level = 1, IsDeletable = false });
            Children.Add(new UserScriptNode(this) {Level = 1, IsDeletable = false});
            Children.Add(new DatabaseAccessNode(this) { Level = 1, IsDeletable = false });
            Children.Add(new ViewModel.ThirdServiceNodes.ThirdServiceNode(this) { Level = 1, IsDeletable = false });
            Children.Add(new MutiLanguageNode(this) { Level = 1 , IsDeletable=false});
            Children.Add(new ProjectConfigNode(this) { Level = 1 , IsDeletable=false});
        }

        #region 工程统计
        /// <summary>
        /// 工程统计
        /// </summary>
        private void SumItem()
        {
            // Shows the project statistics window modally.
            ProjectRef.ProjectStatisticsWindow().ShowDialog();
        }
        #endregion
        #endregion
        #region fields

        /// <summary>
        /// Child nodes kept for Dispose; AddChildrenValues fills varGroupNode and ReportNode.
        /// </summary>
        private VariableGroupNode varGroupNode;
        private OperationGroupNode operationNode;
        public ReportGroupNode ReportNode;
        private UserScriptNode userScriptNode;

        #endregion

        #region constructor
        /// <summary>
        /// Project Constructor
        /// </summary>
        public ProjectNode()
        {
            ProjectManager prjManager = ProjectManager.CreateInstance();
            // The caption is the project file name without its extension; a null Parent marks this
            // node as the top of the tree.
            _caption = Path.GetFileNameWithoutExtension(prjManager.ProjectPath);
            Parent = null;

            IsExpanded = true;
            //允许项目节点改名
            IsEditable = true;
            Image = BitmapToBitmapImage(Resource.ProjectView);

            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.ProjectNodeContextMenu0,
                    Command = new DelegateCommand<object>(o => OpenProjectDirectory()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.openProjectFolder), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.ProjectNodeContextMenu2,
                    Command = ApplicationCommands.Copy,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.copybig), Width = 16, Height = 16 },
                },
                new MenuItem
                {
                    Header = Resource.ProjectNodeContextMenu1,
                    Command = new DelegateCommand<object>(o => SumItem()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.sum), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(param => Rename()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.rename), Width = 16, Height = 16 }
                },
                new Separator(),
                new MenuItem
                {
                    Header = Resource.ProjectNodePasswordHeader,
                    Command = new DelegateCommand<object>(param=>SetPassword()),
                    Icon=new Image { Source = BitmapToBitmapImage(Resource.password), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.SaveAsTemplate,
                    Command = new DelegateCommand<object>(param=>SaveAsTemplate()),
                    Icon=new Image { Source = BitmapToBitmapImage(Resource.ProjectView), Width = 16, Height = 16 }
                },
                new Separator(),
                new MenuItem
                {
                    Header = Resource.ProjectNodeCloseHeader,
                    Command = new DelegateCommand<object>(param=>OnCloseButtonClicked()),
                    Icon=new Image { Source = BitmapToBitmapImage(Resource.Close), Width = 16, Height = 16 }
                }
            };
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PackageGenerator.exe")))
            {
                // The base menu has nine entries ending with a separator and Close, so Count - 2
                // puts Pack right after Save as template and before that separator.
                ContextItems.Insert(ContextItems.Count - 2, new MenuItem
                {
                    Header = Resource.Pack,
                    Command = new DelegateCommand<object>(param => Pack()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Package), Width = 16, Height = 16 }
                });
            }

            IProjectCustomAuthorization customAurhorizationService = new ProjectCustomAutorizationService();
            if (customAurhorizationService.CanOpenUserProjectAuthorizationSettingWindow())
            {
                // Count - 1 always lands just before Close: index 9 when Pack was added, 8
                // otherwise. Either way the custom authorization item sits between the last
                // separator and Close.
                ContextItems.Insert(ContextItems.Count - 1, new MenuItem
                {
                    Header = customAurhorizationService.UserProjectAuthorizationFunctionName,
                    Command = new DelegateCommand<object>(param => customAurhorizationService.OpenUserProjectAuthorizationSettingWindow(Application.Current.MainWindow)),
                    Icon = new Image { Source = BitmapToBitmapImage(customAurhorizationService.UserProjectAuthorizationFunctionIcon), Width = 16, Height = 16 }
                });
            }

            ContextItemsVisibility = true;

            // For example, a project file named Line1 with any extension in folder F gives the
            // NodePath F\Line1.
            NodePath = Path.Combine(Path.GetDirectoryName(prjManager.ProjectPath), Path.GetFileNameWithoutExtension(prjManager.ProjectPath));
            AddChildrenValues();
        }

        #endregion

        public override void Dispose()
        {
            // Each kept child node is disposed and its field cleared, so a second call skips it.
            // The variable node is first told the project is closing.
            if (varGroupNode != null)
            {
                varGroupNode.IsCloseProject = true;
                varGroupNode.Dispose();
                varGroupNode = null;
            }

            if (ReportNode != null)
            {
                ReportNode.Dispose();
                ReportNode = null;
            }

            if (operationNode != null)
            {
                operationNode.Dispose();
                operationNode = null;
            }

            if (userScriptNode != null)
            {
                userScriptNode.Dispose();
                userScriptNode = null;
            }
        }
    }
}
