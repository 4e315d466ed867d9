namespace DIAView.ElectronicSignature.FaceRecognition.Models
{
    /// <summary>
    /// A user's ID photo for face recognition.
    /// </summary>
    public class UserIdPhotoInfo
    {
    }
}
