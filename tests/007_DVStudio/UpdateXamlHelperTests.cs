using System.Xml;
using DVStudio.Utils;
using Xunit;

namespace LantaDex.Tests.Designer
{
    /// <summary>
    /// The page upgrade run when an old project is opened: name paths, security areas, window actions.
    /// </summary>
    public class UpdateXamlHelperTests
    {
        private const string Ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        private static XmlElement ByName(XmlDocument doc, string name)
        {
            return (XmlElement)doc.SelectSingleNode("//*[@Name='" + name + "']");
        }

        [Fact]
        public void NamePathFollowsTheNestedGroups()
        {
            var doc = Load("<HMIWindow xmlns='" + Ns + "' Name='W'><HMIGroup Name='G1'><HMIGroup Name='G2'>" +
                           "<HMIButton Name='B'/></HMIGroup></HMIGroup><Grid Name='Other'/></HMIWindow>");

            Assert.True(UpdateXamlHelper.ReplaceNametoNamePath(doc.DocumentElement, null));

            Assert.Equal("W", doc.DocumentElement.GetAttribute("NamePath"));
            Assert.Equal("W.G1.G2", ByName(doc, "G2").GetAttribute("NamePath"));
            Assert.Equal("W.G1.G2.B", ByName(doc, "B").GetAttribute("NamePath"));
            // Only HMI elements are given a path.
            Assert.False(ByName(doc, "Other").HasAttribute("NamePath"));
        }

        [Fact]
        public void EachGroupKeepsItsOwnSecurityAreas()
        {
            var doc = Load("<HMIWindow xmlns='" + Ns + "' Name='W'>" +
                           "<HMIGroup Name='Outer'><HMIGroup Name='Inner'>" +
                           "<HMIGroup.SecurityAreas><SecurityArea Name='A1'/><SecurityArea Name='A2'/></HMIGroup.SecurityAreas>" +
                           "</HMIGroup></HMIGroup>" +
                           "<HMIGroup Name='Other'><HMIGroup.SecurityAreas><SecurityArea Name='B1'/></HMIGroup.SecurityAreas></HMIGroup>" +
                           "</HMIWindow>");

            UpdateXamlHelper.ReplaceSecurityAreas(doc.DocumentElement);

            Assert.False(ByName(doc, "Outer").HasAttribute("SecurityAreasString"));
            Assert.Equal("A1,A2", ByName(doc, "Inner").GetAttribute("SecurityAreasString"));
            Assert.Equal("B1", ByName(doc, "Other").GetAttribute("SecurityAreasString"));
            Assert.Equal(0, doc.GetElementsByTagName("HMIGroup.SecurityAreas").Count);
        }

        [Fact]
        public void WindowActionsBecomeChildScripts()
        {
            var doc = Load("<HMIWindow xmlns='" + Ns + "' Name='W'><HMIWindow.Actions>" +
                           "<HMIAction EventName='TimerTicked' Script='a = 1'/><HMIAction EventName='Loaded' Script='b = 2'/>" +
                           "</HMIWindow.Actions></HMIWindow>");

            UpdateXamlHelper.ReplaceWindowAction(doc.DocumentElement);

            Assert.Equal(0, doc.GetElementsByTagName("HMIWindow.Actions").Count);
            var scripts = doc.GetElementsByTagName("HMIWindowScript");
            Assert.Equal(2, scripts.Count);
            var timer = (XmlElement)scripts[0];
            Assert.Equal("TimerTicked", timer.GetAttribute("Name"));
            Assert.Equal("a = 1", timer.GetAttribute("ScriptContent"));
            Assert.Equal("1000", timer.GetAttribute("InteverTime"));
            Assert.False(((XmlElement)scripts[1]).HasAttribute("InteverTime"));
        }
    }
}
