using System.IO;
using System.Text.RegularExpressions;

namespace SCADA.RTDB.Storage.XML
{
    /// <summary>
    /// Reads a saved window so that it loads outside its folder.
    /// </summary>
    public static class XamlCompatible
    {
        // An attribute naming a file by a relative path (Source="Images\Pump.png").
        private static readonly Regex RelativeSource = new Regex("(\\w*Source)=\"(?![a-zA-Z]+:|\\\\\\\\|/|\\{)([^\"]+)\"");

        /// <summary>
        /// The window's XAML text, each relative file path of a *Source attribute that names a file
        /// of the folder given as that file's full path.
        /// </summary>
        public static string CompatibleXaml(string xamlFile, string folder)
        {
            string xaml = File.ReadAllText(xamlFile);
            return RelativeSource.Replace(xaml, m =>
            {
                string full = Path.Combine(folder, m.Groups[2].Value);
                return File.Exists(full) ? m.Groups[1].Value + "=\"" + Path.GetFullPath(full) + "\"" : m.Value;
            });
        }
    }
}
