using System;
using System.Collections.Generic;

namespace DiaView.Compiler
{
    /// <summary>
    /// Compiles the VBScript of HMI scripts and expressions into the JavaScript the web pages run.
    /// Registered host objects keep their names; their members can be checked against them.
    /// </summary>
    public class Vbs2JsCompiler
    {
        private readonly Dictionary<string, object> _hostObjects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Whether the last compilation failed.
        /// </summary>
        public bool HasError { get; private set; }

        /// <summary>
        /// Why the last compilation failed, with its line.
        /// </summary>
        public string ErrorDescription { get; private set; }

        /// <summary>
        /// The JavaScript of the last compilation; empty after an error.
        /// </summary>
        public string Javascript { get; private set; }

        /// <summary>
        /// Registers an object that scripts reach by name (e.g. a script command object).
        /// </summary>
        public void RegisterHostObject(string name, object hostObject)
        {
            if (!string.IsNullOrEmpty(name))
            {
                _hostObjects[name] = hostObject;
            }
        }

        /// <summary>
        /// Compiles a script; isCheck tells whether host object members are checked.
        /// </summary>
        public void Compile(string script, bool isCheck)
        {
            Compile(script, new CompileOption { CheckHostObjectMember = isCheck });
        }

        /// <summary>
        /// Compiles a script of statements.
        /// </summary>
        public void Compile(string script, CompileOption option)
        {
            Run(() => new VbsTranslator(script ?? string.Empty, option, _hostObjects).TranslateScript());
        }

        /// <summary>
        /// Compiles an expression; isCheck tells whether host object members are checked.
        /// </summary>
        public void CompileExpression(string expression, bool isCheck)
        {
            CompileExpression(expression, new CompileOption { CheckHostObjectMember = isCheck });
        }

        /// <summary>
        /// Compiles one expression.
        /// </summary>
        public void CompileExpression(string expression, CompileOption option)
        {
            Run(() => new VbsTranslator(expression ?? string.Empty, option, _hostObjects).TranslateExpression());
        }

        private void Run(Func<string> translate)
        {
            try
            {
                Javascript = translate();
                HasError = false;
                ErrorDescription = null;
            }
            catch (CompileException e)
            {
                Fail(e.Message);
            }
            catch (FormatException)
            {
                Fail("wrong number of arguments");
            }
            catch (ArgumentOutOfRangeException)
            {
                Fail("incomplete statement");
            }
        }

        private void Fail(string description)
        {
            Javascript = string.Empty;
            HasError = true;
            ErrorDescription = description;
        }
    }
}
