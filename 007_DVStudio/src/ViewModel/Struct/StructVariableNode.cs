/*
 * Tree nodes for user-defined structure types in the project tree. StructVariableGroupNode makes
 * sure the current project has a "StructVariableType" server applet and creates one
 * StructVariableNode child per stored type. It adds types in three ways: a blank type with a
 * generated name, a paste of a copied type node, or an import of structure types parsed from an
 * XML tag file. StructVariableNode wraps one type for viewing, copying, renaming and deleting.
 * Both node kinds fetch the same applet entry from the current project, change its
 * StructVariableTypes collection directly and persist each change through the applet's OnSave.
 */
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Struct.View;
using LantaDex.RTDB.Config.Struct.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common.Project;
using DIAView.DIAStudio.Interaction.TagFile;
using LantaDex.HMI.Core.Common;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DVStudio.ViewModel.Struct
{
    /// <summary>
    /// 结构体变量组节点
    /// </summary>
    public class StructVariableGroupNode : NodeBase
    {
        /// <summary>
        /// Applet that owns the type collection; it is looked up once in the constructor and used
        /// by every add, paste and save.
        /// </summary>
        StructVariableTypeApplet _structVariableTypeApplet;
        public StructVariableGroupNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = DVStudio.Resources.Resource.StructVariable;
            Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/Images/TreeItem/StructVariableGroup.png", UriKind.RelativeOrAbsolute));
            NodePath = Caption;
            var pm = ProjectManager.CreateInstance();
            // Registers the applet when the project lacks it, so the dictionary lookup below finds
            // an entry.
            if (!pm.CurrentProject.ServerApplets.ContainsKey("StructVariableType"))
            {
                pm.CurrentProject.AddApplet("StructVariableType", "", false, false, false);
            }
            _structVariableTypeApplet = pm.CurrentProject.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
            // Paste is the routed ApplicationCommands.Paste command, while Add and Import call
            // methods of this node directly.
            ContextItems = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.Control>
            {
               new MenuItem
               {
                   Header = DVStudio.Resources.Resource.AddStructType,
                   Command = new DelegateCommand<object>((param) =>
                   {
                       AddStruct();
                   }),
                   Icon = new System.Windows.Controls.Image()
                   {
                       Source = BitmapToBitmapImage(Resources.Resource.add),
                       Width = 16,
                       Height = 16
                   }
               },
               new MenuItem
               {
                   Header=DVStudio.Resources.Resource.TreeContextMenuPaste,
                   Command=ApplicationCommands.Paste,
                   Icon = new System.Windows.Controls.Image()
                   {
                       Source = BitmapToBitmapImage(Resources.Resource.pastebig),
                       Width = 16,
                       Height = 16
                   }
               },
               new MenuItem
               {
                   Header=DVStudio.Resources.Resource.ImportAXStruct,
                   Command = new DelegateCommand<object>((param) =>
                   {
                       ImportAXStruct();
                   }),
                   Icon = new System.Windows.Controls.Image()
                   {
                       Source = BitmapToBitmapImage(Resources.Resource.Import),
                       Width = 16,
                       Height = 16
                   }
               },
            };
            ContextItemsVisibility = true;
            // One child per stored type, in the collection's order.
            foreach (var item in _structVariableTypeApplet.StructVariableTypes.StructVariableTypes)
            {
                Children.Add(new StructVariableNode(item, this));
            }
        }
        private void ImportAXStruct()
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "XML File(*.xml)|*.xml";
            openFileDialog.Title = DVStudio.Resources.Resource.ImportAXStruct;
            // The import runs only when the user confirms a file in the dialog.
            if ((bool)openFileDialog.ShowDialog())
            {
                var filepath = openFileDialog.FileName;
                AddAXStruct(filepath);
            }
        }
        private void AddAXStruct(string tagFile)
        {
            // An exception anywhere is logged as a warning and ends the import without reaching
            // Save; types added to the collection before it remain there.
            try
            {
                SymbolConfigurationNode sym = TagFileParser.Parse(tagFile);
                if (sym != null)
                {
                    TypeNodeCollection typeNode = sym.TypeListNode.TypeNodes;
                    // An empty type list shows no dialog and changes nothing.
                    if (typeNode.Count > 0)
                    {
                        List<TypeNodeModel> typeNodeModels = new List<TypeNodeModel>();
                        foreach (var node in typeNode)
                        {
                            var type = node as TypeUserDefNode;
                            // Only user-defined structure types become rows: TypeClass "Userdef"
                            // and POUClass "Structure", both compared ignoring case. Other nodes
                            // are skipped.
                            if (type != null && string.Compare(type.TypeClass, "Userdef", true) == 0 && string.Compare(type.POUClass, "Structure", true) == 0)
                            {
                                TypeNodeModel typeNodeModel = new TypeNodeModel();
                                typeNodeModel.Name = type.Name;
                                typeNodeModel.ICEName = type.ICEName;
                                typeNodeModels.Add(typeNodeModel);
                                // A type whose ICEName matches an existing struct name, ignoring
                                // case, is still listed but blocked with ImportAXStructTip1.
                                if (_structVariableTypeApplet.StructVariableTypes.StructVariableTypes.FirstOrDefault(s => string.Compare(s.Name, type.ICEName, true) == 0) != null)
                                {
                                    typeNodeModel.CanAdd = false;
                                    typeNodeModel.AddFlag = false;
                                    typeNodeModel.Reasion = DVStudio.Resources.Resource.ImportAXStructTip1;
                                }
                                else
                                {
                                    // Otherwise each element's type, looked up in the same type
                                    // list by ele.Type, must be a TypeSimpleNode. The first
                                    // element that is not blocks the row with ImportAXStructTip2
                                    // and ends the check.
                                    foreach (var ele in type.UserDefElementNodes)
                                    {
                                        var eleType = typeNode[ele.Type];
                                        if (!(eleType is TypeSimpleNode))
                                        {
                                            typeNodeModel.CanAdd = false;
                                            typeNodeModel.AddFlag = false;
                                            typeNodeModel.Reasion = DVStudio.Resources.Resource.ImportAXStructTip2;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        var importAXStructView = new ImportAXStructView(typeNodeModels);
                        var dr = importAXStructView.ShowDialog();
                        // Both false and null (closing the window) leave the project unchanged.
                        if (dr != true)
                            return;
                        foreach (var item in typeNodeModels)
                        {
                            // Only rows that are allowed and still chosen become new types.
                            if (item.CanAdd && item.AddFlag)
                            {
                                // The row is looked up again by Name, while the new type takes its
                                // name from ICEName, the same field the duplicate check used.
                                var type = typeNode[item.Name];
                                var userDefType = type as TypeUserDefNode;
                                if (userDefType != null)
                                {
                                    var structype = new StructVariableType();
                                    structype.Name = type.ICEName;
                                    foreach (var ele in userDefType.UserDefElementNodes)
                                    {
                                        var eleType = typeNode[ele.Type];
                                        // This is the same simple-type test as the row check, so
                                        // rows that failed it never get here. Each element keeps
                                        // its ICEName, and CreateElement picks its kind from the
                                        // element type's ICEName.
                                        if (eleType is TypeSimpleNode)
                                        {
                                            structype.Elements.Add(CreateElement(ele.ICEName, eleType.ICEName));
                                        }
                                    }
                                    _structVariableTypeApplet.StructVariableTypes.StructVariableTypes.Add(structype);
                                    var addNode = new StructVariableNode(structype, this);
                                    Children.Add(addNode);
                                }
                            }
                        }
                        // The node is expanded and saved once, after all chosen types are added,
                        // even when none was chosen.
                        this.IsExpanded = true;
                        Save();
                    }
                }
            }
            catch (Exception ex)
            {
                LantaDex.HMI.Core.Common.CoreLogger.Warn(ex);
            }
        }
        /// <summary>
        /// Maps a tag file type name, ignoring case, to an element kind. "BOOL" becomes Digital
        /// with "False". Names starting with "STRING", "WSTRING" or "TIME" become Text; "WSTRING"
        /// needs its own check because it does not start with "STRING". Everything else becomes
        /// Analog in 0..10000 with "0", e.g. "int".
        /// </summary>
        private StructVariableElement CreateElement(string name, string varType)
        {
            varType = varType.ToUpper();
            StructVariableElement structVariableElement;
            if (varType == "BOOL")
            {
                structVariableElement = new StructVariableElement()
                {
                    Name = name,
                    VariableType = SCADA.RTDB.Model.Variable.VarType.Digital,
                    InitValue = "False"
                };
            }
            else if (varType.StartsWith("STRING") || varType.StartsWith("WSTRING") || varType.StartsWith("TIME"))
            {
                structVariableElement = new StructVariableElement()
                {
                    Name = name,
                    VariableType = SCADA.RTDB.Model.Variable.VarType.Text
                };
            }
            else
            {
                structVariableElement = new StructVariableElement()
                {
                    Name = name,
                    VariableType = SCADA.RTDB.Model.Variable.VarType.Analog,
                    MaxValue = 10000,
                    MinValue = 0,
                    InitValue = "0",
                };
            }
            return structVariableElement;
        }
        private void AddStruct()
        {
            // Builds a blank type under a free "StructN" name, registers it in the applet and as a
            // child, announces it with OnNodeAdded, then persists the change.
            StructVariableType newStruct = new StructVariableType();
            newStruct.Name = GenerateDefaultUniqueName();
            var structNode = new StructVariableNode(newStruct, this);
            _structVariableTypeApplet.StructVariableTypes.StructVariableTypes.Add(newStruct);
            Children.Add(structNode);
            IsExpanded = true;
            OnNodeAdded(structNode);
            Save();
        }
        
        /// <summary>
        /// 结构体和结构体变量名称自动生成(唯一性)
        /// </summary>
        /// <param name="baseName">类型name</param>
        /// <returns></returns>
        private string GenerateDefaultUniqueName(string baseName = "Struct")
        {
            int i = 0;
            while (true)
            {
                string newName = baseName + i;
                if (Children.All(node => { return node.Caption != newName; }))
                {
                    break;
                }
                i++;
            }
            baseName = baseName + i;

            return baseName;
        }

        /// <summary>
        /// 粘贴类型，点击粘贴菜单时触发
        /// </summary>
        public override void Paste()
        {
            // Pasting only handles a copied StructVariableNode; any other copied node does nothing
            // here.
            if (CopiedNode is StructVariableNode node)
            {
                StructVariableType newType = node._structVariableType.Clone();
                string oldName = node._structVariableType.Name;
                // Strips only one trailing digit before numbering. For example, "Motor12" becomes
                // "Motor1", and the first free name tried is "Motor10". "Pump" keeps its name and
                // gets "Pump0".
                Regex regex = new Regex(@"[0-9]$");
                if(regex.IsMatch(oldName))
                {
                    oldName = regex.Replace(oldName, "");
                }
                newType.Name = GenerateDefaultUniqueName(oldName);
                var newNode = new StructVariableNode(newType, this);
                _structVariableTypeApplet.StructVariableTypes.StructVariableTypes.Add(newType);
                Children.Add(newNode);
                IsExpanded = true;
                // The name is registered in VariableType.VariableTypes only when the source type
                // in the repository model has at least one element and the name is not already a
                // key.
                var group = _structVariableTypeApplet.Repository.Model as StructVariableTypeCollection;
                if (group != null)
                {
                    foreach (var item in group.StructVariableTypes)
                    {
                        if (item.Name == node._structVariableType.Name && item.Elements.Count > 0)
                        {
                            if (VariableType.VariableTypes.Keys.Contains(newType.Name))
                                break;
                            // The add is queued to a pool thread, which posts it to the
                            // application dispatcher. It therefore runs on the UI thread after
                            // Paste has returned and after Save below.
                            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                            {
                                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(Application.Current.Dispatcher));
                                System.Threading.SynchronizationContext.Current.Post((pl) =>
                                {
                                    VariableType.VariableTypes.Add(newType.Name, newType.Name);
                                }, null);
                            });
                            break;
                        }
                    }
                }
                Save();
            }
        }

        /// <summary>
        /// Persists the whole applet, not just the changed type.
        /// </summary>
        private void Save()
        {
            _structVariableTypeApplet.OnSave();
        }
    }

    /// <summary>
    /// 结构体变量节点
    /// </summary>
    public class StructVariableNode : NodeBase
    {
        /// <summary>
        /// Public so the group node's Paste can read the copied node's type.
        /// </summary>
        public StructVariableType _structVariableType;
        StructVariableTypeApplet _structVariableTypeApplet;
        /// <summary>
        /// Ensures the applet exists in the same way as the group node. NodePath is the parent's
        /// path joined with this type's name.
        /// </summary>
        public StructVariableNode(StructVariableType structVariableType, ITreeNode parent)
        {
            Parent = parent;
            var pm = ProjectManager.CreateInstance();
            if (!pm.CurrentProject.ServerApplets.ContainsKey("StructVariableType"))
            {
                pm.CurrentProject.AddApplet("StructVariableType", "", false, false, false);
            }
            _structVariableTypeApplet = pm.CurrentProject.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
            _structVariableType = structVariableType;
            Caption = _structVariableType.Name;
            Image = BitmapToBitmapImage(Resources.Resource.Variable);
            NodePath = System.IO.Path.Combine(parent.NodePath, Caption);
            // Copy and Delete go through routed application commands, while Rename calls this node
            // directly.
            ContextItems = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.Control>
            {
               new MenuItem { Header = DVStudio.Resources.Resource.TreeContextMenuCopy, Command       = ApplicationCommands.Copy,
                   Icon=new Image()
                   {
                       Source=LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/RibbonMenu/copybig.png")),
                       Width=16,
                       Height=16
                   }
               },
               new MenuItem { Header = DVStudio.Resources.Resource.TreeContextMenuDelete, Command = ApplicationCommands.Delete,
                              Icon = new Image(){
                                  Source = LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Delete.png")),
                       Width = 16,
                       Height = 16

                  }

               },
               new MenuItem { Header = DVStudio.Resources.Resource.TreeContextMenuRename, Command = new DelegateCommand<object>((param) =>
               {
                    this.Rename();
               }),
                              Icon = new Image(){
                                  Source = LantaDex.HMI.Core.Common.ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/rename.png")),
                       Width = 16,
                       Height = 16
                  }

               }
            };
            ContextItemsVisibility = true;
        }

        public override object CreateView()
        {
            // Delete later asks GetInstance for the same type with the same false flag so it can
            // close that view model.
            return new StructTypeView(StructTypeViewModel.GetInstance(_structVariableType, false));
        }

        public override void Copy()
        {
            base.Copy();
            // Records in the shared CopyStateClass that a structure type was copied, after the
            // base copy.
            CopyStateClass.Instance.StructTypeCopyState = true;
        }

        /// <summary>
        /// Refuses to delete while struct variables in the "Variable" applet use this type's Id. In
        /// that case it shows their absolute paths, one per line, with a count, and returns false.
        /// Otherwise base.Delete must succeed first. The view model is then closed, the type
        /// removed from the applet, the shared VariableTypes reset to null, the node disposed and
        /// the change saved.
        /// </summary>
        public override bool Delete()
        {
            var variables = ProjectObjectManager.Project.GetServerApplet("Variable") as SCADA.RTDB.Model.Variable.VariableApplet;
            List<SCADA.RTDB.Model.StructVariable.StructVariable> variableList = variables.RootGroup.FindStrucVars(_structVariableType.Id, true);

            if (variableList.Count > 0)
            {
                DVStudio.View.StructDelTipWindow tipWindow = new View.StructDelTipWindow();
                tipWindow.Owner = Application.Current.MainWindow;
                tipWindow.listNum.Text = string.Format(DVStudio.Resources.Resource.StructVarList, variableList.Count);
                foreach (var item in variableList)
                {
                    tipWindow.structText.Text += item.AbsolutePath;
                    tipWindow.structText.Text += "\r\n";
                }
                tipWindow.ShowDialog();
                return false;
            }
            if (base.Delete())
            {
                if (_structVariableType != null && _structVariableTypeApplet != null)
                {
                    LantaDex.RTDB.Config.Struct.ViewModel.StructTypeViewModel.GetInstance(_structVariableType, false).Close();
                    _structVariableTypeApplet.StructVariableTypes.StructVariableTypes.Remove(_structVariableType);
                    // Resets the shared type list to null so it no longer carries the removed
                    // name.
                    LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes = null;
                    Dispose();
                    Save();
                    return true;
                }
            }
            return false;
        }

        protected override void AfterRename()
        {
            // Caption already holds the new name. It is copied into the type and saved, and the
            // caption is restored when Save reports that the type or applet is missing.
            _structVariableType.Name = Caption;
            if (!Save())
            {
                this.ReCaption();
            }
            LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes = null;
            base.AfterRename();
        }

        protected override bool IsValidName(string name)
        {
            // The base rule check must pass first. Then no other type may share the name, ignoring
            // case under the current culture. A clash shows a warning box and rejects the name.
            // This node's own type is skipped, so changing only the casing of its own name passes.
            if (!InValidCondition(name))
            {
                return false;
            }
            foreach (var item in _structVariableTypeApplet.StructVariableTypes.StructVariableTypes)
            {
                if (item != _structVariableType)
                {
                    if (name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        MessageBox.Show(Resources.Resource.MessageBoxContent12, Resources.Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Saves nothing and returns false when the type or the applet is null; AfterRename relies
        /// on this result.
        /// </summary>
        private bool Save()
        {
            if (_structVariableType != null && _structVariableTypeApplet != null)
            {
                _structVariableTypeApplet.OnSave();
                return true;
            }
            return false;
        }
    }
}
