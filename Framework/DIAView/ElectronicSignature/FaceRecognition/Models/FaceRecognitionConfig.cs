namespace DIAView.ElectronicSignature.FaceRecognition.Models
{
    /// <summary>
    /// The project's face recognition settings.
    /// </summary>
    public class FaceRecognitionConfig
    {
        /// <summary>
        /// Users may sign in by face.
        /// </summary>
        public bool EnableFaceRecognition { get; set; }
    }
}
