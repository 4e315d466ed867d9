using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Storage.XML;

namespace LantaDex.HMI.AnimationEditor.ViewModel.ShortcutProgram
{
    /// <summary>
    /// The project's global shortcut scripts (a script per key function, run from any window), kept
    /// by the repository.
    /// </summary>
    public class GlobalShortcutScriptDesignModel
    {
        private readonly XmlRepository _repository;

        public GlobalShortcutScriptDesignModel(XmlRepository repository)
        {
            _repository = repository;
            _repository.Load(typeof(HMIWindowShortcutScriptCollection));
            Scripts = _repository.Model as HMIWindowShortcutScriptCollection ?? new HMIWindowShortcutScriptCollection();
            _repository.Model = Scripts;
        }

        /// <summary>
        /// The scripts.
        /// </summary>
        public HMIWindowShortcutScriptCollection Scripts { get; private set; }

        /// <summary>
        /// Shows the editor of the scripts (a row per key function), saved by its Save button.
        /// </summary>
        public void OpenEditer(Window owner)
        {
            var window = new Window { Title = "Global shortcuts", Width = 600, Height = 400, Owner = owner, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            var grid = new DataGrid { ItemsSource = Scripts };
            var save = new Button { Content = "Save", MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            save.Click += (s, e) =>
            {
                _repository.Save();
                window.Close();
            };
            var panel = new DockPanel();
            DockPanel.SetDock(save, Dock.Bottom);
            panel.Children.Add(save);
            panel.Children.Add(grid);
            window.Content = panel;
            window.ShowDialog();
        }
    }

    /// <summary>
    /// The global shortcut scripts' part of the project's reference tree: a node per script, its
    /// text the script; the changed texts are written back and saved.
    /// </summary>
    public class GlobalShortcutScriptRef : ProjectNodeMap
    {
        private const string RootName = "GlobalShortcutScript";

        private readonly XmlRepository _repository;

        public GlobalShortcutScriptRef(XmlRepository repository)
        {
            _repository = repository;
        }

        private HMIWindowShortcutScriptCollection Load()
        {
            _repository.Load(typeof(HMIWindowShortcutScriptCollection));
            var scripts = _repository.Model as HMIWindowShortcutScriptCollection ?? new HMIWindowShortcutScriptCollection();
            _repository.Model = scripts;
            return scripts;
        }

        public override CrossRefModel Search()
        {
            var root = new CrossRefModel(RootName)
            {
                ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo(RootName) { DisplayName = "Global shortcuts" } }
            };
            foreach (HMIWindowShortcutScript script in Load())
            {
                var node = new CrossRefModel(script.FunName)
                {
                    ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo("ShortcutScript") { DisplayName = script.FunName } }
                };
                node.Children.Add(new CrossRefModel("Script")
                {
                    ModelInfo = new ModelInfo
                    {
                        Text = script.ScriptContent,
                        TypeInfo = new TypeInfo("Script") { DisplayName = script.FunName, CrossRefType = CrossRefType.Script }
                    }
                });
                root.Children.Add(node);
            }
            return root;
        }

        public override bool Replace(IList<CrossRefModel> nodes)
        {
            var scripts = Load();
            bool changed = false;
            foreach (CrossRefModel node in nodes.SelectMany(Heads))
            {
                foreach (CrossRefModel scriptNode in node.Children)
                {
                    var script = scripts.FirstOrDefault(s => s.FunName == scriptNode.Name);
                    var text = scriptNode.Children.Select(c => c.ModelInfo.Text).FirstOrDefault();
                    if (script != null && text != null && script.ScriptContent != text)
                    {
                        script.ScriptContent = text;
                        changed = true;
                    }
                }
            }
            if (changed)
            {
                _repository.Save();
            }
            return true;
        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            return Replace(nodes);
        }

        /// <summary>
        /// The root of the scripts in a tree handed back (the node itself or a child of it).
        /// </summary>
        private static IEnumerable<CrossRefModel> Heads(CrossRefModel node)
        {
            if (node.Name == RootName)
            {
                yield return node;
            }
            else
            {
                foreach (var child in node.Children.Where(c => c.Name == RootName))
                {
                    yield return child;
                }
            }
        }
    }
}
