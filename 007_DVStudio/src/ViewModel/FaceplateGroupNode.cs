/*
 * Represents a folder in the faceplate tree, holding faceplate nodes and nested folders that
 * mirror a FaceplateConfig hierarchy kept in FaceplateData. The root folder loads or creates that
 * data and builds the whole subtree recursively, while subfolders derive their NodePath from their
 * parent. Context menu commands add, import, export, paste, rename, delete and extract text for
 * multiple languages. New or copied faceplates are first written as files under the project
 * directory. FixWindowName then reopens each file in a designer to stamp the new name and id, and
 * saves it again.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.ExtendPropertyEditor.View.Faceplate;
using DiaView.MainFrame.Interface;
using DVStudio.View;
using Microsoft.Win32;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Data;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.Common.Service;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate;
using SCADA.HMI.Windows.HMIFaceplate.Variable;
using SCADA.RTDB.Framework;
using LantaDex.HMI.Core.HMI.Core;

namespace DVStudio.ViewModel
{
    using Resources = DVStudio.Resources.Resource;
    public class FaceplateGroupNode : NodeBase
    {
        /// <summary>
        /// Config entry of the enclosing folder. CreateNodeRecursively sets it for each subfolder
        /// it builds.
        /// </summary>
        public FaceplateConfig ParentConfig { get; set; }
        /// <summary>
        /// This folder's own config entry. It is handed to every FaceplateNode created here as that
        /// node's parent config.
        /// </summary>
        public FaceplateConfig FaceplateConfig { get; set; }
        /// <summary>
        /// Loaded faceplate data set. The root gets it from CreateChildrenNodes, and each subfolder
        /// receives its parent's instance.
        /// </summary>
        public FaceplateData FaceplateData { get; set; }

        /// <summary>
        /// isRootNode picks between the root layout (fixed caption, save directory path, children
        /// loaded) and a subfolder layout (given name, path under the parent, Delete and Rename
        /// items). When isLoad is false, a fresh config entry is created and registered under
        /// ParentConfig.
        /// </summary>
        public FaceplateGroupNode(NodeBase parent, bool isRootNode, string name = "null", bool isLoad = true)
        {
            Parent = parent;
            _caption = name;
            Children = new ObservableCollection<ITreeNode>();
            // The base class raises NodePasted from OnNodePasted. This handler copies the
            // faceplate file during Paste.
            NodePasted += OnFptNodePasted;
            // The five base items are New, Paste, Export, Import and Extract. Subfolders insert
            // two more before the last item.
            ContextItems = new ObservableCollection<Control>()
            {
                new MenuItem
                {
                    Header = Resources.Fpt_NewPnl,
                    Command = new Delta.Windows.ControlCommon.DelegateCommand<object>(param =>
                                                   {
                                                       AddFaceplate();
                                                   }),
                    Icon = new Image()
                    {
                        Source = new BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/add.png", UriKind.RelativeOrAbsolute)),
                        Height = 16,
                        Width = 16
                    }
                },
                new MenuItem
                {
                    Header = Resources.TreeContextMenuPaste,
                    Command = ApplicationCommands.Paste,
                    Icon = new Image()
                    {
                        Source = new BitmapImage(new Uri("pack://application:,,,/Images/RibbonMenu/pastebig.png", UriKind.RelativeOrAbsolute)),
                        Width = 16,
                        Height = 16
                    }
                },
                new MenuItem
                {
                    Header = Resources.Fpt_ExportPnl,
                    Command = new Delta.Windows.ControlCommon.DelegateCommand<object>(param =>
                    {
                        ExportFaceplate();
                    }),
                    Icon = new Image()
                    {
                        Source = new BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/Export.png", UriKind.RelativeOrAbsolute)),
                        Height = 16,
                        Width = 16
                    }
                },
                new MenuItem
                {
                    Header = Resources.Fpt_ImportPnl,
                    Command = new Delta.Windows.ControlCommon.DelegateCommand<object>(param =>
                    {
                        ImportFaceplate();
                    }),
                    Icon = new Image()
                    {
                        Source = new BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/Import.png", UriKind.RelativeOrAbsolute)),
                        Height = 16,
                        Width = 16
                    }
                },
                new MenuItem
                {
                    Header = Resources.TreeContextMenuExtractMultiLanguage,
                    Command =
                        new Delta.Windows.ControlCommon.DelegateCommand<object>(param =>
                        {
                            ExtractMultiLanguage();
                        }),
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resources.Extract),
                        Width = 16,
                        Height = 16
                    }
                }
            };
            ContextItemsVisibility = true;


            // The root ignores the name argument, uses the resource caption, and cannot be edited.
            if (isRootNode)
            {
                Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/Toolbox/userpanel.png"));
                IsEditable = false;
                _caption = Resources.Fpt_CustomPnl;
                NodePath = FaceplateData.SaveDirectory;
                CreateChildrenNodes();
            }
            else
            {
                // Inserting at Count - 1 keeps Extract last. With 5 items, Delete goes to index 4;
                // the list then has 6, so Rename goes to index 5, giving New, Paste, Export,
                // Import, Delete, Rename, Extract.
                ContextItems.Insert(ContextItems.Count - 1, new MenuItem()
                {
                    Header = Resources.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resources.Delete),
                        Height = 16,
                        Width = 16
                    }
                });
                ContextItems.Insert(ContextItems.Count - 1, new MenuItem()
                {
                    Header = Resources.TreeContextMenuRename,
                    Command = new Delta.Windows.ControlCommon.DelegateCommand<object>(param =>
                    {
                        Rename();
                    }),
                    Icon = new Image()
                    {
                        Source = BitmapToBitmapImage(Resources.rename),
                        Height = 16,
                        Width = 16
                    }

                });
                // The path is relative to the project directory. A folder "Sub" under a parent
                // path "P" gets "P\Sub", and child files are placed there.
                NodePath = Path.Combine(Parent.NodePath, name);
                IsEditable = true;
                Image = BitmapToBitmapImage(Resources.Folder);
            }
            if (!isLoad)
            {
                // The "N" format yields 32 hex digits without hyphens.
                FaceplateConfig = new FaceplateConfig() { RelativePath = NodePath, Id = Guid.NewGuid().ToString("N") };
                ParentConfig.Children.Add(FaceplateConfig);
            }
        }
        public void ExtractMultiLanguage()
        {
            // Only direct FaceplateNode children are processed. Faceplates inside subfolders are
            // not reached from here.
            if (MessageBoxShow.OkCancelResult(Resources.ExtractMultiLanguage) == MessageBoxResult.Cancel) return;

            foreach (var faceplateNode in Children.OfType<FaceplateNode>())
            {
                faceplateNode.InternalExtractMultiLanguage();
            }
            MessageBox.Show(LantaDex.RTDB.Config.Resources.Resource.ExtractSuccess);
        }

        private void CreateChildrenNodes()
        {
            // When TryGet finds no saved data, an empty root is created and saved at once, so the
            // next load finds it.
            var fptData = FaceplateData.TryGet();
            if (fptData == null)
            {
                fptData = new FaceplateData() { Root = new FaceplateConfig() { RelativePath = FaceplateData.SaveDirectory, Id = Guid.NewGuid().ToString("N") } };
                FaceplateData.Save(fptData);
            }
            FaceplateData = fptData;
            FaceplateConfig = fptData.Root;
            CreateNodeRecursively(fptData.Root, this);
        }

        /// <summary>
        /// Walks the config tree depth first. Directory entries become subfolders (isLoad left
        /// true, so no new config is made) and are recursed into. Every other entry becomes a
        /// FaceplateNode loaded from its existing config.
        /// </summary>
        private void CreateNodeRecursively(FaceplateConfig faceplate, FaceplateGroupNode parent)
        {
            foreach (var node in faceplate.Children)
            {
                if (node.IsDir())
                {
                    var temp = new FaceplateGroupNode(parent, false, node.Name) { ParentConfig = faceplate, FaceplateConfig = node, FaceplateData = parent.FaceplateData };
                    parent.Children.Add(temp);
                    CreateNodeRecursively(node, temp);
                }
                else
                {
                    parent.Children.Add(new FaceplateNode(parent, faceplate, node.Name, true) { FaceplateConfig = node });
                }
            }
        }

        /// <summary>
        /// 汇入
        /// </summary>
        private void ImportFaceplate()
        {
            // Several export files may be chosen, and each becomes its own faceplate. If the
            // dialog is cancelled, ShowDialog yields false and nothing happens.
            var openDialog = new OpenFileDialog();
            openDialog.Filter = "Panel Export File(*" + HMIFaceplateManager.FaceplateExportExtension + ")|*" + HMIFaceplateManager.FaceplateExportExtension;
            openDialog.Title = Resources.Fpt_ImportPnl;
            openDialog.Multiselect = true;
            if (openDialog.ShowDialog().Value)
            {
                foreach (var file in openDialog.FileNames)
                {
                    var obj = WindowsInOut.DeserialieFaceplates(file, this);
                    NewWindow(obj);
                }
            }
        }

        /// <summary>
        /// 根据汇入字符串新增一个画面
        /// </summary>
        /// <param name="dataObj"></param>
        /// <returns></returns>
        private FaceplateNode NewWindow(WindowDataObject dataObj)
        {
            // Empty content or an invalid exported name stops the import of that file and returns
            // null, without creating a node or file.
            if (string.IsNullOrWhiteSpace(dataObj.WindowContent))
            {
                return null;
            }
            var nameMessage = ReNameHelper.InValidMessage(dataObj.WindowName);
            if (!string.IsNullOrEmpty(nameMessage))
            {
                DIAViewMessageBoxHelper.ShowErrorMessageBox(nameMessage);
                return null;
            }
            // A candidate name is accepted only when no sibling's caption matches it ignoring
            // case, so "panel" collides with "Panel".
            var newName = NameValidationHelper.GenerateUniqueName(dataObj.WindowName,
               name => { return !Children.Any(it => it.Caption.Equals(name, StringComparison.OrdinalIgnoreCase)); }, 65535, false);

            var newWindow = new FaceplateNode(this, FaceplateConfig, newName, false);
            Children.Add(newWindow);

            // The exported content is written under this folder's path in the project directory.
            // The file must exist before FixWindowName, which does nothing for a missing file.
            File.WriteAllText(System.IO.Path.Combine(
               SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory,
                NodePath, newName + HMIFaceplateManager.FaceplateExtension), dataObj.WindowContent);

            // For imports, the reloaded template also has its struct type ids replaced, using the
            // struct type data carried in the export, before it is saved.
            FixWindowName(newWindow, newName, p => ReplaceStructTypeId(p, dataObj));
            return newWindow;
        }

        /// <summary>
        /// Resolves the struct variable service from the application container on each call.
        /// </summary>
        private void ReplaceStructTypeId(HMIFaceplateTemplate fpt, WindowDataObject obj)
        {
            var service = DIAView.Common.Service.ApplicationServiceContainer.Current.GetService<IStructVariableService>();
            service.ReplaceStructTypeIdInFaceplate(fpt, obj.StructTypeData);

        }

        /// <summary>
        /// The Export handler is attached only while the modal dialog is open and detached after it
        /// closes, so repeated exports do not stack handlers.
        /// </summary>
        private void ExportFaceplate()
        {
            var view = new ExportFaceplateView { Owner = System.Windows.Application.Current.MainWindow };
            view.ViewModel.Export += ViewModel_Export;
            view.ShowDialog();
            view.ViewModel.Export -= ViewModel_Export;
        }

        private void ViewModel_Export(object sender, EventArgs e)
        {
            if (sender is ExportFaceplateViewModel vm)
            {
                // Files are keyed by name. ToDictionary throws ArgumentException if two selected
                // files share a name.
                WindowsInOut.SerializeFaceplates(vm.ExportFaceplateFiles.ToDictionary(it => it.Name, it => it.FilePath), vm.SaveDirectory, DIAView.Common.Service.ApplicationServiceContainer.Current.GetService<IStructVariableService>());
            }
        }

        /// <summary>
        /// Uses the same case-insensitive sibling check as import. Unlike AddFaceplateNode, it also
        /// raises OnNodeAdded.
        /// </summary>
        private void AddFaceplate()
        {
            var newName = NameValidationHelper.GenerateUniqueName("Panel",
                name => { return !Children.Any(it => it.Caption.Equals(name, StringComparison.OrdinalIgnoreCase)); }, 65535, true);
            var node = new FaceplateNode(this, FaceplateConfig, newName, false);
            Children.Add(node);
            OnNodeAdded(node);
            IsExpanded = true;
        }

        /// <summary>
        /// A folder has no editor view of its own.
        /// </summary>
        public override object CreateView()
        {
            return null;
        }

        /// <summary>
        /// 粘贴节点
        /// </summary>
        public override void Paste()
        {
            // Only copied FaceplateNode instances are pasted; any other copied node just expands
            // this folder. The order matters: the node is created, then OnNodePasted copies the
            // source file to the new path, then FixWindowName rewrites the copy. A missing source
            // file aborts the paste before any node is added.
            if (CopiedNode is FaceplateNode copiedNode)
            {
                var projectDir = ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory();
                var oldPath = CopiedNode.NodePath + HMIFaceplateManager.FaceplateExtension;
                if (!File.Exists(Path.Combine(projectDir, oldPath)))
                {
                    DIAViewMessageBoxHelper.ShowErrorMessageBox("\"" + CopiedNode.Caption + "\"" + Resources.MainWindowMessage1);
                    return;
                }
                var newName = NameValidationHelper.GenerateUniqueName(copiedNode.Caption,
                name => { return !Children.Any(it => it.Caption.Equals(name, StringComparison.OrdinalIgnoreCase)); }, 65535, false);

                FaceplateNode node = new FaceplateNode(this, FaceplateConfig, newName, false);

                Children.Add(node);

                OnNodePasted(CopiedNode.NodePath, node.NodePath, node);

                FixWindowName(node, newName);
            }
            IsExpanded = true;
        }

        //复制窗口内容（主要是改变窗口name）
        private void FixWindowName(FaceplateNode node, string name, Action<HMIFaceplateTemplate> thenAction = null)
        {
            // Loads the file into a fresh designer, sets the new name, and copies the id from the
            // node's DesignControl so the saved file matches the node. It then runs the optional
            // action, saves, closes the designer and disposes the node. If the file is missing or
            // fails to load, none of this happens and the node is not disposed.
            var projDir = ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory();
            var palPath = Path.Combine(projDir, node.NodePath + HMIFaceplateManager.FaceplateExtension);
            if (File.Exists(palPath))
            {
                var message = string.Empty;
                var designer = new HMIFaceplateDesignControl();

                if (designer.LoadFaceplate(projDir, palPath, out message))
                {
                    designer.Name = name;
                    designer.Faceplate.Id = node.DesignControl.Faceplate.Id;
                    thenAction?.Invoke(designer.Faceplate);
                    designer.BaseSaveXaml();
                    designer.Close();
                    designer = null;
                    node.Dispose();
                }
            }
        }

        /// <summary>
        /// 节点被复制时的响应事件（仅限自定义组态）
        /// </summary>
        /// <param name="oldNodePath"></param>
        /// <param name="newNodePath"></param>
        private void OnFptNodePasted(string oldNodePath, string newNodePath, NodeBase node)
        {
            // Paths arrive relative to the project directory and are combined with it here. Only
            // faceplate files are copied, overwriting any existing target; a folder path has no
            // such file and is skipped.
            var projDir = ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory();
            var oldPath = Path.Combine(projDir, oldNodePath);
            var newPath = Path.Combine(projDir, newNodePath);
            //是folder 的话则存在的只会是文件夹
            if (File.Exists(oldPath + HMIFaceplateManager.FaceplateExtension))
            {
                var oldFilePath = oldPath + HMIFaceplateManager.FaceplateExtension;
                var newFilePath = newPath + HMIFaceplateManager.FaceplateExtension;
                File.Copy(oldFilePath, newFilePath, true);

            }
        }


        /// <summary>
        /// Asks for a name and stops if the dialog is cancelled. The new faceplate is opened
        /// through the main view model's double-click handler first, then the designer pastes
        /// content into it and saves it.
        /// </summary>
        internal void OnConvertToFacePlate(object sender, EventArgs e)
        {
            var name = OpenNameWindow();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            var newWindow = AddFaceplateNode(name);
            (Application.Current.MainWindow.DataContext as MainViewModel).SolutionExplorerViewObjectOnNodeDoubleClick(newWindow);
            newWindow.DesignControl.Paste();
            newWindow.DesignControl.BaseSaveXaml();
        }

        /// <summary>
        /// Adds a faceplate under this folder's config and expands the folder, without raising
        /// OnNodeAdded.
        /// </summary>
        private FaceplateNode AddFaceplateNode(string name)
        {
            var node = new FaceplateNode(this, FaceplateConfig, name, false);
            Children.Add(node);
            IsExpanded = true;
            return node;
        }

        /// <summary>
        /// Suggests a name unique among siblings. Validation returns null for a valid name,
        /// otherwise an error message. A name must pass the format check and then the separate
        /// check from IsUniqueHMIFaceplateName. The entered name is returned only when the dialog
        /// ends with DialogResult true, and null otherwise.
        /// </summary>
        private string OpenNameWindow()
        {
            var newName = NameValidationHelper.GenerateUniqueName("Panel",
                name => { return !Children.Any(it => it.Caption.Equals(name, StringComparison.OrdinalIgnoreCase)); }, 65535, true);
            Func<string, string> validationFunc = name =>
            {
                var message = ReNameHelper.InValidMessage(name);

                if (!string.IsNullOrEmpty(message))
                {
                    return message;
                }
                else if (!ReNameHelper.IsUniqueHMIFaceplateName(name))
                {
                    return Resources.MessageBoxContentFaceplateNameError;
                }

                return null;
            };
            var nameWindow = new NameWindow(Resources.Fpt_NewPnl, newName, validationFunc);

            nameWindow.ShowDialog();
            if (nameWindow.DialogResult == true)
            {
                return nameWindow.Name;
            }

            return null;
        }
    }
}
