using System;
using LantaDex.HMI.Designer.Xaml;
using SCADA.HMI.Windows.HMIFaceplate;

namespace LantaDex.HMI.Designer.View
{
    /// <summary>
    /// The designer of a panel template (a FaceplateTemplates\*.fpt file of the project).
    /// </summary>
    public class HMIFaceplateDesignControl : HMIElementDesigner
    {
        /// <summary>
        /// The edited template.
        /// </summary>
        public HMIFaceplateTemplate Faceplate
        {
            get { return ViewModel == null ? null : ViewModel.DesignedPanel as HMIFaceplateTemplate; }
        }

        /// <summary>
        /// Reads the template of a file; false (with the reason) when it can't be read.
        /// </summary>
        public bool LoadFaceplate(string projectPath, string filePath, out string message)
        {
            message = string.Empty;
            try
            {
                var faceplate = SaveAsXaml.Load<HMIFaceplateTemplate>(filePath);
                if (faceplate == null)
                {
                    message = filePath + " holds no panel template.";
                    return false;
                }
                Show(faceplate, projectPath, filePath);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Makes a new, empty template of that name, saved to the file.
        /// </summary>
        public bool CreateFaceplate(string projectPath, string filePath, string name)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            var faceplate = new HMIFaceplateTemplate { Name = name, NamePath = name, Width = 200, Height = 150 };
            Show(faceplate, projectPath, filePath);
            return SaveXaml();
        }

        /// <summary>
        /// Writes the template to its file, and tells the windows it changed.
        /// </summary>
        public override bool SaveXaml()
        {
            if (!base.SaveXaml())
            {
                return false;
            }
            HMIFaceplateManager.Instance.OnUpdateTemplate(Faceplate.Id);
            return true;
        }

        /// <summary>
        /// Writes the template to its file.
        /// </summary>
        public bool BaseSaveXaml()
        {
            return base.SaveXaml();
        }
    }
}
