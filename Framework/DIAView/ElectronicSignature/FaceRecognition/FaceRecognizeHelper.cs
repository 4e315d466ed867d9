using System.IO;
using DIAView.ElectronicSignature.FaceRecognition.Models;

namespace DIAView.ElectronicSignature.FaceRecognition
{
    /// <summary>
    /// Where a project keeps its users' ID photos and face model, and the settings face recognition runs with.
    /// </summary>
    public static class FaceRecognizeHelper
    {
        private static string _projectDirectory;

        private static FaceRecognitionConfig _config;

        /// <summary>
        /// Sets the project folder and the settings (<paramref name="isDesign"/> when the designer calls).
        /// </summary>
        public static void Init(string projectDirectory, FaceRecognitionConfig config, bool isDesign = false)
        {
            _projectDirectory = projectDirectory;
            _config = config;
        }

        /// <summary>
        /// The folder of the users' ID photos (and face model) of a project.
        /// </summary>
        public static string GetUserIdPhotoBaseDir(string projectDirectory)
        {
            return Path.Combine(projectDirectory ?? string.Empty, "UserIdPhoto");
        }
    }
}
