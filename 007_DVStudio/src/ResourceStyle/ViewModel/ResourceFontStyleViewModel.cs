using System.Collections.ObjectModel;
using System.Linq;
using SCADA.HMI.Windows.Language;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Resource;

namespace DVStudio.ResourceStyle.ViewModel
{
    /// <summary>
    /// The font of each language of the project, a row per language of its resources.
    /// </summary>
    public class ResourceFontStyleViewModel
    {
        private static ResourceFontStyleViewModel _instance;

        /// <summary>
        /// The view model of the open project (made again when reload is true).
        /// </summary>
        public static ResourceFontStyleViewModel GetInstance(bool reload)
        {
            if (_instance == null || reload)
            {
                _instance = new ResourceFontStyleViewModel();
                _instance.UpdateResource();
            }
            return _instance;
        }

        public ObservableCollection<LanguageFontStyle> FontStyles { get; } = new ObservableCollection<LanguageFontStyle>();

        /// <summary>
        /// A row per language of the project's resources (a language added since gets the default font).
        /// </summary>
        public void UpdateResource()
        {
            var manager = LanguageResourceFontStyleManager.GetInstance(false);
            var applet = ProjectManager.CreateInstance().CurrentProject?.ServerApplets["Resource"] as ResourceApplet;
            FontStyles.Clear();
            foreach (string culture in applet == null ? Enumerable.Empty<string>() : applet.Cultures)
            {
                LanguageFontStyle style;
                if (!manager.FontStyles.TryGetValue(culture, out style))
                {
                    style = new LanguageFontStyle { Culture = culture };
                    manager.FontStyles[culture] = style;
                }
                FontStyles.Add(style);
            }
        }

        /// <summary>
        /// Writes the fonts.
        /// </summary>
        public void Save()
        {
            LanguageResourceFontStyleManager.GetInstance(false).Save();
        }
    }
}
