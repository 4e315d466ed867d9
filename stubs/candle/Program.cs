// Stand-in for the WiX compiler candle.exe (a Windows tool): it preprocesses each .wxs as candle
// does (<?include?>, <?define?>, -dName=Value, $(var.Name)) and writes the result, checked to be
// XML, as the .wixobj asked for with -o. It does not compile to WiX's object format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace WixStandIn
{
    internal static class Program
    {
        private static readonly Dictionary<string, string> Vars = new Dictionary<string, string>();

        private static int Main(string[] args)
        {
            string output = null;
            List<string> sources = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-o" || args[i] == "-out") output = args[++i];
                else if (args[i] == "-ext") i++;
                else if (args[i].StartsWith("-d"))
                {
                    int eq = args[i].IndexOf('=');
                    Vars[args[i].Substring(2, eq - 2)] = args[i].Substring(eq + 1);
                }
                else if (!args[i].StartsWith("-")) sources.Add(args[i]);
            }
            try
            {
                foreach (string source in sources)
                {
                    string text = Preprocess(File.ReadAllText(source), Path.GetDirectoryName(Path.GetFullPath(source)));
                    new XmlDocument().LoadXml(text);
                    string target = output == null || output.EndsWith("/") || output.EndsWith("\\") || Directory.Exists(output)
                        ? Path.Combine(output ?? ".", Path.GetFileNameWithoutExtension(source) + ".wixobj")
                        : output;
                    File.WriteAllText(target, text);
                    Console.WriteLine(Path.GetFileName(source));
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("candle: error: " + e.Message);
                return 1;
            }
        }

        private static string Preprocess(string text, string dir)
        {
            text = Regex.Replace(text, @"<\?include\s+(.+?)\s*\?>", m =>
            {
                string include = File.ReadAllText(Path.Combine(dir, m.Groups[1].Value.Trim('"')));
                Match body = Regex.Match(include, @"<Include[^>]*>(.*)</Include>", RegexOptions.Singleline);
                return Preprocess(body.Groups[1].Value, dir);
            });
            text = Regex.Replace(text, @"<\?define\s+([\w.]+)\s*=\s*""(.*?)""\s*\?>", m =>
            {
                if (!Vars.ContainsKey(m.Groups[1].Value)) Vars[m.Groups[1].Value] = m.Groups[2].Value;
                return "";
            });
            return Regex.Replace(text, @"\$\(var\.([\w.]+)\)", m =>
            {
                if (!Vars.TryGetValue(m.Groups[1].Value, out string value))
                    throw new Exception("undefined preprocessor variable '" + m.Value + "'");
                return value;
            });
        }
    }
}
