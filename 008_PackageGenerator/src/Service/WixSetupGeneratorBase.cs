/*
 * Holds the shared state and helpers for building installers with the WiX toolset. These are fixed
 * working paths under the system temp folder, tool executables located beside the running
 * assembly, and option strings for the compiler and linker. PrepareCompileRefrenceSources must run
 * first, since it extracts the embedded WiX project into the temp folder that the other paths, the
 * localization files and AppVariables.wxi point into. Derived generators fill the protected
 * dictionaries and list and read them back as command-line fragments through the option
 * properties. The SetWixVar overloads rewrite variable definitions in the extracted project before
 * compiling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using DIAView.Common.Log;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Zip;
using PackageGenerator.Utils;

namespace PackageGenerator.Service
{
    class WixSetupGeneratorBase
    {
        public static string CustomActionDir;

        static WixSetupGeneratorBase()
        {
            // Built from WixProjectDir when the class is first used, so the temp location at that
            // moment is fixed for later calls. The trailing separator is part of the value.
            CustomActionDir = Path.Combine(WixProjectDir, "CustomAction" + Path.DirectorySeparatorChar);
        }

        public static string TempDir
        {
            // All working folders below sit under this one folder, so deleting it clears the whole
            // working state.
            get { return Path.Combine(System.IO.Path.GetTempPath(), "DiaviewPack"); }
        }

        public static string DIAViewSourceTempDir
        {
            get { return Path.Combine(TempDir, "DIAViewSourceTemp"); }
        }
        public static string WixProjectDir
        {
            get { return Path.Combine(TempDir, "WixProject"); }
        }

        public static string MsiOutputDir
        {
            get { return Path.Combine(TempDir, "OutputMSI"); }
        }


        /// <summary>
        /// Unlike the others, this folder sits directly under the temp folder, not under TempDir.
        /// </summary>
        public static string TempUserProjectDir => Path.Combine(System.IO.Path.GetTempPath(), "UserProject");

        public const string English = "en";

        public const string SimplifiedChinese = "zh-CN";

        public const string TraditionalChinese = "zh-CHT";

        protected Dictionary<string, string> WixFileAndTragetObject = new Dictionary<string, string>();

        protected Dictionary<string, string> WixFileAndTragetObjectUserProject = new Dictionary<string, string>();

        protected Dictionary<string, string> WixVarDictionary = new Dictionary<string, string>();

        protected List<string> WixExtentionsList = new List<string>();


        public List<string> SupportedLanguage = new List<string> { English, SimplifiedChinese, TraditionalChinese };


        public string WixToolPath
        {
            get
            {
                // Tool paths are resolved beside the loaded assembly, whatever the current
                // directory is.
                return Path.Combine(Path.GetDirectoryName(this.GetType().Assembly.Location), @"WixEnclosure\Patch\wix311-binaries");

            }
        }

        internal string WIX_CANDLE_EXE
        {
            get { return Path.Combine(this.WixToolPath, "candle.exe"); }
        }

        internal string WIX_LIGHT_EXE
        {
            get { return Path.Combine(this.WixToolPath, "light.exe"); }
        }

        internal string WIX_TORCH_EXE
        {
            get { return Path.Combine(this.WixToolPath, "torch.exe"); }
        }

        protected string CompileExtentionOption
        {
            get
            {
                // Each extension adds a leading space: entries A and B give " -ext A -ext B",
                // which can be appended directly after other arguments.
                var refrence = new StringBuilder();
                foreach (var nameReference in WixExtentionsList)
                {
                    refrence.Append(" -ext " + nameReference);
                }
                return refrence.ToString();
            }
        }

        protected string CompileVarsOption
        {
            get
            {
                // An entry with key Ver and value 1.0 yields " -dVer=1.0". Names and values are
                // inserted without quotes.
                var stringBuilder = new StringBuilder();
                foreach (var item in WixVarDictionary)
                {
                    stringBuilder.Append(" -d" + item.Key + "=" + item.Value);
                }
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        ///为了防止命令行参数过长，被从应用程序目录里复制到临时目录
        /// </summary>
        protected string CompileTargetFilesOption
        {
            get
            {
                // Keys are joined with single spaces; an empty dictionary gives an empty string.
                string[] strArray = new string[WixFileAndTragetObject.Count];
                WixFileAndTragetObject.Keys.CopyTo(strArray, 0);
                return string.Join(" ", strArray);
            }
        }

        protected string CompileTargetFilesResult
        {
            get
            {
                // Dictionary Keys and Values enumerate in matching order, so the nth result lines
                // up with the nth source in CompileTargetFilesOption.
                string[] strArray = new string[WixFileAndTragetObject.Count];
                WixFileAndTragetObject.Values.CopyTo(strArray, 0);
                return string.Join(" ", strArray);
            }
        }

        protected string GetLocalizationOption(string lan)
        {
            // For "en" this gives "-loc <WixProjectDir>\WixLocalization\WixUI_en.wxl -loc
            // <WixProjectDir>\WixLocalization\MyStrings_en.wxl". Unlike the other options, it has
            // no leading space.
            var wiXuiLan = Path.Combine(WixProjectDir, @"WixLocalization", "WixUI_" + lan + ".wxl");

            var myStringsLan = Path.Combine(WixProjectDir, @"WixLocalization", "MyStrings_" + lan + ".wxl");

            return "-loc " + wiXuiLan + " -loc " + myStringsLan;
        }

        /// <summary>
        /// 打包前准备
        /// </summary>
        public static void PrepareCompileRefrenceSources()
        {
            var wixProjZip = new Dictionary<string, string>();
            // The embedded resource is written to WixProject.zip inside TempDir and then unpacked
            // into TempDir itself, so the archive's top-level folders become the working folders.
            wixProjZip.Add("PackageGenerator.WixProject.zip", Path.Combine(System.IO.Path.GetTempPath(), "DiaviewPack", "WixProject.zip"));
            FileUtils.CreateDirectory(WixSetupGeneratorBase.TempDir, false);
            Assembly assembly = Assembly.GetExecutingAssembly();

            foreach (KeyValuePair<string, string> keyValuePair in wixProjZip)
            {
                // If the resource is absent, the stream is null and reading its Length throws.
                using (var sourceStream = assembly.GetManifestResourceStream(keyValuePair.Key))
                {


                    using (var destStream = new FileStream(keyValuePair.Value, FileMode.Create))
                    {
                        // The whole resource is buffered in memory and written out in one call.
                        var data = new byte[sourceStream.Length];
                        sourceStream.Read(data, 0, data.Length);
                        destStream.Write(data, 0, data.Length);
                    }
                }
            }
            ArchiveInfo zip = new ZipInfo(Path.Combine(TempDir, "WixProject.zip"));
            zip.Unpack(WixSetupGeneratorBase.TempDir);

        }

        /// <summary>
        /// 设置安装变量
        /// </summary>
        /// <param name="varName"></param>
        /// <param name="value"></param>
        public void SetWixVar(string varName, string value)
        {
            var varDifineXMLDoc = new XmlDocument();
            var varDifineFile = Path.Combine(WixProjectDir, @"AppVariables.wxi");
            varDifineXMLDoc.Load(varDifineFile);

            // Definitions are the define processing instructions under the Include root. Their
            // Value is the text after the word define, such as ProductVersion = "1.0".
            foreach (XmlNode item in varDifineXMLDoc.SelectSingleNode("Include").ChildNodes)
            {
                // The first definition whose text starts with the name, compared
                // case-insensitively, is rewritten. If none matches, the file is saved unchanged.
                if (item.Name.Equals("define") && item.Value.StartsWith(varName, StringComparison.OrdinalIgnoreCase))
                {
                    // Setting ProductVersion to 2.0 makes the text ProductVersion = "2.0".
                    item.Value = varName + " = \"" + value + "\"";

                    break;
                }
            }

            varDifineXMLDoc.Save(varDifineFile);
        }

        /// <summary>
        /// 设置安装变量
        /// </summary>
        /// <param name="vars"></param>
        public void SetWixVar(Dictionary<string, string> vars)
        {
            // Loads and saves the file once for all pairs, applying the same first-prefix-match
            // rule to each pair in turn.
            var varDifineXMLDoc = new XmlDocument();
            var varDifineFile = Path.Combine(WixProjectDir, @"AppVariables.wxi");
            varDifineXMLDoc.Load(varDifineFile);
            var includeNode = varDifineXMLDoc.SelectSingleNode("Include");
            foreach (var varPair in vars)
            {
                foreach (XmlNode item in includeNode.ChildNodes)
                {
                    if (item.Name.Equals("define") && item.Value.StartsWith(varPair.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        item.Value = varPair.Key + " = \"" + varPair.Value + "\"";
                        break;
                    }
                }
            }
            varDifineXMLDoc.Save(varDifineFile);
        }

        protected string AddLastSeparatorChar(string path)
        {
            // On Windows, C:\Temp becomes C:\Temp\, while a path that already ends in the
            // separator is returned unchanged.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path + Path.DirectorySeparatorChar;
            }
            return path;
        }

    }
}
