using System;
using System.Linq;
using System.Windows;
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.GlobalScript.View;
using SCADA.RTDB.Model.GlobalScript;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    /// <summary>
    /// A function of a global script module as the module table edits it: its name, kind (Sub or
    /// Function), text and description; Save writes them to the model.
    /// </summary>
    public class ScriptFunctionViewModel : NotificationObject
    {
        private readonly ScriptModuleViewModel _parent;
        private string _name;
        private string _displayScriptType;
        private string _scriptContent;
        private string _fullScriptContent;
        private string _description;

        public ScriptFunctionViewModel(ScriptFunction scriptFunction, ScriptModuleViewModel parent)
        {
            ScriptFunction = scriptFunction;
            _parent = parent;
            _name = scriptFunction.Name;
            _scriptContent = scriptFunction.Content ?? string.Empty;
            _fullScriptContent = scriptFunction.FullScriptContent ?? string.Empty;
            _description = scriptFunction.Description ?? string.Empty;
            _displayScriptType = GetDeclaredType(_fullScriptContent) ?? "Sub";
        }

        /// <summary>
        /// The function saved to.
        /// </summary>
        public ScriptFunction ScriptFunction { get; }

        /// <summary>
        /// The name: an identifier no other function of the module has.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                if (!NameValidationHelper.IsValidIdentifierName(value) || (_parent != null && !string.Equals(_name, value, StringComparison.InvariantCultureIgnoreCase) && _parent.IsContainsName(value)))
                {
                    RaisePropertyChanged("Name");
                    return;
                }
                if (_parent != null)
                {
                    _parent.ScriptFunctions.Remove(_name);
                    _parent.ScriptFunctions[value] = this;
                }
                _name = value;
                Changed("Name");
            }
        }

        /// <summary>
        /// "Sub" or "Function"; changing it changes the keyword of the declaration and its End line.
        /// </summary>
        public string DisplayScriptType
        {
            get { return _displayScriptType; }
            set
            {
                if (string.IsNullOrEmpty(value) || _displayScriptType == value) return;
                var old = _displayScriptType;
                _displayScriptType = value;
                if (!string.IsNullOrEmpty(_fullScriptContent))
                {
                    _fullScriptContent = ReplaceKeyword(_fullScriptContent, old, value);
                    RaisePropertyChanged("FullScriptContent");
                }
                Changed("DisplayScriptType");
            }
        }

        /// <summary>
        /// The body of the function (without its declaration and End line).
        /// </summary>
        public string ScriptContent
        {
            get { return _scriptContent; }
            set
            {
                _scriptContent = value ?? string.Empty;
                if (string.IsNullOrEmpty(_scriptContent))
                {
                    _fullScriptContent = string.Empty;
                    RaisePropertyChanged("FullScriptContent");
                }
                Changed("ScriptContent");
            }
        }

        /// <summary>
        /// The whole text of the function.
        /// </summary>
        public string FullScriptContent
        {
            get { return _fullScriptContent; }
            set
            {
                SetContent(value, null);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                Changed("Description");
            }
        }

        /// <summary>
        /// Takes the text the script editor saved: the whole text, its body, and the kind its declaration gives.
        /// </summary>
        public void SetContent(string content, string declaration)
        {
            _fullScriptContent = content ?? string.Empty;
            var lines = _fullScriptContent.Replace("\r\n", "\n").Split('\n').ToList();
            int start = lines.FindIndex(l => GetDeclaredType(l) != null);
            int end = lines.FindLastIndex(l => l.Trim().StartsWith("End ", StringComparison.OrdinalIgnoreCase));
            _scriptContent = start >= 0 && end > start
                ? string.Join("\r\n", lines.Skip(start + 1).Take(end - start - 1))
                : _fullScriptContent;
            var type = GetDeclaredType(string.IsNullOrEmpty(declaration) ? _fullScriptContent : declaration);
            if (type != null)
            {
                _displayScriptType = type;
                RaisePropertyChanged("DisplayScriptType");
            }
            RaisePropertyChanged("ScriptContent");
            Changed("FullScriptContent");
        }

        /// <summary>
        /// Brings the description in line with the parameters of the declaration (described ones keep their text).
        /// </summary>
        public void SetDescription()
        {
            Description = new DescriptionAnalyzViewModel(this).GenerateDescription();
        }

        /// <summary>
        /// Edits the description of the function and of each parameter.
        /// </summary>
        public void OpenDescriptionEditor()
        {
            var view = new DescriptionView(new DescriptionAnalyzViewModel(this)) { Owner = Application.Current.MainWindow };
            if (view.ShowDialog() == true)
            {
                Description = view.GengerateDescription();
            }
        }

        /// <summary>
        /// Writes the values to the model.
        /// </summary>
        public void Save()
        {
            ScriptFunction.Name = _name;
            ScriptFunction.Content = _scriptContent;
            ScriptFunction.FullScriptContent = _fullScriptContent;
            ScriptFunction.Description = _description;
        }

        /// <summary>
        /// A new model with the values.
        /// </summary>
        public ScriptFunction Clone()
        {
            return new ScriptFunction(_name, _scriptContent, _description) { FullScriptContent = _fullScriptContent };
        }

        /// <summary>
        /// The function as a cross-reference node: the function, and its text as a script terminal.
        /// </summary>
        public CrossRefModel Search()
        {
            var root = new CrossRefModel(Name)
            {
                ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo { DisplayName = Name, DisplayType = "ScriptFuction" } }
            };
            root.Children.Add(new CrossRefModel("ScriptContent")
            {
                ModelInfo = new ModelInfo { Text = FullScriptContent, TypeInfo = new TypeInfo("Script", "ScriptContent", CrossRefType.Script) }
            });
            return root;
        }

        /// <summary>
        /// Takes the replaced text of the node's script terminal.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            if (node == null || node.Children.Count == 0)
            {
                return false;
            }
            SetContent(node.Children[0].ModelInfo.Text, null);
            return true;
        }

        /// <summary>
        /// Takes the replaced text of the node's script terminal (a failure is counted in replaceInfo).
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            var done = Replace(node);
            if (!done && replaceInfo != null)
            {
                replaceInfo.ReplacedErrorCount++;
            }
            return done;
        }

        private void Changed(string propertyName)
        {
            RaisePropertyChanged(propertyName);
            if (_parent != null) _parent.IsChanged = true;
        }

        /// <summary>
        /// "Sub" or "Function" when the text declares one (its first declaration); else null.
        /// </summary>
        internal static string GetDeclaredType(string text)
        {
            foreach (var line in (text ?? string.Empty).Split('\n'))
            {
                var words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int i = words.Length > 0 && (words[0].Equals("Public", StringComparison.OrdinalIgnoreCase) || words[0].Equals("Private", StringComparison.OrdinalIgnoreCase)) ? 1 : 0;
                if (words.Length > i + 1)
                {
                    if (words[i].Equals("Sub", StringComparison.OrdinalIgnoreCase)) return "Sub";
                    if (words[i].Equals("Function", StringComparison.OrdinalIgnoreCase)) return "Function";
                }
            }
            return null;
        }

        private static string ReplaceKeyword(string text, string oldType, string newType)
        {
            var lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var trimmed = lines[i].TrimStart();
                var indent = lines[i].Substring(0, lines[i].Length - trimmed.Length);
                if (trimmed.StartsWith(oldType + " ", StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = indent + newType + trimmed.Substring(oldType.Length);
                }
                else if (trimmed.StartsWith("End " + oldType, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = indent + "End " + newType + trimmed.Substring(("End " + oldType).Length);
                }
            }
            return string.Join("\r\n", lines);
        }
    }
}
