using System;
using System.IO;
using LantaDex.HMI.WebDesigner;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LantaDex.Tests.WebDesigner
{
    /// <summary>
    /// The web page upgrade run when an older project is opened.
    /// </summary>
    public class WebHMIUpgradeTests : IDisposable
    {
        private const string Page = "{\"KEY\":\"LantaDex.WebHMI.HMIWindow\",\"Children\":[{\"KEY\":\"LantaDex.WebHMI.Text\",\"Animations\":[" +
            "{\"Type\":\"AnalogValueStringAnimation\",\"ExpressionTable\":[" +
            "{\"ExpressionValue\":\"1\",\"Operate\":\"Equal\",\"Value\":\"Running\"}," +
            "{\"ExpressionValue\":\"2\",\"Operate\":\"Equal\",\"Value\":\"{\\\"VBExpression\\\":\\\"a.Value\\\",\\\"JSExpression\\\":\\\"a.Value\\\"}\"}]}," +
            "{\"Type\":\"TextAnimation\",\"Value\":\"Kept\"}]}]}";

        private readonly string _root = Path.Combine(Path.GetTempPath(), "webupgrade" + Guid.NewGuid().ToString("N"));

        public WebHMIUpgradeTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "WebGraphicPages", "Sub"));
            File.WriteAllText(Path.Combine(_root, "WebGraphicPages", "Sub", "Win1.json"), Page);
            File.WriteAllText(Path.Combine(_root, "WebGraphicPages", "Project.json"), Page);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private JArray Table(string file)
        {
            var page = JObject.Parse(File.ReadAllText(Path.Combine(_root, "WebGraphicPages", file)));
            return (JArray)page["Children"][0]["Animations"][0]["ExpressionTable"];
        }

        [Fact]
        public void OlderOrUnversionedProjectsNeedTheUpgrade()
        {
            Assert.True(WebHMIUpgradeHelper.CheckHmiVersion("0000") > 0);
            Assert.True(WebHMIUpgradeHelper.CheckHmiVersion(null) > 0);
            Assert.Equal(0, WebHMIUpgradeHelper.CheckHmiVersion("0001"));
            Assert.True(WebHMIUpgradeHelper.CheckHmiVersion("0002") < 0);
        }

        [Fact]
        public void TableValuesBecomeTypedExpressions()
        {
            Assert.True(WebHMIUpgradeHelper.UpdateProject(_root, ""));

            var table = Table(Path.Combine("Sub", "Win1.json"));
            Assert.Equal("String", (string)table[0]["Value"]["Type"]);
            Assert.Equal("Running", (string)table[0]["Value"]["VBExpression"]);
            Assert.Equal("", (string)table[0]["Value"]["JSExpression"]);
            Assert.Equal("Expression", (string)table[1]["Value"]["Type"]);
            Assert.Equal("a.Value", (string)table[1]["Value"]["VBExpression"]);
            // Project.json is not a page and stays as it was.
            Assert.Equal(JTokenType.String, Table("Project.json")[0]["Value"].Type);
        }

        [Fact]
        public void ACurrentProjectIsLeftAsItIs()
        {
            WebHMIUpgradeHelper.UpdateProject(_root, "0001");

            Assert.Equal(JTokenType.String, Table(Path.Combine("Sub", "Win1.json"))[0]["Value"].Type);
        }
    }
}
