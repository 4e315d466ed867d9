/*
 * Shows a script module group as a tree node whose children mirror the group's modules, with a
 * context menu that adds, imports, exports and cross-references modules. The constructor creates a
 * ScriptModuleNode for each module already in the group and subscribes to the group's ItemAdded
 * event. After that, the handler is the only code here that appends child nodes. AddScriptModule
 * sets a flag that the handler consumes, which marks menu-initiated adds. Each handled add ends
 * with a save through the group's Applet, and Dispose removes the subscription.
 */
using SCADA.RTDB.Model.GlobalScript;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.Project;
using DVStudio.Resources;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using LantaDex.RTDB.Config.GlobalScript.View;
using System.Linq;

namespace DVStudio.ViewModel
{
    public class ScriptModuleGroupNode : NodeBase
    {
        /// <summary>
        /// AddScriptModule sets this just before adding to the group, and the next handled add
        /// clears it, so only that add calls OnNodeAdded. Adds that arrive while it is false just
        /// append the child.
        /// </summary>
        private bool _isLocalAdd = false;
        private ScriptModuleGroup _scriptModuleGroup;
        public ScriptModuleGroup ScriptModuleGroup
        {
            get { return _scriptModuleGroup; }
            set
            {
                // Null assignments are ignored, so the property keeps the last non-null group. The
                // setter does not touch the ItemAdded subscription made in the constructor.
                if (value != null)
                {
                    _scriptModuleGroup = value;
                    RaisePropertyChanged("ScriptModuleGroup");
                }
            }
        }

        private void ScriptModuleGroupOnItemAdded(object sender, SCADA.RTDB.Model.ModelItemEventArgs itemEventArgs)
        {
            var scriptModule = itemEventArgs.Item as ScriptModule;
            // Items that are not ScriptModule instances are skipped: no child is created, the node
            // is not expanded and nothing is saved.
            if (scriptModule == null)
            {
                return;
            }
            var childNode = new ScriptModuleNode(scriptModule, this);
            Children.Add(childNode);
            // The flag is cleared before OnNodeAdded runs, so it covers exactly one add.
            if (_isLocalAdd)
            {
                _isLocalAdd = false;
                OnNodeAdded(childNode);
            }
            // Every handled module expands the node and triggers a save, so the new child is
            // visible at once and persisted through the Applet.
            IsExpanded = true;
            Save();
        }

        public ScriptModuleGroupNode(ScriptModuleGroup scriptModuleGroup, ITreeNode parent)
        {
            _scriptModuleGroup = scriptModuleGroup;
            // Removing before adding keeps at most one subscription of this node's handler on the
            // group. Removing a handler that is not attached does nothing.
            _scriptModuleGroup.ItemAdded -= ScriptModuleGroupOnItemAdded;
            _scriptModuleGroup.ItemAdded += ScriptModuleGroupOnItemAdded;
            this.Parent = parent;
            this._caption = Resource.ScriptModuleGroupNodeCaption;
            this.Image = BitmapToBitmapImage(Resource.ScriptModule);
            // parent must be non-null here. The path is the parent's path joined with this
            // caption, so a parent path P gives P, a separator, then the caption.
            this.NodePath = System.IO.Path.Combine(parent.NodePath, this.Caption);

            // Existing modules get nodes directly rather than through ItemAdded, so building them
            // triggers neither OnNodeAdded nor a save.
            foreach (var module in _scriptModuleGroup.Modules)
            {
                Children.Add(new ScriptModuleNode(module,this));
            }
            // Each of the four menu items runs one private action and ignores the command
            // parameter.
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem()
                {
                    Header = Resource.TreeContextNewScriptModule,
                    Command = new DelegateCommand<object>(
                    _ =>
                    {
                        AddScriptModule();
                    }),
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resource.add),
                        Width = 16,
                        Height = 16
                    }
                },
                new MenuItem()
                {
                    Header = Resource.TreeContextScriptModuleGroupReference,
                    Command = new DelegateCommand<object>(
                    _ =>
                    {
                        VisualObjectPanel();
                    }),
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resource.Find),
                        Width = 16,
                        Height = 16
                    }
                },
                new MenuItem()
                {
                    Header = Resource.TreeContextScriptModuleGroupImport,
                    Command = new DelegateCommand<object>(
                    _ =>
                    {
                        ImportModules();
                    }),
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resource.Import),
                        Width = 16,
                        Height = 16
                    }
                },
                new MenuItem()
                {
                    Header = Resource.TreeContextScriptModuleGroupExport,
                    Command = new DelegateCommand<object>(
                    _ =>
                    {
                        ExportModules();
                    }),
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resource.Export),
                        Width = 16,
                        Height = 16
                    }
                },
            };
            this.ContextItemsVisibility = true;

        }

        public void AddScriptModule()
        {
            // Set before Modules.Add, so that if the add raises ItemAdded the handler treats this
            // module as added from the menu.
            _isLocalAdd = true;
            ScriptModule module = new ScriptModule()
            {
                Name = GenerateDefaultUniqueName(),
            };
            _scriptModuleGroup.Modules.Add(module);
        }

        /// <summary>
        /// Tries the base name followed by 0, 1, 2 and so on, and returns the first that matches no
        /// child's Caption. With base name B and children captioned B0 and B1 it returns B2; with
        /// no children it returns B0. Only child captions are compared.
        /// </summary>
        string GenerateDefaultUniqueName()
        {
            var basename = Resource.ModuleBaseName;
            var index = 0;
            while (true)
            {
                var name = basename + index;
                if (Children.All((node) => node.Caption != name))
                    break;
                index++;
            }

            basename += index;
            return basename;
        }

        private void VisualObjectPanel()
        {
            LantaDex.RTDB.Config.RTDBCrossRef.GlobalScriptRefView.CreateVisualObjectWindow().ShowDialog();
        }

        void ImportModules()
        {
            ScriptModuleImport m = new ScriptModuleImport(_scriptModuleGroup);
            // The module base name is handed to the importer along with the group given to its
            // constructor.
            m.ImportGlobalScriptFile(Resource.ModuleBaseName);

        }
        void ExportModules()
        {
            Window w = new ScriptModuleExportWindow(new ScriptModuleExportViewModel(_scriptModuleGroup));
            // Owned by the main window so it stays in front of it; ShowDialog blocks until the
            // export window closes.
            w.Owner = System.Windows.Application.Current.MainWindow;
            w.ShowDialog();
        }
        /// <summary>
        /// Calls the Applet's OnSave when both the group and its Applet are set. It returns true in
        /// that case and also when either is null, and returns false only when OnSave throws. The
        /// add handler ignores the result.
        /// </summary>
        bool Save()
        {
            try
            {
                if (_scriptModuleGroup != null && _scriptModuleGroup.Applet != null)
                {
                    _scriptModuleGroup.Applet.OnSave();
                }
                return true;
            }
            catch
            { return false; }
        }
        public override void Dispose()
        {
            // Unhooking here means the group's event no longer references this node once it is
            // disposed.
            if (_scriptModuleGroup != null)
            {
                _scriptModuleGroup.ItemAdded -= ScriptModuleGroupOnItemAdded;
            }
        }
    }
}
