using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The naming rules of the project's objects (variables, alarms, groups, tables...).
    /// </summary>
    public static class NameValidationHelper
    {
        // The reserved words of the script language (VB), compared case-insensitively.
        private static readonly HashSet<string> Keywords = new HashSet<string>(new[]
        {
            "AddHandler", "AddressOf", "Alias", "And", "AndAlso", "As", "Boolean", "ByRef", "Byte", "ByVal",
            "Call", "Case", "Catch", "CBool", "CByte", "CChar", "CDate", "CDbl", "CDec", "Char", "CInt", "Class",
            "CLng", "CObj", "Const", "Continue", "CSByte", "CShort", "CSng", "CStr", "CType", "CUInt", "CULng",
            "CUShort", "Date", "Decimal", "Declare", "Default", "Delegate", "Dim", "DirectCast", "Do", "Double",
            "Each", "Else", "ElseIf", "End", "EndIf", "Enum", "Erase", "Error", "Event", "Exit", "False",
            "Finally", "For", "Friend", "Function", "Get", "GetType", "GetXMLNamespace", "Global", "GoSub",
            "GoTo", "Handles", "If", "Implements", "Imports", "In", "Inherits", "Integer", "Interface", "Is",
            "IsNot", "Let", "Lib", "Like", "Long", "Loop", "Me", "Mod", "Module", "MustInherit", "MustOverride",
            "MyBase", "MyClass", "Namespace", "Narrowing", "New", "Next", "Not", "Nothing", "NotInheritable",
            "NotOverridable", "Object", "Of", "On", "Operator", "Option", "Optional", "Or", "OrElse", "Out",
            "Overloads", "Overridable", "Overrides", "ParamArray", "Partial", "Private", "Property", "Protected",
            "Public", "RaiseEvent", "ReadOnly", "ReDim", "REM", "RemoveHandler", "Resume", "Return", "SByte",
            "Select", "Set", "Shadows", "Shared", "Short", "Single", "Static", "Step", "Stop", "String",
            "Structure", "Sub", "SyncLock", "Then", "Throw", "To", "True", "Try", "TryCast", "TypeOf", "UInteger",
            "ULong", "UShort", "Using", "Variant", "Wend", "When", "While", "Widening", "With", "WithEvents",
            "WriteOnly", "Xor"
        }, StringComparer.OrdinalIgnoreCase);

        private static readonly Regex IdentifierRegex = new Regex(@"^[\p{L}_][\p{L}\p{Nd}_]*$");
        private static readonly Regex DbNameRegex = new Regex(@"^[A-Za-z][A-Za-z0-9_]*$");
        private static readonly Regex DbNameCustomRegex = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// A name of letters, digits and underscores that does not start with a digit.
        /// </summary>
        public static bool IsValidIdentifierName(string name)
        {
            return !string.IsNullOrEmpty(name) && IdentifierRegex.IsMatch(name);
        }

        /// <summary>
        /// True when the name is a reserved word of the script language.
        /// </summary>
        public static bool CheckIsKeyword(string name)
        {
            return !string.IsNullOrEmpty(name) && Keywords.Contains(name);
        }

        /// <summary>
        /// A database object name: an ASCII letter, then ASCII letters, digits or underscores, at most maxLength long.
        /// </summary>
        public static bool IsValidDbName(string name, int maxLength)
        {
            return !string.IsNullOrEmpty(name) && name.Length <= maxLength && DbNameRegex.IsMatch(name);
        }

        /// <summary>
        /// A database name the user types: ASCII letters, digits or underscores, not starting with a digit, at most maxLength long.
        /// </summary>
        public static bool IsValidDbNameCustom(string name, int maxLength)
        {
            return !string.IsNullOrEmpty(name) && name.Length <= maxLength && DbNameCustomRegex.IsMatch(name);
        }

        /// <summary>
        /// A table or column name: a database name of at most 128 characters.
        /// </summary>
        public static bool IsValidDatabaseColumnName(string name)
        {
            return IsValidDbNameCustom(name, 128);
        }

        /// <summary>
        /// A password of at least minLength characters, with no white space.
        /// </summary>
        public static bool IsVolidPassword(string password, int minLength)
        {
            return password != null && password.Length >= minLength && !password.Any(char.IsWhiteSpace);
        }

        /// <summary>
        /// The base name if it is free (and appendNumber is false), else the base name followed by the first
        /// number from 1 to maxNumber that makes it free; null when none does.
        /// </summary>
        public static string GenerateUniqueName(string baseName, Func<string, bool> isUnique, int maxNumber, bool appendNumber)
        {
            if (!appendNumber && isUnique(baseName))
            {
                return baseName;
            }
            for (int i = 1; i <= maxNumber; i++)
            {
                string name = baseName + i;
                if (isUnique(name))
                {
                    return name;
                }
            }
            return null;
        }
    }
}
