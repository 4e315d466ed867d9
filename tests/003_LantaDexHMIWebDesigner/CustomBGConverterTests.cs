using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using Xunit;

namespace LantaDex.Tests.WebDesigner
{
    /// <summary>
    /// The converter that reads the background brushes of web elements from the page JSON.
    /// </summary>
    public class CustomBGConverterTests
    {
        private static Brush Read(string json)
        {
            return JsonConvert.DeserializeObject<Brush>(json, new CustomBGConverter<Brush>());
        }

        [Fact]
        public void RadialBrushTakesPercentsAsFractions()
        {
            var brush = Assert.IsType<DIARadialGradientBrush>(Read(
                "{\"Type\":\"RadialGradientBrush\",\"CX\":\"50%\",\"CY\":\"25\",\"R\":\"100%\"," +
                "\"GradientStops\":[{\"Color\":\"#FF0000\",\"Offset\":\"0\"},{\"Color\":\"#0000FF\",\"Offset\":\"100\"}]}"));

            Assert.Equal(0.5, brush.CX);
            Assert.Equal(0.25, brush.CY);
            Assert.Equal(1.0, brush.R);
            Assert.Equal(2, brush.GradientStops.Count);
            Assert.Equal("#0000FF", brush.GradientStops[1].Color);
            Assert.Equal(100, brush.GradientStops[1].Offset);
        }

        [Fact]
        public void EachTypeGivesItsBrushClass()
        {
            var solid = Assert.IsType<DIASolidColorBrush>(Read("{\"Type\":\"SolidColorBrush\",\"Color\":\"#FF112233\"}"));
            Assert.Equal("#FF112233", solid.Color);
            var image = Assert.IsType<DIAImageBrush>(Read("{\"Type\":\"ImageBrush\",\"ImageSource\":\"/Image/a.png\",\"DisplayMode\":\"Stretch\"}"));
            Assert.Equal("/Image/a.png", image.ImageSource);
            Assert.IsType<DIALinearGradientBrush>(Read("{\"Type\":\"LinearGradientBrush\",\"X1\":\"0\",\"Y1\":\"0\",\"X2\":\"1\",\"Y2\":\"1\",\"GradientStops\":[]}"));
        }

        [Fact]
        public void AnImagePathWithAnApostrophe_IsReadWhole()
        {
            var image = Assert.IsType<DIAImageBrush>(Read("{\"Type\":\"ImageBrush\",\"ImageSource\":\"/Image/Operator's desk.png\",\"DisplayMode\":\"Stretch\"}"));

            Assert.Equal("/Image/Operator's desk.png", image.ImageSource);
            Assert.Equal("Stretch", image.DisplayMode);
        }
    }
}
