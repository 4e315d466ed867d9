using LantaDex.HMI.WebDesigner.Helpers;
using Xunit;

namespace LantaDex.Tests.WebDesigner
{
    /// <summary>
    /// The VB to JavaScript step of the desktop to web conversion.
    /// </summary>
    public class CompileHelperTests
    {
        [Fact]
        public void ScriptMembersGetTheWindowName()
        {
            Assert.Equal("Win1.Button1.Text = \"\" + Win1.Tag.Text + \"!\";",
                CompileHelper.CompilerScript("Button1.Text = Tag.Text & \"!\"", "Win1"));
            Assert.Equal("Button1.Text = 1;", CompileHelper.CompilerScript("Button1.Text = 1"));
        }

        [Fact]
        public void ExpressionsCompileAndErrorsGiveEmptyText()
        {
            Assert.Equal("Tag1.Value >= 10", CompileHelper.CompileExpression("Tag1.Value >= 10"));
            Assert.Equal("", CompileHelper.CompileExpression("Tag1.Value >="));
            Assert.Equal("", CompileHelper.CompilerScript(null, "Win1"));
        }
    }
}
