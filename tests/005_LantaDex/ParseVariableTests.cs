using LantaDex.RENNOTIX.BB;
using Xunit;

namespace LantaDex.Tests.ReportRuntime
{
    /// <summary>
    /// How a report cell's history function names the field it queries and its type.
    /// </summary>
    public class ParseVariableTests
    {
        [Theory]
        [InlineData("GetHisData(\"Tank.Level,Float\")", "Tank.Level", "Float")]
        [InlineData("GetDataAccess(\"Db,Temperature,Double\")", "Temperature", "Double")]
        public void HistoryFunction_GivesFieldAndType(string tag, string field, string type)
        {
            Assert.Equal(field, ParseHistoryVariableUtil.GetFieldFromTag(tag));
            Assert.Equal(type, ParseHistoryVariableUtil.GetFieldTypeFromTag(tag));
        }

        [Theory]
        [InlineData("GetNumValue(\"Tank.Level,Float\")")]
        [InlineData("GetHisData(Tank.Level,Float)")]
        [InlineData("GetHisData\"Tank.Level\"")]
        public void OtherFunctionsOrUnquotedArguments_GiveNoField(string tag)
        {
            Assert.Null(ParseHistoryVariableUtil.GetFieldFromTag(tag));
        }

        [Fact]
        public void LiveValueFunction_GivesThePathAfterTheMarker()
        {
            Assert.Equal("Var.Pump", ParseHistoryVariableUtil.GetVariablePathFromTag("=GetNumValue(\"Var.Pump\")"));
            Assert.Equal("", ParseHistoryVariableUtil.GetVariablePathFromTag("=GetHisData(\"Var.Pump\")"));
        }
    }
}
