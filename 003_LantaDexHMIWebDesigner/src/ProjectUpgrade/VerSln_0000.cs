/*
 * Forms the base of a version upgrade step for a project folder. CanUpdate checks the project's
 * current version, and DoUpdate runs the config, window and other updates in that order, then
 * returns the version the project moves to. The three update hooks are empty here, so subclasses
 * supply the work, using GetJsonFilePaths, ReadJsonFile and WriteToJsonFile to load and save
 * window JSON. ProjectPath must be set before GetJsonFilePaths is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class VerSln_0000
    {
        private static readonly string WebWindowDirName = "WebGraphicPages";

        /// <summary>
        /// File names skipped when collecting window JSON.
        /// </summary>
        private static readonly List<string> FilterJsonNames = new List<string>() { "Project.json" };

        public string ProjectPath = "";

        public string AcceptVersionNum = "";

        public string UpdatedVersionNum = "";

        public VerSln_0000(string acceptVerNum, string updatedVerNum)
        {
            this.AcceptVersionNum = acceptVerNum;
            this.UpdatedVersionNum = updatedVerNum;
        }

        public bool CanUpdate(string currentVerNum)
        {
            // Exact, case-sensitive match; a null current version gives false.
            return this.AcceptVersionNum.Equals(currentVerNum);
        }

        public List<string> GetJsonFilePaths()
        {
            if (string.IsNullOrEmpty(this.ProjectPath))
            {
                throw new ArgumentNullException();
            }
            string dirPath = Path.Combine(this.ProjectPath, WebWindowDirName);
            if (Directory.Exists(dirPath))
            {
                List<string> jsonFilePaths = Directory.GetFiles(dirPath, "*.json", SearchOption.AllDirectories).ToList();
                // The text after the last separator is the file name, so a Project.json in any
                // subfolder is excluded.
                return jsonFilePaths.Where(p => !FilterJsonNames.Contains(p.Substring(p.LastIndexOf(Path.DirectorySeparatorChar) + 1))).ToList();
            }
            return new List<string>();
        }

        public JObject ReadJsonFile(string filePath)
        {
            using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8))
            {
                StringBuilder sb = new StringBuilder();
                string lineText = "";
                while ((lineText = sr.ReadLine()) != null)
                {
                    sb.AppendLine(lineText);
                }
                return JObject.Parse(sb.ToString());
            }
        }

        public void WriteToJsonFile(string filePath, JObject windowNode)
        {
            // FileMode.Truncate needs an existing file and empties it; the UTF-8 bytes are written
            // without a byte order mark.
            using (FileStream fs = new FileStream(filePath, FileMode.Truncate))
            {
                string strJson = windowNode.ToString();
                byte[] jBytes = Encoding.UTF8.GetBytes(strJson);
                fs.Write(jBytes, 0, jBytes.Length);
            }
        }

        public virtual string DoUpdate()
        {
            this.UpdateConfig();
            this.UpdateWindows();
            this.UpdateOthers();
            // Returned even when the hooks change nothing.
            return this.UpdatedVersionNum;
        }

        public virtual void UpdateConfig()
        {
        }

        public virtual void UpdateWindows()
        {
        }

        public virtual void UpdateOthers()
        {
        }
    }
}
