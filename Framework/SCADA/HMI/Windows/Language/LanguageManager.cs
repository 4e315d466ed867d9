using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Markup;
using DIAView.Common.Interface;
using LantaDex.HMI.Core.Common;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Resource;

namespace SCADA.HMI.Windows.Language
{
    /// <summary>
    /// The designer's languages: the system texts in the designer language, and the windows shown
    /// in it.
    /// </summary>
    public class LanguageManager
    {
        private static readonly LanguageManager Instance = new LanguageManager();

        public static LanguageManager GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The system texts (by guid) in the designer language.
        /// </summary>
        public Dictionary<string, string> SystemResources { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the system texts of the open project again.
        /// </summary>
        public void RefreshSystemResourceDictionary()
        {
            SystemResources.Clear();
            var applet = ProjectManager.CreateInstance().CurrentProject?.ServerApplets["Resource"] as ResourceApplet;
            if (applet == null)
            {
                return;
            }
            ResourceItemCollection items;
            if (applet.SystemGroup.ResourceItmes.TryGetValue(applet.DevCulture, out items))
            {
                foreach (var item in items)
                {
                    SystemResources[item.Guid ?? item.Name] = item.Value;
                }
            }
        }

        /// <summary>
        /// A system text changed: the texts are read again.
        /// </summary>
        public void LanguageManager_OnNotifySysResourceChanged(object sender, SysResChangedData e)
        {
            RefreshSystemResourceDictionary();
        }

        /// <summary>
        /// Shows the window in the designer language (its formats follow it).
        /// </summary>
        public void ChangeWindowMultiLanguage(HMIWindow window)
        {
            if (window != null && !string.IsNullOrEmpty(MultiLanguageHelper.CurrentLanguage))
            {
                window.Language = XmlLanguage.GetLanguage(MultiLanguageHelper.CurrentLanguage);
            }
        }
    }

    /// <summary>
    /// The font of each language of the project (a language's texts are shown in it), kept in
    /// &lt;project&gt;\RTDB\ResourceFontStyle.json.
    /// </summary>
    public class LanguageResourceFontStyleManager
    {
        private static LanguageResourceFontStyleManager _instance;

        /// <summary>
        /// The fonts of the open project (read again when reload is true).
        /// </summary>
        public static LanguageResourceFontStyleManager GetInstance(bool reload)
        {
            if (_instance == null || reload)
            {
                _instance = new LanguageResourceFontStyleManager();
                _instance.Load();
            }
            return _instance;
        }

        /// <summary>
        /// The font of each language, by culture name.
        /// </summary>
        public Dictionary<string, LanguageFontStyle> FontStyles { get; private set; } = new Dictionary<string, LanguageFontStyle>(StringComparer.OrdinalIgnoreCase);

        private static string FilePath
        {
            get
            {
                var project = ProjectManager.CreateInstance().CurrentProject;
                return project == null ? null : Path.Combine(project.GetProjectDirectory(), "RTDB", "ResourceFontStyle.json");
            }
        }

        private void Load()
        {
            string path = FilePath;
            if (path != null && File.Exists(path))
            {
                var styles = JsonConvert.DeserializeObject<List<LanguageFontStyle>>(File.ReadAllText(path)) ?? new List<LanguageFontStyle>();
                FontStyles = styles.Where(s => s.Culture != null).ToDictionary(s => s.Culture, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Writes the fonts.
        /// </summary>
        public void Save()
        {
            string path = FilePath;
            if (path == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(FontStyles.Values.ToList(), Formatting.Indented));
        }
    }

    /// <summary>
    /// The font a language's texts are shown in.
    /// </summary>
    public class LanguageFontStyle
    {
        public string Culture { get; set; }

        public string FontFamily { get; set; } = "Microsoft YaHei";

        public double FontSize { get; set; } = 12;
    }
}
