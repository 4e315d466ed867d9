namespace DIAView.ElectronicSignature.FaceRecognition.Models
{
    /// <summary>
    /// The project's face recognition settings.
    /// </summary>
    public class FaceRecognitionConfig
    {
    }
}
