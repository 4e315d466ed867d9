using System.Globalization;
using System.IO;
using System.Threading;
using DIAView.Common.Helpers;
using Xunit;

namespace LantaDex.Tests.UserProjectSetting
{
    /// <summary>
    /// The language step of 009's start (and 008's): the designer's DefaultLanguage beside the program.
    /// </summary>
    public class UiCultureTests
    {
        [Fact]
        public void SetDefaultUiCulture_TakesDesignerLanguage()
        {
            string config = Path.Combine(DefaultUiCultureSettingHelper.AssemblyDirectory, "DVStudio.exe.config");
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            File.WriteAllText(config, "<configuration><appSettings><add key=\"DefaultLanguage\" value=\"ZH-CN\" /></appSettings></configuration>");
            try
            {
                DefaultUiCultureSettingHelper.SetDefaultUiCulture("");
                Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                File.Delete(config);
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}
