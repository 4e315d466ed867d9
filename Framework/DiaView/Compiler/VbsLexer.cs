using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DiaView.Compiler
{
    /// <summary>
    /// Splits a VBScript text into tokens; comments and line continuations are dropped, and line
    /// ends become NewLine tokens.
    /// </summary>
    internal static class VbsLexer
    {
        private static readonly string[] Operators = { "<=", ">=", "<>", "+", "-", "*", "/", "\\", "^", "&", "=", "<", ">", "(", ")", ",", "." };

        public static List<Token> Tokenize(string text)
        {
            var tokens = new List<Token>();
            int i = 0, line = 1;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == ' ' || c == '\t')
                {
                    i++;
                }
                else if (c == '_' && IsContinuation(text, i))
                {
                    while (text[i] != '\n')
                    {
                        i++;
                    }
                    i++;
                    line++;
                }
                else if (c == '\'' || (IsWordAt(text, i, "Rem") && (i + 3 == text.Length || char.IsWhiteSpace(text[i + 3]))))
                {
                    while (i < text.Length && text[i] != '\n')
                    {
                        i++;
                    }
                }
                else if (c == ':')
                {
                    tokens.Add(new Token { Kind = TokenKind.Operator, Val = ":", Line = line });
                    i++;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\n')
                    {
                        line++;
                    }
                    if (tokens.Count > 0 && tokens[tokens.Count - 1].Kind != TokenKind.NewLine)
                    {
                        tokens.Add(new Token { Kind = TokenKind.NewLine, Val = "\n", Line = line });
                    }
                    i++;
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= text.Length || text[i] == '\n')
                        {
                            throw new CompileException(line, "unterminated string");
                        }
                        if (text[i] == '"')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '"')
                            {
                                sb.Append('"');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        sb.Append(text[i++]);
                    }
                    tokens.Add(new Token { Kind = TokenKind.String, Val = sb.ToString(), Line = line });
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                {
                    int start = i;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                    {
                        i++;
                    }
                    if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                    {
                        i++;
                        if (i < text.Length && (text[i] == '+' || text[i] == '-'))
                        {
                            i++;
                        }
                        while (i < text.Length && char.IsDigit(text[i]))
                        {
                            i++;
                        }
                    }
                    tokens.Add(new Token { Kind = TokenKind.Number, Val = text.Substring(start, i - start), Line = line });
                }
                else if (c == '&' && i + 1 < text.Length && (text[i + 1] == 'H' || text[i + 1] == 'h'))
                {
                    int start = i + 2;
                    i = start;
                    while (i < text.Length && Uri.IsHexDigit(text[i]))
                    {
                        i++;
                    }
                    long value = long.Parse(text.Substring(start, i - start), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    tokens.Add(new Token { Kind = TokenKind.Number, Val = value.ToString(CultureInfo.InvariantCulture), Line = line });
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                    {
                        i++;
                    }
                    tokens.Add(new Token { Kind = TokenKind.Identifier, Val = text.Substring(start, i - start), Line = line });
                }
                else
                {
                    string op = null;
                    foreach (var candidate in Operators)
                    {
                        if (string.CompareOrdinal(text, i, candidate, 0, candidate.Length) == 0)
                        {
                            op = candidate;
                            break;
                        }
                    }
                    if (op == null)
                    {
                        throw new CompileException(line, "unexpected character '" + c + "'");
                    }
                    tokens.Add(new Token { Kind = TokenKind.Operator, Val = op, Line = line });
                    i += op.Length;
                }
            }
            tokens.Add(new Token { Kind = TokenKind.End, Val = string.Empty, Line = line });
            return tokens;
        }

        private static bool IsContinuation(string text, int i)
        {
            if (i > 0 && !char.IsWhiteSpace(text[i - 1]))
            {
                return false;
            }
            for (int j = i + 1; j < text.Length; j++)
            {
                if (text[j] == '\n')
                {
                    return true;
                }
                if (text[j] != ' ' && text[j] != '\t' && text[j] != '\r')
                {
                    return false;
                }
            }
            return false;
        }

        private static bool IsWordAt(string text, int i, string word)
        {
            return i + word.Length <= text.Length
                && string.Compare(text, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !char.IsLetterOrDigit(text[i - 1]));
        }
    }

    /// <summary>
    /// An error found in a VBScript text.
    /// </summary>
    internal class CompileException : Exception
    {
        public CompileException(int line, string message)
            : base("Line " + line + ": " + message)
        {
        }
    }
}
