using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DVStudio.Resources;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Report;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using SCADA.RTDB.Model.Report;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// Project tree entry of one report template, &lt;project&gt;\&lt;NodePath&gt;.stl, opened in 004's
    /// report designer.
    /// </summary>
    public class ReportNode : NodeBase
    {
        private readonly ReportApplet _reportApplet;

        private DiaViewMainControl _reportControl;

        /// <summary>
        /// With isLoad false this is a new template: an empty one is written and listed in the applet.
        /// </summary>
        public ReportNode(ReportApplet applet, NodeBase parent, string name, bool isLoad)
        {
            _reportApplet = applet;
            Parent = parent;
            NodePath = Path.Combine(parent.NodePath, name);
            _caption = name;
            IsEditable = true;
            Image = BitmapToBitmapImage(Resource.Edit);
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
                }
            };
            ContextItemsVisibility = true;
            if (!isLoad)
            {
                string filePath = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                var control = NewControl();
                control.OpenFileName = filePath;
                control.SaveTemplateNoGen();
                _reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Add(name, "\\" + NodePath + ".stl");
                ReportGroupNode.SaveProject();
            }
        }

        /// <summary>
        /// The template's file.
        /// </summary>
        public string FilePath
        {
            get { return Path.Combine(_reportApplet.HmiReportConfiguration.ProjectDirectory, NodePath + ".stl"); }
        }

        private static DiaViewMainControl NewControl()
        {
            var control = new DiaViewMainControl();
            control.SetExternDataSource(new ExternData(HmiManager.GetInstance().CommonConversion));
            return control;
        }

        /// <summary>
        /// Opens the template in the report designer, with the report ribbon.
        /// </summary>
        public override object CreateView()
        {
            if (!File.Exists(FilePath))
            {
                Image = BitmapToBitmapImage(Resource.WindowRedCross);
                MessageBox.Show(Resource.MessageBoxContent5, Resource.MessageBoxHeader2, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
            if (_reportControl == null)
            {
                _reportControl = NewControl();
                _reportControl.OpenFileName = FilePath;
                _reportControl.OpenFileForDataTemplate(FilePath);
            }
            _reportControl.Name = "Report_" + Caption;
            var binding = new ReportCommandBinding(Application.Current.MainWindow.DataContext as MainViewModel, _reportControl);
            _reportControl.Tag = binding;
            binding.InitCommand(_reportControl);
            return _reportControl;
        }

        /// <summary>
        /// A template name is unique over the project's templates (ignoring case).
        /// </summary>
        protected override bool IsValidName(string name)
        {
            if (!InValidCondition(name))
            {
                return false;
            }
            if (_reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates
                .Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(p.Name, Caption, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(Resource.MessageBoxContent1, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the file to the new name and renames the template in the applet.
        /// </summary>
        protected override void AfterRename()
        {
            string oldFile = Path.Combine(_reportApplet.HmiReportConfiguration.ProjectDirectory, OldNodePath + ".stl");
            base.AfterRename();
            string newFile = FilePath;
            if (File.Exists(oldFile) && !string.Equals(oldFile, newFile, StringComparison.OrdinalIgnoreCase))
            {
                if (File.Exists(newFile))
                {
                    File.Delete(newFile);
                }
                File.Move(oldFile, newFile);
            }
            var page = _reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates
                .FirstOrDefault(p => string.Equals(p.Name, OldCaption, StringComparison.OrdinalIgnoreCase));
            if (page != null)
            {
                page.Name = Caption;
                page.Path = "\\" + NodePath + ".stl";
            }
            if (_reportControl != null)
            {
                _reportControl.OpenFileName = newFile;
            }
            ReportGroupNode.SaveProject();
        }

        public override bool Delete()
        {
            if (!base.Delete())
            {
                return false;
            }
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
            _reportApplet.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Remove(Caption);
            ReportGroupNode.SaveProject();
            return true;
        }

        public override void Copy()
        {
            base.Copy();
            CopyStateClass.Instance.ReportCopyState = true;
        }

        public override void Dispose()
        {
            base.Dispose();
            _reportControl = null;
        }
    }
}
