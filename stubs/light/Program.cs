// Stand-in for the WiX linker light.exe (a Windows tool): it resolves !(loc.Id) in the .wixobj
// inputs from the -loc files, checks that every file the setup takes in exists, and writes the
// linked sources as one XML file at the -out path. It does not build a Windows Installer database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace WixStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string output = null;
            Dictionary<string, string> strings = new Dictionary<string, string>();
            List<string> objects = new List<string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == "-out") output = args[++i];
                    else if (args[i] == "-ext") i++;
                    else if (args[i] == "-loc")
                    {
                        XmlDocument loc = new XmlDocument();
                        loc.Load(args[++i]);
                        foreach (XmlElement s in loc.GetElementsByTagName("String"))
                            strings[s.GetAttribute("Id")] = s.InnerText;
                    }
                    else if (!args[i].StartsWith("-")) objects.Add(args[i]);
                }
                if (output == null) throw new Exception("no -out given");

                XmlDocument linked = new XmlDocument();
                linked.AppendChild(linked.CreateElement("LinkedSetup"));
                foreach (string obj in objects)
                {
                    string text = Regex.Replace(File.ReadAllText(obj), @"!\(loc\.([\w.]+)\)", m =>
                    {
                        if (!strings.TryGetValue(m.Groups[1].Value, out string value))
                            throw new Exception(obj + ": undefined localization variable '" + m.Value + "'");
                        return value;
                    });
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(text);
                    foreach (XmlElement e in doc.SelectNodes("//*[@Source or @SourceFile or (local-name()='WixVariable' and @Id='WixUILicenseRtf')]"))
                    {
                        string file = e.GetAttribute(e.HasAttribute("Source") ? "Source" : e.HasAttribute("SourceFile") ? "SourceFile" : "Value");
                        if (!File.Exists(file)) throw new Exception(obj + ": file not found '" + file + "'");
                    }
                    linked.DocumentElement.AppendChild(linked.ImportNode(doc.DocumentElement, true));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(output)));
                linked.Save(output);
                Console.WriteLine(output);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("light: error: " + e.Message);
                return 1;
            }
        }
    }
}
