/*
 * Represents one global script module as a tree node with delete, rename, password and property
 * commands, and saves through the parent group's applet after each change. Opening the module
 * follows its password state: a locked module is refused, an encrypted one asks for the password
 * first, and any other opens directly. A new name is checked against sibling modules, the module's
 * own functions, keywords, and HMI and web HMI graphic page names. CrossRefGlobalModule must then
 * accept the rename before the model changes.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers.GlobalScriptHelpers;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.GlobalScript.View;
using LantaDex.RTDB.Config.GlobalScript.ViewModel;
using SCADA.RTDB.Model.GlobalScript;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.WebHMI;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class ScriptModuleNode : NodeBase
    {
        private readonly ScriptModule _scriptModule;
        public ScriptModule ScriptModule
        {
            get { return _scriptModule; }
        }

        public ScriptModuleNode(ScriptModule scriptModule, ITreeNode parent)
        {
            _scriptModule = scriptModule;
            Parent = parent;
            _caption = scriptModule.Name;
            NodePath = System.IO.Path.Combine(parent.NodePath, Caption);
            Image = BitmapToBitmapImage(Resource.Module);

            // The password command is disabled when the module's password is already in the locked
            // state; this is checked once, when the menu is built.
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Delete), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(param => { Rename(); }),
                    Icon =new Image { Source = BitmapToBitmapImage(Resource.rename), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextPassword,
                    IsEnabled = !PwdHelper.IsLocked(_scriptModule.Password),
                    Command = new DelegateCommand<object>(param => SetOrChangePwd()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.password), Width = 16, Height = 16 }
                },
                new MenuItem
                {
                    Header = Resource.TreeContextProperty,
                    Command = new DelegateCommand<object>(param => OpenPropertyWindow()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Property), Width = 16, Height = 16 }
                }
            };

            ContextItemsVisibility = true;
        }
        /// <summary>
        /// Delete nodes, including deleting the script module.
        /// </summary>
        public override bool Delete()
        {
            // This runs only when base.Delete agrees. The module is removed from its parent group
            // by a lookup on its name, and the node then removes itself from the parent node's
            // children.
            if (base.Delete())
            {
                var parentModuleGroup = _scriptModule.ParentGroup;
                if (parentModuleGroup != null)
                {
                    parentModuleGroup.Modules.Remove(parentModuleGroup[_scriptModule.Name]);
                }
                if (Parent != null)
                {
                    Parent.Children.Remove(this);
                }
                // The save result is ignored, so Delete reports true even when saving fails.
                Save();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the password dialog only for an unlocked module, and saves only when the dialog
        /// returns true.
        /// </summary>
        private void SetOrChangePwd()
        {
            if (PwdHelper.IsLocked(_scriptModule.Password))
            {
                MessageBox.Show(Application.Current.MainWindow, "This module is locked!");
                return;
            }
            var dlg = new PasswordWindow(_scriptModule) { Owner = Application.Current.MainWindow };
            if (dlg.ShowDialog() == true)
            {
                Save();
            }
        }

        /// <summary>
        /// After confirmation it stores PwdHelper.GetLockedEncrypt() as the password and saves;
        /// Cancel leaves the password unchanged.
        /// </summary>
        private void LockModule()
        {
            if (PwdHelper.IsLocked(_scriptModule.Password))
            {
                MessageBox.Show(Application.Current.MainWindow, "This module is locked!");
                return;
            }

            if (MessageBox.Show("Note : This module can not open and modify after locked!", "Note",
                MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _scriptModule.Password = PwdHelper.GetLockedEncrypt();
                Save();
            }
        }

        /// <summary>
        /// A save follows only when the property dialog returns true.
        /// </summary>
        private void OpenPropertyWindow()
        {
            var dlg = new ScriptModuleInfoView(
                new ModulePropertyViewModel(_scriptModule)) { Owner = Application.Current.MainWindow };
            if (dlg.ShowDialog() == true)
            {
                Save();
            }
        }

        /// <summary>
        /// Saves through the parent group's applet. Returns true when there is no parent group or
        /// applet, and false only when OnSave throws.
        /// </summary>
        private bool Save()
        {
            try
            {
                if (_scriptModule != null && _scriptModule.ParentGroup != null && _scriptModule.ParentGroup.Applet != null)
                {
                    _scriptModule.ParentGroup.Applet.OnSave();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The checks run in this order: InValidCondition, duplicates among sibling module nodes
        /// and the module's functions, keywords, then HMI and web HMI page names. The first failure
        /// shows its message and returns false.
        /// </summary>
        protected override bool IsValidName(string name)
        {
            if (!InValidCondition(name))
            {
                return false;
            }
            var parentScriptFunctionNodes = Parent.Children.OfType<ScriptModuleNode>().Cast<ITreeNode>().ToList();
            var existEqualName = false;
            foreach (var scriptModuleNode in parentScriptFunctionNodes)
            {
                // The entry whose NodePath matches this node's own is this node itself; appending
                // "" turns a null path into an empty string.
                if (string.Compare(NodePath + "", scriptModuleNode.NodePath) == 0)
                {
                    // For this node itself only an exact, case-sensitive match counts. For
                    // example, renaming "ModA" to "moda" passes this entry, while "ModA" is
                    // flagged.
                    if (string.Compare(name, scriptModuleNode.Caption) != 0)
                    {
                        continue;
                    }
                    existEqualName = true;
                    break;
                }
                // Other siblings clash regardless of case: with a sibling named "ModB", the name
                // "modb" is a duplicate.
                if (string.Compare(name, scriptModuleNode.Caption, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    existEqualName = true;
                    break;
                }
            }

            // A module may not share a name, in any case, with one of its own functions.
            foreach (var function in _scriptModule.Functions)
            {
                if (string.Equals(function.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    existEqualName = true;
                    break;
                }
            }
            if (IsContainKeyword(name) || existEqualName)
            {
                var string3 = string.Empty;
                // When both apply, a duplicate name takes precedence over a keyword in choosing
                // the message.
                if (existEqualName)
                {
                    string3 = Resource.MessageBoxContent16;
                }
                else
                {
                    string3 = Resource.MessageBoxContent1;
                }
                MessageBox.Show(string3, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            var applet = ReNameHelper.GetHMIApplet();

            // Graphic page names of the HMI applet, when one exists, are compared ignoring case.
            if ((applet != null) &&
                applet.GetGraphicPages().Keys.Any(str => string.Compare(str, name, StringComparison.OrdinalIgnoreCase) == 0))
            {
                MessageBox.Show(Resource.MessageBoxContent14, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            var webApplet = ReNameHelper.GetWebHMIApplet();

            // The same check is made for web HMI graphic pages, with its own message.
            if (webApplet != null)
                if (webApplet.GetWebGraphicPages().Keys.Any(str => string.Compare(str, name, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    MessageBox.Show(Resource.MessageBoxContent15, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            return true;
        }

        protected override void AfterRename()
        {
            // An unchanged name returns here, without saving and before base.AfterRename.
            if (_scriptModule.Name == Caption)
            {
                return;
            }
            var crossRef = new CrossRefGlobalModule();
            // If the cross-reference query refuses, the caption is set back to the module name and
            // base.AfterRename is not called.
            if (!crossRef.QueryRenameModuleName(_scriptModule.Name, Caption))
            {
                Caption = _scriptModule.Name;
                return;
            }
            // The module is renamed before saving. RenameModuleName is called only after a
            // successful save; otherwise ReCaption is called.
            _scriptModule.Name = Caption;
            if (Save())
            {
                crossRef.RenameModuleName();
            }
            else
            {
                ReCaption();
            }
            base.AfterRename();
        }

        public override object CreateView()
        {
            // A locked module yields no view, only a message.
            if (PwdHelper.IsLocked(_scriptModule.Password))
            {
                MessageBox.Show(Application.Current.MainWindow, "This module is locked!");
                return null;
            }
            if (PwdHelper.IsEncrypted(_scriptModule.Password))
            {
                var dlg = new PasswordWindow(_scriptModule, PwdType.OpenModuleCheckPwd)
                {
                    Owner = Application.Current.MainWindow
                };
                // A null dialog result counts as a refusal, so only an explicit true opens the
                // view.
                bool? bln = dlg.ShowDialog();
                if (bln != null && (bool)bln)
                {
                    return new ScriptModuleView(ScriptModuleViewModel.GetInstance(_scriptModule));
                }
                return null;
            }
            return new ScriptModuleView(ScriptModuleViewModel.GetInstance(_scriptModule));
        }
    }
}
