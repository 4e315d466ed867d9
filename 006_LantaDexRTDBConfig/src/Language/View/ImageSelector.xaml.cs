/*
 * Lets the user pick an image file, preview it in ImageViewer, optionally crop it with a movable
 * rectangle, and on OK write it into ImageDir under the source file's name. SetImagePath validates
 * and loads a file, setting _fileName, IsGifImage and IsEdited; Refresh then enables the controls
 * that fit that state. SelectArea shows or parks the crop rectangle, and Crop maps it from viewer
 * coordinates to image pixels and replaces the preview. The OK handler reads IsEdited and
 * IsGifImage to decide between copying the original file and saving the in-memory image.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using DIAView.Common;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ImageSelector;
using LantaDex.RTDB.Config.Language.ViewModel;
using Microsoft.Win32;
using Resource = DIAView.Common.Resources.Resource;
using Size = System.Drawing.Size;

namespace LantaDex.RTDB.Config.Language.View
{
	/// <summary>
	/// ImageSelector.xaml 的交互逻辑
	/// </summary>
	public partial class ImageSelector
	{
		private CropAreaRectangle _cropAreaRectangle;
		/// <summary>
		/// Used as the viewer size, as the target size for Fill, and as the reference height for
		/// the optimum-proportion aspect.
		/// </summary>
		private readonly Size _orientationSize = new Size(720, 400);
		private string _fileName;
		private Image _image;
		private ImageFormat _currentImageFormat = ImageFormat.Jpeg;
		public bool IsEdited { get; set; } = false;
		public delegate void ChangeImageSize(Size imageSize);
		public event ChangeImageSize ChangeImageSizeEvent;
		public bool IsSelectArea { get; set; }
		public string ImageDir { get; set; }
		public string VoildFilePath { get; set; }
		public bool IsGifImage { get; set; }

		public ImageSelector(string imageDir)
		{
			this.InitializeComponent();
			this.ImageDir = imageDir;
			// The rectangle starts off-screen at (-100,-100) so nothing is drawn until
			// SelectArea(false) moves it into view.
			this._cropAreaRectangle = new CropAreaRectangle(new System.Drawing.Rectangle(-100, -100, 10, 10));
			this._cropAreaRectangle.SetPictureBox(this.ImageViewer);
			this._cropAreaRectangle.AllowDeformingDuringMovement = true;
			this.ImageViewer.MinimumSize = new System.Drawing.Size(10, 10);
			this.ImageViewer.Size = _orientationSize;
			this.DataContext = this.CropAreaRectangle;
			// No image is loaded yet, so this disables every tool, including OK.
			Refresh();       
        }
        public CropAreaRectangle CropAreaRectangle
        {
			get
			{
                // Created lazily with the same off-screen placement when the field is null.
                return _cropAreaRectangle ?? (_cropAreaRectangle =
	                       new CropAreaRectangle(new Rectangle(-100, -100, 10, 10)));
			}
			set
			{
                _cropAreaRectangle = value;

			}
        }
       private void OkButton_OnClick_Click(object sender, RoutedEventArgs e)
        {
	        try
	        {
		        // For example ImageDir "pics" and a source "other\a.png" give "pics\a.png"; if
		        // that equals the source path, the file is already in place and nothing is
		        // written.
		        VoildFilePath = System.IO.Path.Combine(ImageDir, System.IO.Path.GetFileName(_fileName));
		        if (string.Equals(VoildFilePath, _fileName))
		        {
			        this.DialogResult = true;
			        return;
		        }
		        if (IsGifImage)
		        {
			        string folder = Path.GetDirectoryName(VoildFilePath);
			        // An empty folder returns without setting DialogResult, so the dialog stays
			        // open.
			        if (string.IsNullOrEmpty(folder))
				        return;
			        if (!Directory.Exists(folder))
			        {
				        Directory.CreateDirectory(folder);
			        }
			        // GIFs are re-read from the source file and saved with the GIF format, since
			        // the preview only holds them by location.
			        Image image = Image.FromFile(_fileName);
			        if (File.Exists(VoildFilePath))
			        {
				        File.Delete(VoildFilePath);
			        }
			        image.Save(VoildFilePath, _currentImageFormat);
			        image.Dispose();
		        }
		        else
		        {
			        string folder = Path.GetDirectoryName(VoildFilePath);
			        if (string.IsNullOrEmpty(folder))
				        return;
			        if (!Directory.Exists(folder))
			        {
				        Directory.CreateDirectory(folder);
			        }
			        // The cloned preview image is what gets saved when the image was cropped.
			        var image = (Image) ImageViewer.Image.Clone();
			        if (File.Exists(VoildFilePath))
			        {
				        File.Delete(VoildFilePath);
			        }
			        // An unedited image is copied byte for byte, keeping its original format; only
			        // a cropped image is re-encoded.
			        if (!IsEdited && ImageViewer.Image != null)
			        {
				        File.Copy(_fileName, VoildFilePath, true);
				        this.DialogResult = true;
				        return;
			        }
			        image.Save(VoildFilePath, _currentImageFormat);
			        image.Dispose();
		        }
	        }
	        catch (Exception exception)
	        {
		        // Any failure is shown and the dialog stays open, because DialogResult is not set.
		        MessageBox.Show(this, exception.Message);
		        return;
	        }
	        this.DialogResult = true;
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
	        DialogResult = false;
        }

        private void Refresh()
        {
	        // No image: every tool is off. A GIF: only OK is on, because the crop tools work on
	        // ImageViewer.Image. Otherwise: every tool is on.
	        if (ImageViewer.Image == null && !IsGifImage)
	        {
		        SelectAreaButton.IsEnabled = false;
		        OriginalSixeButton.IsEnabled = false;
		        OptimumProportionButton.IsEnabled = false;
		        Slider.IsEnabled = false;
		        OkButton.IsEnabled = false;
		        FillButton.IsEnabled = false;
	        }
	        else if (IsGifImage)
	        {
		        SelectAreaButton.IsEnabled = false;
		        OriginalSixeButton.IsEnabled = false;
		        OptimumProportionButton.IsEnabled = false;
		        Slider.IsEnabled = false;
		        OkButton.IsEnabled = true;
		        FillButton.IsEnabled = false;
	        }
	        else
	        {
		        SelectAreaButton.IsEnabled = true;
		        OriginalSixeButton.IsEnabled = true;
		        OptimumProportionButton.IsEnabled = true;
		        Slider.IsEnabled = true;
		        OkButton.IsEnabled = true;
		        FillButton.IsEnabled = true;
	        }
	        // A source that already lives in ImageDir cannot have an area selected.
	        if (!string.IsNullOrEmpty(_fileName) && File.Exists(_fileName))
	        {
		        string voildPath = System.IO.Path.Combine(ImageDir, System.IO.Path.GetFileName(_fileName));
		        if (string.Equals(voildPath, _fileName))
		        {
			       SelectAreaButton.IsEnabled = false;
		        }
	        }
		}

		private void SelectImageButton_OnClick(object sender, RoutedEventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog()
			{
				Filter = LantaDex.RTDB.Config.Resources.Resource.ImageFileter,
				Title = LantaDex.RTDB.Config.Resources.Resource.Open
			};
			bool? isOk = openFileDialog.ShowDialog();
			// Continues only when the dialog is confirmed and the chosen file still exists.
			if (isOk == true && File.Exists(openFileDialog.FileName))
			{
				SetImagePath(openFileDialog.FileName);
			}
		}
		public  void SetImagePath(string imagePath)
		{
			if (!File.Exists(imagePath))
			{
				
				// A missing path is ignored silently, and Refresh is not called.
				return;
			}
			try
			{
				// The extension is lowercased, so ".GIF" is treated as ".gif".
				string suffix = System.IO.Path.GetExtension(imagePath).ToLower();
				IsGifImage = suffix.ToLower() == ".gif";
				if (IsGifImage)
				{
					_fileName = imagePath;
					IsEdited = false;
					// A GIF skips the extension and size checks and is displayed by location
					// rather than through ImageHelper.
					ImageViewer.ImageLocation = _fileName;
					_currentImageFormat = ImageFormat.Gif;
				}
				else
				{
					var pathextension = suffix;
					var isImage = ValidatePathExtension(pathextension);
					if (!isImage)
					{
						DIAViewMessageBoxHelper.ShowErrorMessageBox(
							string.Format(Resource.NotSupportImageFormat, pathextension));
						// Returning here also skips Refresh, so the previous image and control
						// states remain.
						return;
					}
					var fileInfo = new System.IO.FileInfo(imagePath);
					var sizeConfig = ConfigurationManager.AppSettings["ImageSizeConfig"];
					// The size is counted in whole KB by integer division: a 2047-byte file counts
					// as 1. A missing setting converts to 0, which rejects any file of 1024 bytes
					// or more.
					if ((fileInfo.Length / 1024) > Convert.ToDouble(sizeConfig))
					{
						DIAViewMessageBoxHelper.ShowErrorMessageBox(Resource.SizeError);
						return;
					}
					ImageViewer.Image = ImageHelper.ToImage(imagePath);
					_fileName = imagePath;
					IsEdited = false;
				}
			}
			catch (Exception exception)
			{
				// After an exception is shown, Refresh still runs with whatever state was set
				// before the failure.
				DIAViewMessageBoxHelper.ShowErrorMessageBox(exception.Message);
			}
			Refresh();
		}

		private void SelectAreaButton_OnClick(object sender, RoutedEventArgs e)
		{
			if (!IsSelectArea)
			{
				SelectArea(false);
			}
			else
			{
				SelectArea(true);
			}
			this.ImageViewer.Refresh();		
		}
		
		/// <summary>
		/// True parks the rectangle off-screen at 1x1 and re-enables the aspect and fill tools.
		/// False shows a 100x100 rectangle at (10,10) and disables those tools while selecting.
		/// </summary>
		private void SelectArea(bool isHide)
		{
			if (isHide)
			{
				IsSelectArea = false;
				_cropAreaRectangle.Rect.X = -100;
				_cropAreaRectangle.Rect.Y = -100;
				_cropAreaRectangle.Rect.Width = 1;
				_cropAreaRectangle.Rect.Height = 1;
				_cropAreaRectangle.Active = false;
				OriginalSixeButton.IsEnabled = true;
				OptimumProportionButton.IsEnabled = true;
				FillButton.IsEnabled = true;
			}
			else
			{
				IsSelectArea = true;
				_cropAreaRectangle.Active = true;
				_cropAreaRectangle.Rect.Width = 100;
				_cropAreaRectangle.Rect.Height = 100;
				_cropAreaRectangle.Rect.X = 10;
				_cropAreaRectangle.Rect.Y = 10;
				OriginalSixeButton.IsEnabled = false;
				OptimumProportionButton.IsEnabled = false;
				FillButton.IsEnabled = false;
			}
		}

		private void CropButton_OnClick(object sender, RoutedEventArgs e)
		{
			Crop();
		}

		private void Crop()
		{
			if(!IsSelectArea)
				return;
			try
			{
			
				// The rectangle is in viewer coordinates. Dividing by viewer-to-image ratios gives
				// image pixels: a 720-wide viewer over a 1440-wide image gives 0.5, so X 10 and
				// width 100 become X 20 and width 200.
				var widthRatio = (float)ImageViewer.Width / ImageViewer.Image.Width;
				var heightRatio = (float)ImageViewer.Height / ImageViewer.Image.Height;
				_cropAreaRectangle.Rect.X = (int)(_cropAreaRectangle.Rect.X / widthRatio);
				_cropAreaRectangle.Rect.Y = (int)(_cropAreaRectangle.Rect.Y / heightRatio);
				var newWidth = (int)(_cropAreaRectangle.Rect.Width / widthRatio);
				// The width is trimmed so the region ends at the image's right edge: an image 210
				// wide with X 20 and width 200 gives width 190.
				_cropAreaRectangle.Rect.Width =
					_cropAreaRectangle.Rect.X + newWidth > ImageViewer.Image.Width
						?
						ImageViewer.Image.Width - _cropAreaRectangle.Rect.X
						:
						newWidth;
				var newHeight = (int)(_cropAreaRectangle.Rect.Height / heightRatio);
				_cropAreaRectangle.Rect.Height =
					_cropAreaRectangle.Rect.Y + newHeight > ImageViewer.Image.Height
						?
						ImageViewer.Image.Height - _cropAreaRectangle.Rect.Y
						:
						newHeight;

				Bitmap bitmap = new Bitmap(this.ImageViewer.Image);
				// Clone must run before SelectArea(true), because that call resets Rect to the
				// off-screen 1x1 values.
				Bitmap targetBitmap = bitmap.Clone(_cropAreaRectangle.Rect, bitmap.PixelFormat);
				SelectArea(true);
				ImageViewer.Image = targetBitmap;
				// Marks the image as edited, so OK saves the cropped bitmap instead of copying the
				// file.
				IsEdited = true;
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message);
			}
		}

        private void OriginalSixeButton_OnClick(object sender, RoutedEventArgs e)
        {
	        CropAreaRectangle.Aspect = 1f;
        }

        private void OptimumProportionButton_OnClick(object sender, RoutedEventArgs e)
        {
	        // The float cast avoids integer division: an image 800 high gives 400 / 800f = 0.5.
	        CropAreaRectangle.Aspect = _orientationSize.Height / (float)ImageViewer.Image.Height;
        }

        private void FillButton_OnClick(object sender, RoutedEventArgs e)
        {
	        // Passes the 720x400 viewer size to the crop rectangle.
	        CropAreaRectangle.SetCustomSize(_orientationSize.Width, _orientationSize.Height);
        }

        protected virtual void OnChangeImageSizeEvent(Size imagesize)
        {
        }
       private bool ValidatePathExtension(string pathextension)
        {
            // The comparison is case-sensitive, and SetImagePath passes an already lowercased
            // extension.
            if (pathextension != ".gif" &&
                pathextension != ".ico" &&
                pathextension != ".jpg" && pathextension != ".jpeg" &&
                pathextension != ".png" && pathextension != ".bmp" &&
                pathextension != ".wmf" && pathextension != ".emf")
                return false;
            return true;
        }
    }
}
