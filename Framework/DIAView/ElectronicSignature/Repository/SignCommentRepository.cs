using System.IO;
using DIAView.ElectronicSignature.Model;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace DIAView.ElectronicSignature.Repository
{
    /// <summary>
    /// Keeps the open project's signing comments in RTDB/SignComment.json in its folder.
    /// </summary>
    public class SignCommentRepository : ISignCommentRepository
    {
        private static string FilePath
        {
            get
            {
                var project = ProjectManager.CreateInstance().CurrentProject;
                return project == null ? null : Path.Combine(project.GetProjectDirectory(), "RTDB", "SignComment.json");
            }
        }

        /// <summary>
        /// Reads the comments (none when nothing was saved).
        /// </summary>
        public SignCommentData Load()
        {
            var path = FilePath;
            if (path == null || !File.Exists(path))
            {
                return new SignCommentData();
            }
            return JsonConvert.DeserializeObject<SignCommentData>(File.ReadAllText(path)) ?? new SignCommentData();
        }

        /// <summary>
        /// Writes the comments.
        /// </summary>
        public void Save(SignCommentData data)
        {
            var path = FilePath;
            if (path == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
        }
    }
}
