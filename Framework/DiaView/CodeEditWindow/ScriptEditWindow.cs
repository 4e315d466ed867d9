using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DiaView.Compiler;
using DIAView.Common.Script;

namespace DiaView.CodeEditWindow
{
    /// <summary>
    /// Edits a VBScript: a web script is compiled when saved, and its save is reported only when it compiles.
    /// </summary>
    public class ScriptEditWindow : Window
    {
        private readonly TextBox _editor = new TextBox
        {
            AcceptsReturn = true,
            AcceptsTab = true,
            FontFamily = new FontFamily("Consolas"),
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            Margin = new Thickness(5)
        };

        private readonly TextBlock _status = new TextBlock { Margin = new Thickness(5), Foreground = Brushes.Red };

        /// <summary>
        /// Reports a save of a script that compiles.
        /// </summary>
        public delegate void TextSaveEventHandle(object sender, EventArgs e);

        /// <summary>
        /// Raised when a script that compiles is saved.
        /// </summary>
        public event TextSaveEventHandle OnTextSaveEvent;

        /// <summary>
        /// Creates the editor of a server script (not of a web page).
        /// </summary>
        public ScriptEditWindow() : this(false, false)
        {
        }

        /// <summary>
        /// Creates the editor; isWeb marks a script of a web page, isExtendProperty a script of a group's extended property.
        /// </summary>
        public ScriptEditWindow(bool isWeb, bool isExtendProperty)
        {
            IsWeb = isWeb;
            IsExtendProperty = isExtendProperty;
            Title = "Script";
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var save = new Button { Content = "Save", Width = 75, Margin = new Thickness(5) };
            save.Click += (sender, e) => Save();
            var close = new Button { Content = "Close", Width = 75, Margin = new Thickness(5), IsCancel = true };
            var buttons = new DockPanel();
            DockPanel.SetDock(close, Dock.Right);
            DockPanel.SetDock(save, Dock.Right);
            buttons.Children.Add(close);
            buttons.Children.Add(save);
            buttons.Children.Add(_status);

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(_editor);
            Content = panel;
        }

        /// <summary>
        /// Whether the script belongs to a web page.
        /// </summary>
        public bool IsWeb { get; }

        /// <summary>
        /// Whether the script belongs to a group's extended property.
        /// </summary>
        public bool IsExtendProperty { get; }

        /// <summary>
        /// The compiler of the script; after a save it holds the JavaScript.
        /// </summary>
        public Vbs2JsCompiler Compiler { get; } = new Vbs2JsCompiler();

        /// <summary>
        /// The objects the script can reach.
        /// </summary>
        public UserProgramInterface ProgramInterface { get; private set; }

        /// <summary>
        /// The name of the owner of the script (element or window).
        /// </summary>
        public string OwnerName { get; private set; }

        /// <summary>
        /// The script text.
        /// </summary>
        public string ScriptContent
        {
            get { return _editor.Text; }
        }

        /// <summary>
        /// The kind of the function edited ("Sub", "Function"), when one is.
        /// </summary>
        public string ScriptType { get; private set; }

        /// <summary>
        /// The module of the function edited, when one is.
        /// </summary>
        public string ModuleName { get; private set; }

        /// <summary>
        /// Finds the other functions the script names.
        /// </summary>
        public CodeEditWindow.ISearchObjectData SearchObjectData { get; private set; }

        /// <summary>
        /// The declaration line of the script ("Sub Name(...)" or "Function Name(...)"); empty when it has none.
        /// </summary>
        public string ScriptTextAttribute
        {
            get
            {
                foreach (var line in ScriptContent.Split('\n'))
                {
                    var text = line.Trim();
                    if (text.StartsWith("Sub ", StringComparison.OrdinalIgnoreCase) || text.StartsWith("Function ", StringComparison.OrdinalIgnoreCase))
                    {
                        return text;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows the script of the named owner (isServer marks a script run by the server).
        /// </summary>
        public void Initialize(string ownerName, string functionName, UserProgramInterface programInterface, string script, bool isServer)
        {
            OwnerName = ownerName;
            ProgramInterface = programInterface;
            Title = string.IsNullOrEmpty(functionName) ? ownerName : ownerName + "." + functionName;
            _editor.Text = script ?? string.Empty;
        }

        /// <summary>
        /// Shows a function of a global script module; searchObjectData finds the module's other functions.
        /// </summary>
        public void Initialize(string ownerName, string functionName, UserProgramInterface programInterface, string script, bool isServer,
            string scriptType, string moduleName, CodeEditWindow.ISearchObjectData searchObjectData)
        {
            Initialize(ownerName, functionName, programInterface, script, isServer);
            ScriptType = scriptType;
            ModuleName = moduleName;
            SearchObjectData = searchObjectData;
        }

        /// <summary>
        /// Reports the save; a web script is compiled first, and a compile error is shown instead.
        /// </summary>
        private void Save()
        {
            // Web scripts are compiled to JavaScript; server scripts run as they are.
            if (IsWeb)
            {
                Compiler.Compile(ScriptContent, false);
                if (Compiler.HasError)
                {
                    _status.Text = Compiler.ErrorDescription;
                    return;
                }
            }
            _status.Text = string.Empty;
            OnTextSaveEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
