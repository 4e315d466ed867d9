using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    /// <summary>
    /// A parameter of a global function and its description.
    /// </summary>
    public class ParameterDescription : NotificationObject
    {
        private string _description;

        public string Name { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }
    }

    /// <summary>
    /// The description of a global function split for editing: a summary (its first line) and a line
    /// "name: text" per parameter of the declaration.
    /// </summary>
    public class DescriptionAnalyzViewModel : NotificationObject
    {
        private static readonly string[] Modifiers = { "BYVAL", "BYREF", "OPTIONAL" };
        private string _summary;

        /// <summary>
        /// Reads the function's declaration and description.
        /// </summary>
        public DescriptionAnalyzViewModel(ScriptFunctionViewModel function)
        {
            var lines = (function.Description ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            _summary = lines.Length > 0 && !lines[0].Contains(":") ? lines[0] : string.Empty;
            Parameters = new ObservableCollection<ParameterDescription>();
            foreach (var name in GetParameterNames(function.FullScriptContent))
            {
                var described = lines.FirstOrDefault(l => l.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase));
                Parameters.Add(new ParameterDescription { Name = name, Description = described == null ? string.Empty : described.Substring(name.Length + 1).Trim() });
            }
        }

        /// <summary>
        /// The summary of the function.
        /// </summary>
        public string Summary
        {
            get { return _summary; }
            set
            {
                _summary = value;
                RaisePropertyChanged("Summary");
            }
        }

        /// <summary>
        /// The parameters of the declaration.
        /// </summary>
        public ObservableCollection<ParameterDescription> Parameters { get; }

        /// <summary>
        /// The description: the summary, then "name: text" for each parameter.
        /// </summary>
        public string GenerateDescription()
        {
            var text = new StringBuilder(_summary ?? string.Empty);
            foreach (var parameter in Parameters)
            {
                text.Append("\r\n").Append(parameter.Name).Append(": ").Append(parameter.Description);
            }
            return text.ToString();
        }

        private static string[] GetParameterNames(string script)
        {
            foreach (var line in (script ?? string.Empty).Split('\n'))
            {
                if (ScriptFunctionViewModel.GetDeclaredType(line) == null) continue;
                int open = line.IndexOf('(');
                int close = line.LastIndexOf(')');
                if (open < 0 || close <= open) return new string[0];
                return line.Substring(open + 1, close - open - 1).Split(',')
                    .Select(p => p.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(words => words.FirstOrDefault(w => !Modifiers.Contains(w.ToUpperInvariant())))
                    .Where(word => !string.IsNullOrEmpty(word))
                    .Select(word => word.TrimEnd('(', ')'))
                    .ToArray();
            }
            return new string[0];
        }
    }
}
