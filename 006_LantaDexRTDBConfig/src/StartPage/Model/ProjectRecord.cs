/*
 * Holds one project's metadata for the start page as a change-notifying, XML-serializable record.
 * Most setters raise a property-changed notification through the base class on every call, while
 * the two version setters raise it only when they accept the value. Version strings are cut down
 * to their first three dot-separated parts. The screen size is kept as one Pixel string, and Width
 * and Height parse it again on each read, with fallbacks of 1366 and 768. Width, Height and
 * IsVisibility are left out of XML serialization.
 */
using System;
using System.Linq;

using Delta.Windows.ControlCommon;
using System.Xml.Serialization;

namespace LantaDex.RTDB.Config.StartPage.Model
{
    [Serializable]
    public class ProjectRecord : NotificationObject
    {
        private string _name;
        private string _pixel;
        private DateTime _createTime;
        private string _currentVersion;
        private string _initialVersion;
        private DateTime _modifyTime;
        private string _projectPath;
        private string _description;
        private bool _isVisibility;
        private int _environmentVersion;

        /// <summary>
        /// project name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // A null or empty name keeps the previous name, but the notification below is
                // still raised.
                if (value != _name && !string.IsNullOrEmpty(value))
                {
                    _name = value;
                }
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// create time
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createTime; }
            set
            {
                _createTime = value;
                RaisePropertyChanged("CreateTime");
            }
        }

        /// <summary>
        /// current version
        /// </summary>
        public string CurrentVersion
        {
            get { return _currentVersion; }
            set
            {
                // Keeps only major.minor.build, so "2.1.5.1234" is stored as "2.1.5". A value with
                // fewer than three parts, such as "2.1" or "2", is ignored: the old value stays
                // and no notification is raised.
                if (value.Contains("."))
                {
                    string[] data = value.Split('.');
                    if (data.Length >= 3)
                    {
                        _currentVersion = data[0] + "." + data[1] + "." + data[2];
                        RaisePropertyChanged("CurrentVersion");
                    }
                }
            }
        }

        /// <summary>
        /// initial version
        /// </summary>
        public string InitialVersion
        {
            get { return _initialVersion; }
            set
            {
                if (value.Contains("."))
                {
                    string[] data = value.Split('.');
                    if (data.Length >= 3)
                    {
                        _initialVersion = data[0] + "." + data[1] + "." + data[2];
                        RaisePropertyChanged("InitialVersion");
                    }
                }
            }
        }

        /// <summary>
        /// modify time
        /// </summary>
        public DateTime ModifyTime
        {
            get { return _modifyTime; }
            set
            {
                _modifyTime = value;
                RaisePropertyChanged("ModifyTime");
            }
        }

        /// <summary>
        /// environment version
        /// </summary>
        public int EnvironmentVersion
        {
            get { return _environmentVersion; }
            set
            {
                // The comparison only guards the assignment, so the notification is raised even
                // when the value is unchanged.
                if (value != _environmentVersion)
                {
                    _environmentVersion = value;
                }
                RaisePropertyChanged("EnvironmentVersion");
            }
        }

        /// <summary>
        /// Screen resolution
        /// </summary>
        public string Pixel
        {
            get { return _pixel; }
            set
            {
                // Expected in the form "width*height", for example "1920*1080". Width and Height
                // read this string rather than keeping values of their own.
                _pixel = value;
                RaisePropertyChanged("Pixel");
            }
        }

        /// <summary>
        /// Screen width
        /// </summary>
        [XmlIgnore]
        public int Width
        {
            get
            {
                // "1920*1080" splits into "1920" and "1080" and yields 1920. If the first part
                // does not parse, as in "abc*1080", the width falls back to 1366.
                string[] data = this.Pixel.Split('*');
                int width;
                if (int.TryParse(data[0], out width))
                    return width;
                return 1366;
            }
        }

        /// <summary>
        /// Screen height
        /// </summary>
        [XmlIgnore]
        public int Height
        {
            get
            {
                string[] data = this.Pixel.Split('*');
                // Without a '*' the split returns one element, so "1920" gives Width 1920 but
                // Height 768.
                if (data.Length <= 1)
                    return 768;
                int height;
                if (int.TryParse(data[1], out height))
                    return height;
                return 768;
            }
        }

        /// <summary>
        /// project Path
        /// </summary>
        public string ProjectPath
        {
            get { return _projectPath; }
            set
            {
                _projectPath = value;
                RaisePropertyChanged("ProjectPath");
            }
        }

        /// <summary>
        /// project description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// visibility
        /// </summary>
        [XmlIgnore]
        public bool IsVisibility
        {
            // Because this property is ignored by XmlSerializer, a record read back from XML
            // starts with false here.
            get { return _isVisibility; }
            set
            {
                _isVisibility = value;
                RaisePropertyChanged("IsVisibility");
            }
        }
    }
}
