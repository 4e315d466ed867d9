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

        /// <summary>
        /// The camera's picture size.
        /// </summary>
        public int VideoResolutionWidth { get; set; } = 640;

        public int VideoResolutionHeigh { get; set; } = 480;

        /// <summary>
        /// The size ID photos are kept in.
        /// </summary>
        public int FacePhotoWidth { get; set; } = 240;

        public int FacePhotoHeight { get; set; } = 320;

        /// <summary>
        /// Which camera is used (0 the first).
        /// </summary>
        public int VideoIndex { get; set; }

        /// <summary>
        /// How alike a face must be to its ID photo to be recognised (0 to 1).
        /// </summary>
        public double RecognitionThreshold { get; set; } = 0.8;

        /// <summary>
        /// Whether a live person is required (not a photo).
        /// </summary>
        public bool EnableAliveTest { get; set; }

        public double AliveTestThreshold { get; set; } = 0.5;

        /// <summary>
        /// The settings a project starts with.
        /// </summary>
        public static FaceRecognitionConfig CreateDefaultSetting()
        {
            return new FaceRecognitionConfig();
        }
    }
}
