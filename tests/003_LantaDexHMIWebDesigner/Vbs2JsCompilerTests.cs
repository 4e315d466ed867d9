using DiaView.Compiler;
using Xunit;

namespace LantaDex.Tests.WebDesigner
{
    /// <summary>
    /// The VBScript to JavaScript compiler that turns the scripts and expressions of desktop
    /// windows into those of web pages.
    /// </summary>
    public class Vbs2JsCompilerTests
    {
        public class Commands
        {
            public void OpenWindow(string name)
            {
            }
        }

        private static Vbs2JsCompiler Compiler()
        {
            var compiler = new Vbs2JsCompiler();
            compiler.RegisterHostObject("HMI", new Commands());
            return compiler;
        }

        [Fact]
        public void ExpressionsKeepVbPrecedence()
        {
            var compiler = Compiler();
            compiler.CompileExpression("Not Tag1.Value = 1 And Tag2.Value <> 2 & \"x\"", true);

            Assert.False(compiler.HasError);
            Assert.Equal("(!(Tag1.Value == 1)) && (Tag2.Value != (\"\" + 2 + \"x\"))", compiler.Javascript);
        }

        [Fact]
        public void LoopsSelectsAndFunctionsTranslate()
        {
            var compiler = Compiler();
            compiler.Compile("Dim i, a(2)\nFor i = 2 To 0 Step -1\n a(i) = i\nNext\nSelect Case x\nCase 1, 2\n y = 1\nCase Else\n y = 0\nEnd Select\nFunction F(v)\n F = v ^ 2\nEnd Function", false);

            Assert.False(compiler.HasError);
            Assert.Equal("var i, a = new Array((2) + 1);\nfor (i = 2; i >= 0; i += -1) {\n    a[i] = i;\n}\n" +
                "var __sel1 = x;\nif (__sel1 == 1 || __sel1 == 2) {\n    y = 1;\n} else {\n    y = 0;\n}\n" +
                "function F(v) {\n    var __ret;\n    __ret = Math.pow(v, 2);\n    return __ret;\n}", compiler.Javascript);
        }

        [Fact]
        public void HostObjectsKeepTheirSpelling()
        {
            var compiler = Compiler();
            compiler.Compile("If x Then hmi.openwindow \"Main\" Else y = 1", false);

            Assert.False(compiler.HasError);
            Assert.Equal("if (x) {\n    HMI.OpenWindow(\"Main\");\n} else {\n    y = 1;\n}", compiler.Javascript);
        }

        [Fact]
        public void ErrorsLeaveNoJavascript()
        {
            var compiler = Compiler();
            compiler.CompileExpression("HMI.CloseAll", true);
            Assert.True(compiler.HasError);
            Assert.Equal("Line 1: 'HMI' has no member 'CloseAll'", compiler.ErrorDescription);
            Assert.Equal(string.Empty, compiler.Javascript);

            compiler.Compile("If a Then\n b = 1", false);
            Assert.True(compiler.HasError);

            compiler.CompileExpression("HMI.OpenWindow", true);
            Assert.False(compiler.HasError);
            Assert.Equal("HMI.OpenWindow", compiler.Javascript);
        }
    }
}
