using System.IO;
using System.Windows;
using DIAView.Common.Helpers.ResourceHelpers;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Language.View;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    /// <summary>
    /// Image resources: each value is the file name of an image in the project's Image folder, picked with
    /// the image selector; the mouse over a value shows the image in a thumbnail window.
    /// </summary>
    public sealed class ResImageViewModel : ResourceViewModelBase
    {
        private const string _name = "Image";
        private readonly string _imageDirPath = Path.Combine(CommonInstance.Project.GetProjectDirectory(), "Image");
        private ThrumbWindow _thrumbWindow;

        internal ResImageViewModel(ResourceManagerment resourceManagerment, ResourceGroup resourceGroup)
        {
            this.ResourceManagerment = resourceManagerment;
            this.Type = ResourceType.Image;
            IsPreview = true;
            this.ResourceGroup = resourceGroup;
            Init();
        }

        public override void AddResItem(string name)
        {
            var path = "";
            if (OpenSelectWindow(ref path))
            {
                if (string.IsNullOrEmpty(name)) name = _name;
                name = this.ResourceManagerment.GenerateUniqueName(name);
                ResourceDt.Rows.Add(name, path);
                RowNameIndex.Add(name, new ResRowMap(System.Guid.NewGuid().ToString(), ResourceDt.Rows.Count - 1));
                IsChanged = true;
            }
        }

        public override void InsertResItem(string name, int index)
        {
            var path = "";
            if (OpenSelectWindow(ref path))
            {
                if (string.IsNullOrEmpty(name)) name = _name;
                name = this.ResourceManagerment.GenerateUniqueName(name);
                var row = ResourceDt.NewRow();
                row.ItemArray = new object[] { name, path };
                ResourceDt.Rows.InsertAt(row, index);
                foreach (var map in RowNameIndex)
                {
                    if (map.Value.RowIndex >= index) map.Value.RowIndex++;
                }
                RowNameIndex.Add(name, new ResRowMap(System.Guid.NewGuid().ToString(), index));
                IsChanged = true;
            }
        }

        public override bool OpenSelectWindow(ref string path)
        {
            var selector = new ImageSelector(_imageDirPath) { Owner = Application.Current.MainWindow };
            if (!string.IsNullOrEmpty(path))
            {
                selector.SetImagePath(Path.Combine(_imageDirPath, path));
            }
            if (selector.ShowDialog() == true && !string.IsNullOrEmpty(selector.VoildFilePath))
            {
                // Only the file name is kept: the files are in the project's Image folder.
                path = Path.GetFileName(selector.VoildFilePath);
                return true;
            }
            return false;
        }

        internal override void MouseEnter(string path)
        {
            if (!IsPreview || string.IsNullOrEmpty(path)) return;
            if (_thrumbWindow == null)
            {
                _thrumbWindow = new ThrumbWindow(CommonInstance.Project.GetProjectDirectory());
            }
            _thrumbWindow.ImagePath = path;
        }

        internal override void MouseLeave()
        {
            if (_thrumbWindow != null) _thrumbWindow.Hide();
        }

        public override void Close()
        {
            if (_thrumbWindow != null) _thrumbWindow.Close();
            _thrumbWindow = null;
            ResourceManagerment.ResourceViewModels.Remove(Type);
        }
    }
}
