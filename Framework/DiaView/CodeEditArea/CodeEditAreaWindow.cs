using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DiaView.CodeEditCommon;
using DIAView.Common.Script;

namespace DiaView.CodeEditArea
{
    /// <summary>
    /// A text area for a script or an expression, with a checker for expressions.
    /// </summary>
    public class CodeEditAreaWindow : UserControl, IDisposable
    {
        /// <summary>
        /// Creates the area.
        /// </summary>
        public CodeEditAreaWindow()
        {
            CodeEditor = new TextBox
            {
                AcceptsReturn = true,
                AcceptsTab = true,
                TextWrapping = TextWrapping.Wrap,
                FontFamily = new FontFamily("Consolas"),
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
            Content = CodeEditor;
        }

        /// <summary>
        /// The text box holding the text.
        /// </summary>
        public TextBox CodeEditor { get; }

        /// <summary>
        /// The checker of expressions.
        /// </summary>
        public ExpressionChecker CodeEditCommon { get; } = new ExpressionChecker();

        /// <summary>
        /// The objects the text can reach.
        /// </summary>
        public UserProgramInterface ProgramInterface { get; private set; }

        /// <summary>
        /// What the area was opened for.
        /// </summary>
        public ViewRight ViewRight { get; private set; }

        /// <summary>
        /// The text.
        /// </summary>
        public string ScriptContent
        {
            get { return CodeEditor.Text; }
        }

        /// <summary>
        /// Shows the text (keys name the objects it may use).
        /// </summary>
        public void Initialize(UserProgramInterface programInterface, ViewRight viewRight, string content, string keys)
        {
            ProgramInterface = programInterface;
            ViewRight = viewRight;
            CodeEditor.Text = content ?? string.Empty;
        }

        /// <summary>
        /// Shows the text of a function of a module; searchObjectData finds the other functions it uses.
        /// </summary>
        public void Initialize(UserProgramInterface programInterface, ViewRight viewRight, string content, string functionName, string moduleName,
            CodeEditWindow.CodeEditWindow.ISearchObjectData searchObjectData, UserProgramInterface localInterface, string keys)
        {
            Initialize(programInterface, viewRight, content, keys);
        }

        /// <summary>
        /// Puts the text at the caret (replacing the selection); focus moves to the area when focus is true.
        /// </summary>
        public void InsertIntoTextedit(string text, bool focus)
        {
            if (string.IsNullOrEmpty(text) || CodeEditor.IsReadOnly)
            {
                return;
            }
            int start = CodeEditor.SelectionStart;
            CodeEditor.SelectedText = text;
            CodeEditor.SelectionLength = 0;
            CodeEditor.CaretIndex = start + text.Length;
            if (focus)
            {
                CodeEditor.Focus();
            }
        }

        /// <summary>
        /// Lets go of the text.
        /// </summary>
        public void Dispose()
        {
            ProgramInterface = null;
        }
    }
}
