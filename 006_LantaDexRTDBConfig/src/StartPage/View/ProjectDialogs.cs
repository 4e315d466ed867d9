using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.StartPage.Model;

namespace LantaDex.RTDB.Config.StartPage.View
{
    /// <summary>
    /// Asks for a project's name, folder, description and environment version (for a new project, or the new
    /// name of an existing one).
    /// </summary>
    public class CreateProjectView : FormDialog
    {
        public CreateProjectView() : this(null)
        {
        }

        public CreateProjectView(ProjectRecord record) : base(record == null ? Resource.NewProject : Resource.RenameProject)
        {
            var name = AddRow(Resource.Name, new TextBox());
            var position = new TextBox { MinWidth = 200 };
            var browse = new Button { Content = "...", MinWidth = 30, Margin = new Thickness(5, 0, 0, 0) };
            browse.Click += (sender, e) =>
            {
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = position.Text })
                {
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        position.Text = dialog.SelectedPath;
                    }
                }
            };
            var positionRow = new DockPanel();
            DockPanel.SetDock(browse, Dock.Right);
            positionRow.Children.Add(browse);
            positionRow.Children.Add(position);
            AddRow(Resource.Folder, positionRow);
            var description = AddRow(Resource.Description, new TextBox { AcceptsReturn = true, Height = 50 });
            var environment = AddRow(Resource.EnvironmentVersion, new TextBox { Text = "1" });
            if (record != null)
            {
                name.Text = record.Name;
                var folder = Path.GetDirectoryName(record.ProjectPath);
                position.Text = string.IsNullOrEmpty(folder) ? string.Empty : Path.GetDirectoryName(folder);
                description.Text = record.Description;
                environment.Text = record.EnvironmentVersion.ToString();
                position.IsEnabled = false;
                browse.IsEnabled = false;
            }
            Accept = () =>
            {
                int version;
                if (string.IsNullOrWhiteSpace(name.Text) || name.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    MessageBox.Show(this, Resource.ProjectNameNotValid);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(position.Text) || !Directory.Exists(position.Text))
                {
                    MessageBox.Show(this, Resource.FolderNotExist);
                    return false;
                }
                if (record == null && Directory.Exists(Path.Combine(position.Text, name.Text.Trim())))
                {
                    MessageBox.Show(this, Resource.FolderExists);
                    return false;
                }
                ProjectName = name.Text.Trim();
                ProjectPosition = position.Text.Trim();
                ProjectDescription = description.Text;
                EnvironmentVersion = int.TryParse(environment.Text, out version) ? version : 1;
                return true;
            };
        }

        public string ProjectName { get; private set; }

        /// <summary>
        /// The folder the project's folder goes in.
        /// </summary>
        public string ProjectPosition { get; private set; }

        public string ProjectDescription { get; private set; }

        public int EnvironmentVersion { get; private set; } = 1;
    }

    /// <summary>
    /// Asks whether a project leaves only the list of recent projects or is deleted with its files.
    /// </summary>
    public class DeleteProjectList : FormDialog
    {
        public DeleteProjectList() : base(Resource.DeleteProject)
        {
            var onlyList = AddRow(string.Empty, new RadioButton { Content = Resource.RemoveFromList, IsChecked = true, GroupName = "Delete" });
            var withFiles = AddRow(string.Empty, new RadioButton { Content = Resource.DeleteWithFiles, GroupName = "Delete" });
            Accept = () =>
            {
                DeleteOnlyList = onlyList.IsChecked == true;
                DeleteWithFiles = withFiles.IsChecked == true;
                return true;
            };
        }

        /// <summary>
        /// The project is only taken off the list.
        /// </summary>
        public bool DeleteOnlyList { get; private set; }

        /// <summary>
        /// The project's folder is deleted too.
        /// </summary>
        public bool DeleteWithFiles { get; private set; }
    }
}
