namespace DIAView.ElectronicSignature.FaceRecognition.Models
{
    /// <summary>
    /// A user's ID photo for face recognition.
    /// </summary>
    public class UserIdPhotoInfo
    {
        /// <summary>
        /// The user's unique id (the photo folder is named after it).
        /// </summary>
        public int UniqueIdentifier { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// The photo's file name; empty when the user has none.
        /// </summary>
        public string IdPhotoPath { get; set; }

        /// <summary>
        /// Whether the photo was taken away.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
