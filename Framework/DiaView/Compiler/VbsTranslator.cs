using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace DiaView.Compiler
{
    /// <summary>
    /// Translates VBScript statements and expressions into JavaScript, one token list at a time.
    /// </summary>
    internal class VbsTranslator
    {
        private const int PrimaryPrecedence = 100;

        /// <summary>
        /// VBScript functions and their JavaScript forms ({0}, {1}... are the arguments).
        /// </summary>
        private static readonly Dictionary<string, string> Builtins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Len", "String({0}).length" },
            { "UCase", "String({0}).toUpperCase()" },
            { "LCase", "String({0}).toLowerCase()" },
            { "Trim", "String({0}).trim()" },
            { "Left", "String({0}).substr(0, {1})" },
            { "Mid", "String({0}).substr(({1}) - 1, {2})" },
            { "InStr", "(String({0}).indexOf({1}) + 1)" },
            { "CStr", "String({0})" },
            { "CInt", "Math.round(Number({0}))" },
            { "CLng", "Math.round(Number({0}))" },
            { "CDbl", "Number({0})" },
            { "CSng", "Number({0})" },
            { "CBool", "Boolean({0})" },
            { "Abs", "Math.abs({0})" },
            { "Sqr", "Math.sqrt({0})" },
            { "Int", "Math.floor({0})" },
            { "Fix", "Math.trunc({0})" },
            { "Round", "Math.round({0})" },
            { "Now", "new Date()" }
        };

        private static readonly HashSet<string> BlockEnds = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "End", "Else", "ElseIf", "Next", "Loop", "Wend", "Case"
        };

        private readonly List<Token> _tokens;
        private readonly CompileOption _option;
        private readonly IDictionary<string, object> _hostObjects;
        private readonly HashSet<string> _locals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _arrays = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly StringBuilder _output = new StringBuilder();
        private int _pos;
        private int _indent;
        private int _tempCount;
        private string _function;

        public VbsTranslator(string text, CompileOption option, IDictionary<string, object> hostObjects)
        {
            _tokens = VbsLexer.Tokenize(text);
            _option = option ?? new CompileOption();
            _hostObjects = hostObjects;
        }

        private Token Current
        {
            get { return _tokens[_pos]; }
        }

        #region Script

        public string TranslateScript()
        {
            ParseBlock();
            if (Current.Kind != TokenKind.End)
            {
                throw Error("unexpected '" + Current.Val + "'");
            }
            return _output.ToString().TrimEnd();
        }

        public string TranslateExpression()
        {
            SkipNewLines();
            string code = ParseExpression().Code;
            SkipNewLines();
            if (Current.Kind != TokenKind.End)
            {
                throw Error("unexpected '" + Current.Val + "'");
            }
            return code;
        }

        private void ParseBlock()
        {
            while (true)
            {
                SkipNewLines();
                if (Current.Kind == TokenKind.End || (Current.Kind == TokenKind.Identifier && BlockEnds.Contains(Current.Val)))
                {
                    return;
                }
                ParseStatement();
            }
        }

        private void ParseStatement()
        {
            var word = Current.Kind == TokenKind.Identifier ? Current.Val.ToLowerInvariant() : null;
            switch (word)
            {
                case "dim":
                case "private":
                case "public":
                    _pos++;
                    ParseDim();
                    break;
                case "const":
                    _pos++;
                    ParseConst();
                    break;
                case "redim":
                    _pos++;
                    ParseReDim();
                    break;
                case "if":
                    _pos++;
                    ParseIf();
                    return;
                case "for":
                    _pos++;
                    ParseFor();
                    return;
                case "do":
                    _pos++;
                    ParseDo();
                    return;
                case "while":
                    _pos++;
                    ParseWhile();
                    return;
                case "select":
                    _pos++;
                    ParseSelect();
                    return;
                case "sub":
                case "function":
                    ParseProcedure();
                    return;
                case "exit":
                    _pos++;
                    ParseExit();
                    break;
                case "on":
                    // On Error Resume Next / GoTo 0: script errors are left to the page.
                    while (Current.Kind != TokenKind.NewLine && Current.Kind != TokenKind.End)
                    {
                        _pos++;
                    }
                    break;
                case "call":
                    _pos++;
                    Emit(ParsePostfix() + ";");
                    break;
                case "set":
                    _pos++;
                    ParseSimpleStatement();
                    break;
                default:
                    ParseSimpleStatement();
                    break;
            }
            EndOfStatement();
        }

        private void ParseSimpleStatement()
        {
            if (Current.Kind != TokenKind.Identifier)
            {
                throw Error("statement expected, found '" + Current.Val + "'");
            }
            if (_function != null && string.Equals(Current.Val, _function, StringComparison.OrdinalIgnoreCase) && IsOperator(_tokens[_pos + 1], "="))
            {
                _pos += 2;
                Emit("__ret = " + ParseExpression().Code + ";");
                return;
            }
            string target = ParsePostfix();
            if (IsOperator(Current, "="))
            {
                _pos++;
                Emit(target + " = " + ParseExpression().Code + ";");
            }
            else if (IsStatementEnd(Current) || (Current.Kind == TokenKind.Identifier && Is(Current, "Else")))
            {
                Emit((target.EndsWith(")") ? target : target + "()") + ";");
            }
            else
            {
                Emit(target + "(" + string.Join(", ", ParseArguments()) + ");");
            }
        }

        private void ParseDim()
        {
            var parts = new List<string>();
            do
            {
                var name = ExpectIdentifier();
                _locals.Add(name);
                if (IsOperator(Current, "("))
                {
                    _pos++;
                    _arrays.Add(name);
                    var bounds = IsOperator(Current, ")") ? new List<string>() : ParseArguments();
                    Expect(")");
                    parts.Add(bounds.Count == 0 ? name + " = []" : name + " = new Array((" + bounds[0] + ") + 1)");
                }
                else
                {
                    parts.Add(name);
                }
            }
            while (Accept(","));
            Emit("var " + string.Join(", ", parts) + ";");
        }

        private void ParseConst()
        {
            var name = ExpectIdentifier();
            _locals.Add(name);
            Expect("=");
            Emit("var " + name + " = " + ParseExpression().Code + ";");
        }

        private void ParseReDim()
        {
            bool preserve = AcceptWord("Preserve");
            var name = ExpectIdentifier();
            _locals.Add(name);
            _arrays.Add(name);
            Expect("(");
            var bounds = ParseArguments();
            Expect(")");
            Emit(preserve ? name + ".length = (" + bounds[0] + ") + 1;" : name + " = new Array((" + bounds[0] + ") + 1);");
        }

        private void ParseIf()
        {
            var condition = ParseExpression().Code;
            ExpectWord("Then");
            if (!IsStatementEnd(Current))
            {
                // Single-line form: If c Then a [Else b]
                Emit("if (" + condition + ") {");
                _indent++;
                ParseInlineStatements();
                _indent--;
                if (AcceptWord("Else"))
                {
                    Emit("} else {");
                    _indent++;
                    ParseInlineStatements();
                    _indent--;
                }
                Emit("}");
                EndOfStatement();
                return;
            }
            Emit("if (" + condition + ") {");
            while (true)
            {
                _indent++;
                ParseBlock();
                _indent--;
                if (AcceptWord("ElseIf"))
                {
                    var next = ParseExpression().Code;
                    ExpectWord("Then");
                    Emit("} else if (" + next + ") {");
                }
                else if (AcceptWord("Else"))
                {
                    if (AcceptWord("If"))
                    {
                        var next = ParseExpression().Code;
                        ExpectWord("Then");
                        Emit("} else if (" + next + ") {");
                    }
                    else
                    {
                        Emit("} else {");
                    }
                }
                else
                {
                    ExpectWord("End");
                    ExpectWord("If");
                    Emit("}");
                    EndOfStatement();
                    return;
                }
            }
        }

        private void ParseInlineStatements()
        {
            ParseSimpleOrKeywordStatement();
            while (Accept(":"))
            {
                ParseSimpleOrKeywordStatement();
            }
        }

        private void ParseSimpleOrKeywordStatement()
        {
            if (Is(Current, "Exit"))
            {
                _pos++;
                ParseExit();
            }
            else if (Is(Current, "Call"))
            {
                _pos++;
                Emit(ParsePostfix() + ";");
            }
            else
            {
                if (Is(Current, "Set"))
                {
                    _pos++;
                }
                ParseSimpleStatement();
            }
        }

        private void ParseFor()
        {
            if (AcceptWord("Each"))
            {
                var item = ExpectIdentifier();
                ExpectWord("In");
                var collection = ParseExpression().Code;
                Emit("for (" + item + " of " + collection + ") {");
            }
            else
            {
                var counter = ExpectIdentifier();
                Expect("=");
                var from = ParseExpression().Code;
                ExpectWord("To");
                var to = ParseExpression().Code;
                string step = "1";
                if (AcceptWord("Step"))
                {
                    step = ParseExpression().Code;
                }
                double stepValue;
                string test;
                if (double.TryParse(step.Replace(" ", string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out stepValue))
                {
                    test = counter + (stepValue < 0 ? " >= " : " <= ") + to;
                }
                else
                {
                    test = "((" + step + ") >= 0 ? " + counter + " <= " + to + " : " + counter + " >= " + to + ")";
                }
                Emit("for (" + counter + " = " + from + "; " + test + "; " + counter + " += " + step + ") {");
            }
            _indent++;
            ParseBlock();
            _indent--;
            ExpectWord("Next");
            if (Current.Kind == TokenKind.Identifier)
            {
                _pos++;
            }
            Emit("}");
            EndOfStatement();
        }

        private void ParseDo()
        {
            string head = null;
            if (AcceptWord("While"))
            {
                head = ParseExpression().Code;
            }
            else if (AcceptWord("Until"))
            {
                head = "!(" + ParseExpression().Code + ")";
            }
            Emit(head != null ? "while (" + head + ") {" : "do {");
            _indent++;
            ParseBlock();
            _indent--;
            ExpectWord("Loop");
            if (head == null && AcceptWord("While"))
            {
                Emit("} while (" + ParseExpression().Code + ");");
            }
            else if (head == null && AcceptWord("Until"))
            {
                Emit("} while (!(" + ParseExpression().Code + "));");
            }
            else
            {
                Emit(head == null ? "} while (true);" : "}");
            }
            EndOfStatement();
        }

        private void ParseWhile()
        {
            Emit("while (" + ParseExpression().Code + ") {");
            _indent++;
            ParseBlock();
            _indent--;
            ExpectWord("Wend");
            Emit("}");
            EndOfStatement();
        }

        private void ParseSelect()
        {
            ExpectWord("Case");
            var selector = "__sel" + (++_tempCount);
            Emit("var " + selector + " = " + ParseExpression().Code + ";");
            SkipNewLines();
            bool first = true;
            while (AcceptWord("Case"))
            {
                if (AcceptWord("Else"))
                {
                    Emit(first ? "{" : "} else {");
                }
                else
                {
                    var tests = new List<string>();
                    do
                    {
                        if (AcceptWord("Is"))
                        {
                            var op = Current.Val;
                            _pos++;
                            tests.Add(selector + " " + CompareOperator(op) + " " + Wrap(ParseConcat()));
                        }
                        else
                        {
                            var low = ParseExpression();
                            if (AcceptWord("To"))
                            {
                                tests.Add("(" + selector + " >= " + Wrap(low) + " && " + selector + " <= " + Wrap(ParseExpression()) + ")");
                            }
                            else
                            {
                                tests.Add(selector + " == " + Wrap(low));
                            }
                        }
                    }
                    while (Accept(","));
                    Emit((first ? "if (" : "} else if (") + string.Join(" || ", tests) + ") {");
                }
                first = false;
                _indent++;
                ParseBlock();
                _indent--;
            }
            ExpectWord("End");
            ExpectWord("Select");
            if (!first)
            {
                Emit("}");
            }
            EndOfStatement();
        }

        private void ParseProcedure()
        {
            bool isFunction = Is(Current, "Function");
            _pos++;
            var name = ExpectIdentifier();
            var parameters = new List<string>();
            if (Accept("("))
            {
                while (!IsOperator(Current, ")"))
                {
                    AcceptWord("ByVal");
                    AcceptWord("ByRef");
                    var parameter = ExpectIdentifier();
                    _locals.Add(parameter);
                    parameters.Add(parameter);
                    if (!Accept(","))
                    {
                        break;
                    }
                }
                Expect(")");
            }
            Emit("function " + name + "(" + string.Join(", ", parameters) + ") {");
            _indent++;
            var outer = _function;
            _function = isFunction ? name : null;
            if (isFunction)
            {
                Emit("var __ret;");
            }
            ParseBlock();
            if (isFunction)
            {
                Emit("return __ret;");
            }
            _function = outer;
            _indent--;
            ExpectWord("End");
            ExpectWord(isFunction ? "Function" : "Sub");
            Emit("}");
            EndOfStatement();
        }

        private void ParseExit()
        {
            if (AcceptWord("For") || AcceptWord("Do") || AcceptWord("While"))
            {
                Emit("break;");
            }
            else if (AcceptWord("Function"))
            {
                Emit("return __ret;");
            }
            else
            {
                ExpectWord("Sub");
                Emit("return;");
            }
        }

        #endregion

        #region Expressions

        private struct Expr
        {
            public Expr(string code, int precedence)
            {
                Code = code;
                Precedence = precedence;
            }

            public string Code;
            public int Precedence;
        }

        private Expr ParseExpression()
        {
            var left = ParseXor();
            while (true)
            {
                if (AcceptWord("Imp"))
                {
                    left = new Expr("!" + Wrap(left) + " || " + Wrap(ParseXor()), 1);
                }
                else if (AcceptWord("Eqv"))
                {
                    left = new Expr("!" + Wrap(left) + " == !" + Wrap(ParseXor()), 1);
                }
                else
                {
                    return left;
                }
            }
        }

        private Expr ParseXor()
        {
            var left = ParseOr();
            while (AcceptWord("Xor"))
            {
                left = new Expr("!" + Wrap(left) + " != !" + Wrap(ParseOr()), 2);
            }
            return left;
        }

        private Expr ParseOr()
        {
            var left = ParseAnd();
            while (AcceptWord("Or"))
            {
                left = new Expr(Wrap(left) + " || " + Wrap(ParseAnd()), 3);
            }
            return left;
        }

        private Expr ParseAnd()
        {
            var left = ParseNot();
            while (AcceptWord("And"))
            {
                left = new Expr(Wrap(left) + " && " + Wrap(ParseNot()), 4);
            }
            return left;
        }

        private Expr ParseNot()
        {
            if (AcceptWord("Not"))
            {
                return new Expr("!" + Wrap(ParseNot()), 5);
            }
            return ParseComparison();
        }

        private Expr ParseComparison()
        {
            var left = ParseConcat();
            while (true)
            {
                string op = null;
                if (Current.Kind == TokenKind.Operator && (Current.Val == "=" || Current.Val == "<>" || Current.Val == "<" || Current.Val == ">" || Current.Val == "<=" || Current.Val == ">="))
                {
                    op = CompareOperator(Current.Val);
                }
                else if (Is(Current, "Is"))
                {
                    op = "===";
                }
                if (op == null)
                {
                    return left;
                }
                _pos++;
                left = new Expr(Wrap(left) + " " + op + " " + Wrap(ParseConcat()), 6);
            }
        }

        private Expr ParseConcat()
        {
            var left = ParseAdditive();
            while (Accept("&"))
            {
                left = new Expr("\"\" + " + Wrap(left) + " + " + Wrap(ParseAdditive()), 7);
            }
            return left;
        }

        private Expr ParseAdditive()
        {
            var left = ParseMod();
            while (IsOperator(Current, "+") || IsOperator(Current, "-"))
            {
                var op = Current.Val;
                _pos++;
                left = new Expr(Wrap(left) + " " + op + " " + Wrap(ParseMod()), 8);
            }
            return left;
        }

        private Expr ParseMod()
        {
            var left = ParseIntegerDivision();
            while (AcceptWord("Mod"))
            {
                left = new Expr(Wrap(left) + " % " + Wrap(ParseIntegerDivision()), 9);
            }
            return left;
        }

        private Expr ParseIntegerDivision()
        {
            var left = ParseMultiplicative();
            while (Accept("\\"))
            {
                left = new Expr("Math.trunc(" + left.Code + " / " + Wrap(ParseMultiplicative()) + ")", PrimaryPrecedence);
            }
            return left;
        }

        private Expr ParseMultiplicative()
        {
            var left = ParseUnary();
            while (IsOperator(Current, "*") || IsOperator(Current, "/"))
            {
                var op = Current.Val;
                _pos++;
                left = new Expr(Wrap(left) + " " + op + " " + Wrap(ParseUnary()), 11);
            }
            return left;
        }

        private Expr ParseUnary()
        {
            if (IsOperator(Current, "-") || IsOperator(Current, "+"))
            {
                var op = Current.Val;
                _pos++;
                return new Expr(op + Wrap(ParseUnary()), 12);
            }
            return ParsePower();
        }

        private Expr ParsePower()
        {
            var left = ParsePrimary();
            while (Accept("^"))
            {
                left = new Expr("Math.pow(" + left.Code + ", " + ParsePrimary().Code + ")", PrimaryPrecedence);
            }
            return left;
        }

        private Expr ParsePrimary()
        {
            var token = Current;
            switch (token.Kind)
            {
                case TokenKind.Number:
                    _pos++;
                    return new Expr(token.Val.StartsWith(".") ? "0" + token.Val : token.Val, PrimaryPrecedence);
                case TokenKind.String:
                    _pos++;
                    return new Expr(Quote(token.Val), PrimaryPrecedence);
                case TokenKind.Operator:
                    if (token.Val == "(")
                    {
                        _pos++;
                        var inner = ParseExpression();
                        Expect(")");
                        return new Expr("(" + inner.Code + ")", PrimaryPrecedence);
                    }
                    break;
                case TokenKind.Identifier:
                    switch (token.Val.ToLowerInvariant())
                    {
                        case "true":
                            _pos++;
                            return new Expr("true", PrimaryPrecedence);
                        case "false":
                            _pos++;
                            return new Expr("false", PrimaryPrecedence);
                        case "nothing":
                        case "null":
                        case "empty":
                            _pos++;
                            return new Expr("null", PrimaryPrecedence);
                    }
                    return new Expr(ParsePostfix(), PrimaryPrecedence);
            }
            throw Error("expression expected, found '" + token.Val + "'");
        }

        /// <summary>
        /// Parses a name with its member uses, calls and indexes, e.g. Obj.Items(2).Text.
        /// </summary>
        private string ParsePostfix()
        {
            var head = Current;
            var name = ExpectIdentifier();
            bool isLocal = _locals.Contains(name);
            object hostObject = null;
            string hostName = isLocal ? null : _hostObjects.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (hostName != null)
            {
                hostObject = _hostObjects[hostName];
                name = hostName;
            }
            string code = name;

            if (IsOperator(Current, "(") && !isLocal && Builtins.ContainsKey(name))
            {
                _pos++;
                var args = IsOperator(Current, ")") ? new List<string>() : ParseArguments();
                Expect(")");
                code = string.Format(CultureInfo.InvariantCulture, Builtins[name], args.Cast<object>().ToArray());
            }
            else if (!IsOperator(Current, "(") && !isLocal && hostName == null && !IsOperator(Current, ".") && string.Equals(name, "Now", StringComparison.OrdinalIgnoreCase))
            {
                code = Builtins["Now"];
            }

            bool first = true;
            while (true)
            {
                if (IsOperator(Current, "."))
                {
                    _pos++;
                    var memberToken = Current;
                    var member = ExpectIdentifier();
                    if (first)
                    {
                        if (hostObject != null)
                        {
                            member = FindMember(hostObject, hostName, memberToken);
                        }
                        if (!isLocal && _option.ObjectMemberOutputPrefix != null)
                        {
                            var objectName = new Token { Kind = head.Kind, Val = name, Line = head.Line };
                            var prefix = _option.ObjectMemberOutputPrefix(new MemberAccessNode(objectName, memberToken));
                            if (!string.IsNullOrEmpty(prefix))
                            {
                                code = prefix + "." + code;
                            }
                        }
                    }
                    code += "." + member;
                    first = false;
                }
                else if (IsOperator(Current, "("))
                {
                    _pos++;
                    var args = IsOperator(Current, ")") ? new List<string>() : ParseArguments();
                    Expect(")");
                    if (first && _arrays.Contains(name))
                    {
                        code += string.Concat(args.Select(a => "[" + a + "]"));
                    }
                    else
                    {
                        code += "(" + string.Join(", ", args) + ")";
                    }
                    first = false;
                }
                else
                {
                    return code;
                }
            }
        }

        private List<string> ParseArguments()
        {
            var args = new List<string> { ParseExpression().Code };
            while (Accept(","))
            {
                args.Add(ParseExpression().Code);
            }
            return args;
        }

        /// <summary>
        /// The member of a host object as it is spelled there; a missing one is an error when members are checked.
        /// </summary>
        private string FindMember(object hostObject, string hostName, Token memberToken)
        {
            var type = hostObject.GetType();
            var member = type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => (m.MemberType == MemberTypes.Property || m.MemberType == MemberTypes.Method || m.MemberType == MemberTypes.Field)
                    && string.Equals(m.Name, memberToken.Val, StringComparison.OrdinalIgnoreCase));
            if (member == null)
            {
                if (_option.CheckHostObjectMember)
                {
                    throw new CompileException(memberToken.Line, "'" + hostName + "' has no member '" + memberToken.Val + "'");
                }
                return memberToken.Val;
            }
            return member.Name;
        }

        private static string CompareOperator(string op)
        {
            switch (op)
            {
                case "=":
                    return "==";
                case "<>":
                    return "!=";
                default:
                    return op;
            }
        }

        private static string Wrap(Expr e)
        {
            return e.Precedence == PrimaryPrecedence ? e.Code : "(" + e.Code + ")";
        }

        private static string Quote(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (var c in s)
            {
                switch (c)
                {
                    case '"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.Append('"').ToString();
        }

        #endregion

        #region Tokens

        private void Emit(string line)
        {
            _output.Append(' ', _indent * 4).Append(line).Append('\n');
        }

        private void SkipNewLines()
        {
            while (Current.Kind == TokenKind.NewLine || IsOperator(Current, ":"))
            {
                _pos++;
            }
        }

        private void EndOfStatement()
        {
            if (!IsStatementEnd(Current))
            {
                throw Error("end of statement expected, found '" + Current.Val + "'");
            }
        }

        private static bool IsStatementEnd(Token token)
        {
            return token.Kind == TokenKind.NewLine || token.Kind == TokenKind.End || IsOperator(token, ":");
        }

        private static bool IsOperator(Token token, string op)
        {
            return token.Kind == TokenKind.Operator && token.Val == op;
        }

        private static bool Is(Token token, string word)
        {
            return token.Kind == TokenKind.Identifier && string.Equals(token.Val, word, StringComparison.OrdinalIgnoreCase);
        }

        private bool Accept(string op)
        {
            if (IsOperator(Current, op))
            {
                _pos++;
                return true;
            }
            return false;
        }

        private bool AcceptWord(string word)
        {
            if (Is(Current, word))
            {
                _pos++;
                return true;
            }
            return false;
        }

        private void Expect(string op)
        {
            if (!Accept(op))
            {
                throw Error("'" + op + "' expected, found '" + Current.Val + "'");
            }
        }

        private void ExpectWord(string word)
        {
            if (!AcceptWord(word))
            {
                throw Error("'" + word + "' expected, found '" + Current.Val + "'");
            }
        }

        private string ExpectIdentifier()
        {
            if (Current.Kind != TokenKind.Identifier)
            {
                throw Error("name expected, found '" + Current.Val + "'");
            }
            return _tokens[_pos++].Val;
        }

        private CompileException Error(string message)
        {
            return new CompileException(Current.Line, message);
        }

        #endregion
    }
}
