/*
 * Describes one selectable template in the wizard: its name, description, language, version,
 * category, preview images and an icon chosen by its type. The Type setter swaps the icon whenever
 * the type is assigned. The two constructors with arguments set Type, while the parameterless one
 * uses the project icon. Icons are converted from resource Bitmaps into frozen WPF BitmapImages
 * and are excluded from JSON.
 */
using DVStudio.Resources;
using DVStudio.View.Wizard;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DVStudio.ViewModel.Wizard
{
    public class TemplateItem
    {
        [JsonIgnore]
        private TemplateType _templateType;

        public TemplateItem()
        {
            this.Image = BitmapToBitmapImage(Resource.ProjectView);
        }

        public TemplateItem(string name, string desc, TemplateType type = TemplateType.None)
        {
            this.Name = name;
            this.Description = desc;
            this.Type = type;
            // The DefaultLanguage app setting must exist, since ToString is called on its value.
            this.Lang = ConfigurationManager.AppSettings["DefaultLanguage"].ToString();

            // Only window templates get preview images: four fixed files, preview1.png to
            // preview4.png, under ProjectTemplates\Images in the application folder.
            if (type == TemplateType.Window)
            {
                PreViewImgs = new List<PreviewImg>();
                PreViewImgs.Add(new PreviewImg() { Index = 0, SourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectTemplates\\Images\\", "preview1" + ".png") });
                PreViewImgs.Add(new PreviewImg() { Index = 1, SourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectTemplates\\Images\\", "preview2" + ".png") });
                PreViewImgs.Add(new PreviewImg() { Index = 2, SourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectTemplates\\Images\\", "preview3" + ".png") });
                PreViewImgs.Add(new PreviewImg() { Index = 3, SourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectTemplates\\Images\\", "preview4" + ".png") });
            }
        }

        public TemplateItem(TemplateConfig config, TemplateType type)
        {
            this.Name = config.TemplateName;
            this.Description = config.Summary;
            this.Type = type;
            this.Lang = ConfigurationManager.AppSettings["DefaultLanguage"].ToString();

            this.VersionNo = config.VersionNo;
            this.Category = config.Category;
            PreViewImgs = new List<PreviewImg>();
            // The item holds the same list object as the config, so the preview view model steps
            // through exactly the config's images.
            PreViewImgs = config.PreviewImgs;            
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public string VersionNo { get; set; }

        public string Category { get; set; }

        public string TemplatePath { get; set; }

        public string Lang { get; set; }

        public List<PreviewImg> PreViewImgs { get; set; }
        
        public TemplateType Type
        {
            get { return _templateType; }
            set
            {
                // Any other type, including None, falls back to the project icon. The icon is set
                // before the stored type changes.
                if (value == TemplateType.Window)
                {
                    Image = BitmapToBitmapImage(Resource.Window);
                }
                else if (value == TemplateType.WindowAndIO)
                {
                    Image = BitmapToBitmapImage(Resource.io);
                }
                else if (value == TemplateType.UserDefined)
                {
                    Image = BitmapToBitmapImage(Resource.UserType);
                }
                else
                {
                    Image = BitmapToBitmapImage(Resource.ProjectView);
                }
                _templateType = value;
            }
        }

        [JsonIgnore]
        public ImageSource Image { get; set; }

        public BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (MemoryStream ms = new MemoryStream())
            {
                // The bitmap is saved in its own format and the stream is rewound so BitmapImage
                // reads from the start. OnLoad decodes everything during EndInit, so the stream
                // can be disposed afterwards, and Freeze makes the image usable from other
                // threads.
                bitmap.Save(ms, bitmap.RawFormat);
                ms.Position = 0;
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }
    }
}
