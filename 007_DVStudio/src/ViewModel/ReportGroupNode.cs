using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DVStudio.Resources;
using DVStudio.ViewModel.SqlConfig;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.ViewModel.SqlConfig;
using LantaDex.IOC.BB.Views.SqlConfig;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.Report;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// Project tree folder of the report templates (&lt;project&gt;\ReportTemplates\*.stl), a
    /// <see cref="ReportNode"/> per template of the project's "Report" applet.
    /// </summary>
    public class ReportGroupNode : NodeBase
    {
        private const string TemplateFolder = "ReportTemplates";

        private readonly ReportApplet _reportApplet;

        /// <summary>
        /// Makes the "Report" applet when the project has none and a node per template.
        /// </summary>
        public ReportGroupNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resource.ReportGroupNodeCaption;
            NodePath = TemplateFolder;
            Image = BitmapToBitmapImage(Resource.Folder);
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.ReportGroupNodeNew,
                    Command = new DelegateCommand<object>(param => AddReport()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.add), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = LantaDex.IOC.BB.Resources.Resource.SqlConfig_Manage,
                    Command = new DelegateCommand<object>(param => ManageSql())
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuPaste,
                    Command = ApplicationCommands.Paste,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.pastebig), Width = 16, Height = 16 }
                }
            };
            ContextItemsVisibility = true;

            ProjectManager pm = ProjectManager.CreateInstance();
            if (!pm.CurrentProject.ServerApplets.ContainsKey("Report"))
            {
                pm.CurrentProject.AddApplet("Report", "", false, false, false);
            }
            _reportApplet = pm.CurrentProject.ServerApplets["Report"] as ReportApplet;
            if (_reportApplet == null)
            {
                return;
            }
            foreach (HMIReportPage page in _reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates)
            {
                Children.Add(new ReportNode(_reportApplet, this, page.Name, true));
            }
        }

        private void AddReport()
        {
            if (_reportApplet == null)
            {
                return;
            }
            string name = GenerateDefaultUniqueName();
            var node = new ReportNode(_reportApplet, this, name, false);
            Children.Add(node);
            OnNodeAdded(node);
            IsExpanded = true;
        }

        /// <summary>
        /// The report queries (kept beside the templates), their tables and columns read through the
        /// project's database items.
        /// </summary>
        private void ManageSql()
        {
            var dbApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets.Values.OfType<DbApplet>().FirstOrDefault();
            if (dbApplet == null)
            {
                return;
            }
            var viewModel = new ReportSqlManageViewModel(new SqlConfigJsonReporitory(), new DbAccessOperator(DVCommonFramework.GetInstance(), dbApplet),
                SqlConfigOptions.Instance.ReportInfoProvider);
            new ReportSqlManageView(viewModel) { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        /// <summary>
        /// "Report" followed by the lowest number no template uses (ignoring case).
        /// </summary>
        private string GenerateDefaultUniqueName()
        {
            var pages = _reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates;
            int i = 0;
            while (pages.Any(p => string.Equals(p.Name, "Report" + i, StringComparison.OrdinalIgnoreCase)))
            {
                i++;
            }
            return "Report" + i;
        }

        /// <summary>
        /// Pastes a copied report as a new template of its own name.
        /// </summary>
        public override void Paste()
        {
            if (CopiedNode is ReportNode && _reportApplet != null)
            {
                string source = Path.Combine(_reportApplet.HmiReportConfiguration.ProjectDirectory, CopiedNode.NodePath + ".stl");
                if (!File.Exists(source))
                {
                    return;
                }
                string name = GenerateDefaultUniqueName();
                var node = new ReportNode(_reportApplet, this, name, true);
                _reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Add(name, "\\" + node.NodePath + ".stl");
                Children.Add(node);
                OnNodePasted(CopiedNode.NodePath, node.NodePath, node);
                SaveProject();
            }
            IsExpanded = true;
        }

        internal static void SaveProject()
        {
            var project = ProjectConfigManager.GetInstance<IProject>();
            if (project != null)
            {
                project.SaveProjectConfiguration();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (var child in Children.OfType<ReportNode>())
            {
                child.Dispose();
            }
        }
    }
}
