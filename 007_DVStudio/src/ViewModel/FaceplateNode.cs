/*
 * Represents one faceplate file as a node in the project tree. The file's full path is always the
 * project directory plus NodePath plus HMIFaceplateManager.FaceplateExtension. When the node is
 * built for a new faceplate, the constructor writes the file, adds a FaceplateConfig to the parent
 * group's config and saves the group data. For a loaded faceplate, the design control is only
 * created and filled by CreateView. EnsureLoadFaceplate calls CreateView on demand, so renaming,
 * configuring and the property dialog work even when the faceplate was never opened. Dispose
 * closes the control and forgets it.
 */
using Delta.Windows.ControlCommon;
using LantaDex.HMI.AnimationEditor.View.Faceplate;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.ExtendPropertyEditor.View.Faceplate;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate;
using LantaDex.HMI.MainControl;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Language.ViewModel;
using DVStudio.View;
using DVStudio.ViewModel;
using DVStudio.WindowSearchAndReplace.Implement;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Data;
using SCADA.RTDB.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace DVStudio.ViewModel
{
	public class FaceplateNode : NodeBase
	{
		/// <summary>
		/// Captured once at construction. ExtractMultiLanguage and ConfigFaceplateVar use it to
		/// build the key for the opened-faceplates dictionary, while CreateView and Delete re-read
		/// the directory from the project manager.
		/// </summary>
		private string _projDir;

		/// <summary>
		/// Null until the constructor creates a new faceplate or CreateView runs; Dispose sets it
		/// back to null.
		/// </summary>
		private HMIFaceplateDesignControl _hmiDesignControl;

		public HMIFaceplateDesignControl DesignControl
		{
			// Throws instead of returning null, so callers may only use this property once the
			// control exists.
			get
			{
				HMIFaceplateDesignControl hMIFaceplateDesignControl = this._hmiDesignControl;
				if (hMIFaceplateDesignControl == null)
				{
					throw new NullReferenceException("_hmiDesignControl");
				}
				return hMIFaceplateDesignControl;
			}
		}

		/// <summary>
		/// The group config whose Children list holds this node's FaceplateConfig; it is assigned
		/// only by the constructor.
		/// </summary>
		public FaceplateConfig ParentConfig
		{
			get;
			private set;
		}

		/// <summary>
		/// The constructor sets this only when isLoad is false, so for loaded nodes the creator
		/// must assign it; SetCaption, Delete and AfterRename dereference it.
		/// </summary>
		public FaceplateConfig FaceplateConfig
		{
			get;
			set;
		}

		/// <summary>
		/// isLoad true rebuilds a node for an existing entry; false creates a brand-new faceplate
		/// on disk and registers it.
		/// </summary>
		public FaceplateNode(NodeBase parent, FaceplateConfig parentConfig, string name, bool isLoad)
		{
			this.Parent = parent;
			this.ParentConfig = parentConfig;
			// NodePath is relative to the project; for example a parent path "Faceplates" and name
			// "Pump" give "Faceplates\Pump", and the file lives at projDir\Faceplates\Pump plus
			// FaceplateExtension.
			this.NodePath = Path.Combine(parent.NodePath, name);
			this._caption = name;
			this.IsEditable = true;
			this.Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Window.png"));
			this.ContextItems = new ObservableCollection<Control>
			{
				new MenuItem
				{
					Header = Resources.Resource.Fpt_ConfigPnlVar,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.ConfigFaceplateVar();
					}),
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Variable.png")),
						Width = 16.0,
						Height = 16.0
					}
				},
				new MenuItem
				{
					Header = Resources.Resource.Fpt_ConfigPnl,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.ConfigFaceplate();
					}),
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/ProjectConfig.png")),
						Width = 16.0,
						Height = 16.0
					}
				},
				new MenuItem
				{
					Header = DVStudio.Resources.Resource.TreeContextMenuCopy,
					Command = ApplicationCommands.Copy,
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/RibbonMenu/copybig.png")),
						Width = 16.0,
						Height = 16.0
					}
				},
				new MenuItem
				{
					Header = DVStudio.Resources.Resource.TreeContextMenuDelete,
					Command = ApplicationCommands.Delete,
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Delete.png")),
						Width = 16.0,
						Height = 16.0
					}
				},
				new MenuItem
				{
					Header = DVStudio.Resources.Resource.TreeContextMenuRename,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.Rename();
					}),
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/rename.png")),
						Width = 16.0,
						Height = 16.0
					}
				},
				new MenuItem
				{
					Header = DVStudio.Resources.Resource.TreeContextMenuExtractMultiLanguage,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.ExtractMultiLanguage();
					}),
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Extract.png")),
						Width = 16.0,
						Height = 16.0
					}
				},
				new MenuItem
				{
					Header = DVStudio.Resources.Resource.TreeContextProperty,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.OpenPropertyWindow();
					}),
					Icon = new Image
					{
						Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Property.png")),
						Width = 16.0,
						Height = 16.0
					}
				}
			};
			this.ContextItemsVisibility = true;
			this._projDir = ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory;
			if (!isLoad)
			{
				this._hmiDesignControl = new HMIFaceplateDesignControl();
				// Creates the faceplate file with the caption as its name; the faceplate Id read
				// just below is only available after this call.
				this._hmiDesignControl.CreateFaceplate(this._projDir, Path.Combine(this._projDir, this.NodePath + HMIFaceplateManager.FaceplateExtension), base.Caption);
				this.FaceplateConfig = new FaceplateConfig
				{
					RelativePath = this.NodePath + HMIFaceplateManager.FaceplateExtension,
					Id = this._hmiDesignControl.Faceplate.Id
				};
				// The parent is expected to be a FaceplateGroupNode here, because its
				// FaceplateData is saved straight after the new config is appended.
				this.ParentConfig.Children.Add(this.FaceplateConfig);
				FaceplateData.Save((this.Parent as FaceplateGroupNode).FaceplateData);
			}
			// Checked for both new and loaded nodes, so a missing file shows up in the tree with
			// the red-cross icon.
			if (!File.Exists(Path.Combine(this._projDir, this.NodePath + HMIFaceplateManager.FaceplateExtension)))
			{
				this.Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/WindowRedCross.png"));
			}
		}

		/// <summary>
		/// Skips rename validation. It recomputes RelativePath from the current NodePath, so
		/// NodePath must already be updated, as AfterRename does. It saves the group data only when
		/// the parent is a FaceplateGroupNode.
		/// </summary>
		public void SetCaption(string name)
		{
			this._caption = name;
			this.RaisePropertyChanged("Caption");
			this.FaceplateConfig.RelativePath = this.NodePath + HMIFaceplateManager.FaceplateExtension;
			if (this.ParentConfig != null)
			{
				FaceplateGroupNode faceplateGroupNode = base.Parent as FaceplateGroupNode;
				if (faceplateGroupNode != null)
				{
					FaceplateData.Save(faceplateGroupNode.FaceplateData);
				}
			}
		}

		/// <summary>
		/// Loads the faceplate file into the design control, creating the control if needed, and
		/// returns the control as the view. On any failure it shows one error box and returns null.
		/// There are three outcomes: missing file, a load error matching the localized
		/// null-reference text (reported as a version problem), or any other load error.
		/// </summary>
		public override object CreateView()
		{
			string text = string.Empty;
			if (this._hmiDesignControl == null)
			{
				this._hmiDesignControl = new HMIFaceplateDesignControl();
			}
			string projectDirectory = ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory;
			MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
			string faceplateFile = Path.Combine(projectDirectory, this.NodePath + HMIFaceplateManager.FaceplateExtension);
			if (!File.Exists(faceplateFile))
			{
				text = Resources.Resource.MessageBoxContent5;
				this.Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/WindowRedCross.png"));
			}
			else
			{
				string loadError;
				if (!this._hmiDesignControl.LoadFaceplate(projectDirectory, faceplateFile, out loadError))
				{
					if (loadError.Contains(Resources.Resource.NullReferenceException))
					{
						text = Resources.Resource.MessageBox_Version;
					}
					else
					{
						text = Resources.Resource.MessageBoxContent8;
					}
					this.Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/WindowRedCross.png"));
				}
				else
				{
					this.Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Window.png"));
				}
			}
			// An empty text means the file existed and loaded; every failure branch has set a
			// message.
			if (text != string.Empty)
			{
				MessageBox.Show(text, Resources.Resource.MessageBoxHeader2, MessageBoxButton.OK, MessageBoxImage.Hand);
				return null;
			}
			this._hmiDesignControl.Name = base.Caption;
			// The binding is stored in Tag and initialised against the control, connecting the
			// main view model's commands to this editor.
			WindowsCommandBinding windowsCommandBinding = new WindowsCommandBinding(mainViewModel, this._hmiDesignControl);
			this._hmiDesignControl.Tag = windowsCommandBinding;
			windowsCommandBinding.InitCommand(this._hmiDesignControl);
			return this._hmiDesignControl;
		}

		/// <summary>
		/// The file, config entry and template are cleaned up only after the base removal succeeds.
		/// Exceptions in the cleanup are logged and swallowed, so the result is still true even if
		/// part of the cleanup failed.
		/// </summary>
		public override bool Delete()
		{
			bool result = false;
			if (base.Delete())
			{
				try
				{
					string path = Path.Combine(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory, this.NodePath + HMIFaceplateManager.FaceplateExtension);
					if (File.Exists(path))
					{
						File.Delete(path);
					}
					Path.GetFileNameWithoutExtension(path);
					if (this.ParentConfig != null)
					{
						FaceplateGroupNode faceplateGroupNode = base.Parent as FaceplateGroupNode;
						if (faceplateGroupNode != null)
						{
							this.ParentConfig.Children.Remove(this.FaceplateConfig);
							FaceplateData.Save(faceplateGroupNode.FaceplateData);
						}
					}
					HMIFaceplateManager.Instance.DeleteTemplate(this.FaceplateConfig.Id);
				}
				catch (Exception ex)
				{
					CoreLogger.Error("CommandChangeBezierCurvePoints-Init:" + ex.Message + "\r\n" + ex.StackTrace);
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// The faceplate must be loaded because ReNameHelper checks the name against the faceplate
		/// itself; if loading fails, the name is rejected.
		/// </summary>
		protected override bool IsValidName(string name)
		{
			if (!this.EnsureLoadFaceplate())
			{
				return false;
			}
			string message;
			if (!ReNameHelper.IsValidHMIElementName(name, this._hmiDesignControl.Faceplate, out message))
			{
				MessageBox.Show(message, Resources.Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// CreateView may show an error box and return null. Success is judged by whether a
		/// faceplate is now present, not by CreateView's return value.
		/// </summary>
		private bool EnsureLoadFaceplate()
		{
			if (this._hmiDesignControl == null || this._hmiDesignControl.Faceplate == null)
			{
				this.CreateView();
			}
			return this._hmiDesignControl?.Faceplate != null;
		}

		/// <summary>
		/// Acts only when the new caption differs from the config's Name. NodePath is recomputed
		/// first because SetCaption derives RelativePath from it. The main view model is then told
		/// the old and new captions so the opened document is renamed too.
		/// </summary>
		protected override void AfterRename()
		{
			if (!this.EnsureLoadFaceplate())
			{
				return;
			}
			this._hmiDesignControl.Name = base.Caption;
			if (this.FaceplateConfig.Name != base.Caption)
			{
				this.NodePath = Path.Combine(base.Parent.NodePath, base.Caption);
				this.SetCaption(base.Caption);
				(Application.Current.MainWindow.DataContext as MainViewModel).RenameFaceplate(this._hmiDesignControl.SaveXamlPath, base.OldCaption, base.Caption, this._hmiDesignControl);
			}
			base.AfterRename();
		}

		public override void Dispose()
		{
			// Nulling the control makes the next CreateView build a fresh one instead of reusing a
			// closed control.
			base.Dispose();
			if (this._hmiDesignControl != null)
			{
				this._hmiDesignControl.Close();
				this._hmiDesignControl = null;
			}
		}

		public override void Copy()
		{
			base.Copy();
			// Marks the clipboard content as a faceplate for the paste logic.
			CopyStateClass.Instance.FaceplateCopyState = true;
		}

		/// <summary>
		/// All four view models wrap the same faceplate instance. The selection handler is attached
		/// only for the duration of the modal dialog.
		/// </summary>
		private void ConfigFaceplate()
		{
			if (!this.EnsureLoadFaceplate())
			{
				return;
			}
			ConfigFaceplateView configFaceplateView = new ConfigFaceplateView(new ConfigFaceplateViewModel(new ConfigExtendPropertyViewModel(this._hmiDesignControl.Faceplate), new ConfigCustomAnimationViewModel(this._hmiDesignControl.Faceplate), new ConfigCustomEventViewModel(this._hmiDesignControl.Faceplate), new ConfigCustomVarViewModel(this._hmiDesignControl.Faceplate)));
			configFaceplateView.SelectFaceplateElement += new EventHandler(this.View_SelectFaceplateElement);
			configFaceplateView.ShowDialog();
			configFaceplateView.SelectFaceplateElement -= new EventHandler(this.View_SelectFaceplateElement);
		}

		/// <summary>
		/// Selects the element only when this node's control is the one the main view model
		/// currently shows; otherwise the event is ignored.
		/// </summary>
		private void View_SelectFaceplateElement(object sender, EventArgs e)
		{
			IFaceplateElement faceplateElement = sender as IFaceplateElement;
			if (faceplateElement != null)
			{
				MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
				if (this._hmiDesignControl == mainViewModel?.DesignControl && this._hmiDesignControl != null)
				{
					this._hmiDesignControl.SelectElementNamePath(faceplateElement.Element.NamePath);
				}
			}
		}

		public void ExtractMultiLanguage()
		{
			if (MessageBoxShow.OkCancelResult(Resources.Resource.ExtractMultiLanguage) == MessageBoxResult.Cancel)
			{
				return;
			}
			this.InternalExtractMultiLanguage();
			MessageBox.Show(LantaDex.RTDB.Config.Resources.Resource.ExtractSuccess);
		}

		/// <summary>
		/// Finds cross-references for this NodePath; with none found, nothing happens. The grouped
		/// references are replaced one key at a time inside an operate context. The SaveActions and
		/// SaveXmlDocs dictionaries (case-insensitive keys) are placed in the context beforehand so
		/// code running during Replace can reach them. Each action collected in SaveActions
		/// afterwards runs once, with its exceptions caught.
		/// </summary>
		internal void InternalExtractMultiLanguage()
		{
			string nodePath = this.NodePath;
			FaceplateTemplateNodeMap faceplateTemplateNodeMap = new FaceplateTemplateNodeMap();
			DIAView.Common.CrossReferenceModel.Model.CrossRefModel crossRefModel = faceplateTemplateNodeMap.Search(nodePath);
			if (crossRefModel == null)
			{
				return;
			}
			Dictionary<string, List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> dictionary = ConvertToResourceForWindow.ExtractMultiLanguage(crossRefModel);
			using (DIAView.Common.Helpers.OperateContext.Create())
			{
				Dictionary<string, Action> saveActions = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
				DIAView.Common.Helpers.OperateContext.Context.Items["SaveActions"] = saveActions;
				DIAView.Common.Helpers.OperateContext.Context.Items["SaveXmlDocs"] = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);
				foreach (KeyValuePair<string, List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> item in dictionary)
				{
					DIAView.Common.CrossReferenceModel.CrossRefMap.Replace(item.Value, item.Key, faceplateTemplateNodeMap);
				}
				foreach (Action value in saveActions.Values)
				{
					DIAView.Common.Helpers.ExceptionUtil.Catch(value, null);
				}
				// When the faceplate is not open in an editor, the node is disposed so the control
				// loaded for extraction is released.
				if (!(Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedFaceplates().ContainsKey(Path.Combine(this._projDir, this.NodePath + HMIFaceplateManager.FaceplateExtension)))
				{
					this.Dispose();
				}
			}
		}

		/// <summary>
		/// When the faceplate is not already open, it is opened through the main view model before
		/// the variable dialog reads the faceplate from the design control.
		/// </summary>
		private void ConfigFaceplateVar()
		{
			MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
			if (!mainViewModel.GetOpenedFaceplates().ContainsKey(Path.Combine(this._projDir, this.NodePath + HMIFaceplateManager.FaceplateExtension)))
			{
				mainViewModel.NodeBaseOnNodeAdded(this);
			}
			FaceplateVarManageView faceplateVarManageView = new FaceplateVarManageView(this._hmiDesignControl.Faceplate, true, true, true);
			faceplateVarManageView.ShowDialog();
		}

		private void OpenPropertyWindow()
		{
			if (!this.EnsureLoadFaceplate())
			{
				return;
			}
			HMIPropertyViewModel viewModel = new HMIPropertyViewModel(this._hmiDesignControl.Faceplate.Property);
			HMIPropertyView hMIPropertyView = new HMIPropertyView(viewModel);
			hMIPropertyView.Owner = Application.Current.MainWindow;
			bool? dialogResult = hMIPropertyView.ShowDialog();
			// Saves only when the dialog was confirmed and the view model reports a change; a
			// cancelled or unchanged dialog writes nothing.
			if (dialogResult == true && hMIPropertyView.IsChanged)
			{
				HMIFaceplateManager.Instance.SaveFaceplate(this._hmiDesignControl.Faceplate, false);
			}
		}

		internal void OpenFaceplateAndPaste()
		{
		}
	}
}
