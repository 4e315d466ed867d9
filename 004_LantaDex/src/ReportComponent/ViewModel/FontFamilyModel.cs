using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;

namespace LantaDex.ReportComponent.ViewModel
{
    /// <summary>
    /// The fonts of the system, by the name shown in the font lists.
    /// </summary>
    public static class FontFamilyModel
    {
        /// <summary>The fonts by shown name (null until loaded).</summary>
        public static Dictionary<string, FontFamily> allFamilys;

        /// <summary>
        /// Loads the system fonts, each named in the given language where the font has a name in
        /// it, else by its family name.
        /// </summary>
        public static void LoadFontFamilyFromSystem(string language)
        {
            XmlLanguage xmlLanguage = XmlLanguage.GetLanguage(string.IsNullOrEmpty(language) ? "en-US" : language);
            Dictionary<string, FontFamily> families = new Dictionary<string, FontFamily>();
            foreach (FontFamily family in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
            {
                string name;
                if (!family.FamilyNames.TryGetValue(xmlLanguage, out name))
                {
                    name = family.Source;
                }
                if (!families.ContainsKey(name))
                {
                    families.Add(name, family);
                }
            }
            allFamilys = families;
        }
    }
}
