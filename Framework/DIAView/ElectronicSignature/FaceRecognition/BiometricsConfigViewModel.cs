using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Delta.Windows.ControlCommon;
using DIAView.ElectronicSignature.FaceRecognition.Models;

namespace DIAView.ElectronicSignature.FaceRecognition
{
    /// <summary>
    /// The face recognition settings being edited.
    /// </summary>
    public class FaceRecognitionConfigUserControlViewModel : NotificationObject
    {
        public FaceRecognitionConfigUserControlViewModel(FaceRecognitionConfig config)
        {
            config = config ?? FaceRecognitionConfig.CreateDefaultSetting();
            EnableFaceRecognition = config.EnableFaceRecognition;
            VideoResolutionWidth = config.VideoResolutionWidth;
            VideoResolutionHeigh = config.VideoResolutionHeigh;
            FacePhotoWidth = config.FacePhotoWidth;
            FacePhotoHeight = config.FacePhotoHeight;
            VideoIndex = config.VideoIndex;
            RecognitionThreshold = config.RecognitionThreshold;
            EnableAliveTest = config.EnableAliveTest;
            AliveTestThreshold = config.AliveTestThreshold;
        }

        public bool EnableFaceRecognition { get; set; }
        public int VideoResolutionWidth { get; set; }
        public int VideoResolutionHeigh { get; set; }
        public int FacePhotoWidth { get; set; }
        public int FacePhotoHeight { get; set; }
        public int VideoIndex { get; set; }
        public double RecognitionThreshold { get; set; }
        public bool EnableAliveTest { get; set; }
        public double AliveTestThreshold { get; set; }
    }

    /// <summary>
    /// The users' ID photos being edited: a new photo is copied into UserPhotoTempDir\&lt;user id&gt; until it
    /// is saved.
    /// </summary>
    public class FaceCollectUserControlViewModel : NotificationObject
    {
        private readonly HashSet<UserIdPhotoInfo> _changed = new HashSet<UserIdPhotoInfo>();

        public FaceCollectUserControlViewModel(IEnumerable<UserIdPhotoInfo> photos)
        {
            Photos = new ObservableCollection<UserIdPhotoInfo>(photos ?? Enumerable.Empty<UserIdPhotoInfo>());
            UserPhotoTempDir = Path.Combine(Path.GetTempPath(), "UserIdPhoto", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The users and their photos.
        /// </summary>
        public ObservableCollection<UserIdPhotoInfo> Photos { get; }

        /// <summary>
        /// Where new photos wait until they are saved.
        /// </summary>
        public string UserPhotoTempDir { get; }

        /// <summary>
        /// Gives the user the photo of that file.
        /// </summary>
        public void SetPhoto(UserIdPhotoInfo user, string file)
        {
            var dir = Path.Combine(UserPhotoTempDir, Convert.ToString(user.UniqueIdentifier));
            Directory.CreateDirectory(dir);
            File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            user.IdPhotoPath = Path.GetFileName(file);
            user.IsDeleted = false;
            _changed.Add(user);
        }

        /// <summary>
        /// Takes the user's photo away.
        /// </summary>
        public void ClearPhoto(UserIdPhotoInfo user)
        {
            user.IdPhotoPath = string.Empty;
            user.IsDeleted = true;
            _changed.Add(user);
        }

        /// <summary>
        /// The users whose photo was set or taken away.
        /// </summary>
        public List<UserIdPhotoInfo> GetChangedUserIdPhotoList()
        {
            return _changed.ToList();
        }
    }

    /// <summary>
    /// The face recognition settings and the users' ID photos, as the biometrics window edits them.
    /// </summary>
    public class BiometricsConfigViewModel
    {
        public BiometricsConfigViewModel(FaceRecognitionConfig config, IEnumerable<UserIdPhotoInfo> photos)
        {
            FaceRecognitionConfigViewModel = new FaceRecognitionConfigUserControlViewModel(config);
            FaceCollectViewModel = new FaceCollectUserControlViewModel(photos);
        }

        public FaceRecognitionConfigUserControlViewModel FaceRecognitionConfigViewModel { get; }

        public FaceCollectUserControlViewModel FaceCollectViewModel { get; }
    }
}
