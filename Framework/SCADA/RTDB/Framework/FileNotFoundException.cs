using System;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// A project file that isn't there.
    /// </summary>
    [Serializable]
    public class FileNotFoundException : Exception
    {
        public FileNotFoundException(string fileName) : base("File not found: " + fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// The missing file.
        /// </summary>
        public string FileName { get; }
    }
}
