/*
 * Serializable data holders for one window. A window's name and content are stored as strings,
 * together with lists of image sources and report templates, each item being a path paired with
 * content. Exported struct type data is kept as well.
 */
using SCADA.HMI.Windows.HMIFaceplate.Variable;
using System.Collections.Generic;
namespace DVStudio.ViewModel
{
    [System.Serializable]
    public class WindowDataObject
    {
        public string WindowName { get; set; }
        public string WindowContent { get; set; }
        /// <summary>
        /// Both path/content lists start empty, so a new instance never returns null from them
        /// until a setter assigns null.
        /// </summary>
        private List<PathContent> imageSources = new List<PathContent>();
        public List<PathContent> ImageSources
        {
            get
            {
                return imageSources;
            }
            set
            {
                imageSources = value;
            }
        }
        private List<PathContent> reportTemplates = new List<PathContent>();
        public List<PathContent> ReportTemplates
        {
            get
            {
                return reportTemplates;
            }
            set
            {
                reportTemplates = value;
            }
        }
        /// <summary>
        /// Unlike the two lists above, this property has no initializer and stays null until it is
        /// assigned.
        /// </summary>
        public List<ExportStructTypeData> StructTypeData { get; set; }
    }
    [System.Serializable]
    public class PathContent
    {
        public string Path { get; set; }
        public string Content { get; set; }
    }
}
