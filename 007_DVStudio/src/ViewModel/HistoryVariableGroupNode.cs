/*
 * Represents the root record group of the "HistoryVariable" server applet in the tree. The
 * constructor adds that applet to the current project if it is absent, then takes the applet's
 * root group. The context menu offers a database configuration dialog and an uninstall action.
 * CreateView wraps the group in a view model for the editor view.
 */
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.HistoryVariable.View;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using DVStudio.Resources;
using DVStudio.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistoryVariable;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DVStudio.ViewModel
{
	public class HistoryVariableGroupNode : NodeBase
	{
		private VariableRecordGroup _variableRecordGroup;

		public VariableRecordGroup VariableRecordGroup
		{
			get
			{
				return this._variableRecordGroup;
			}
			// Null assignments are ignored, so the property keeps the last non-null group.
			set
			{
				if (value != null)
				{
					this._variableRecordGroup = value;
					this.RaisePropertyChanged("VariableRecordGroup");
				}
			}
		}

		public HistoryVariableGroupNode(ITreeNode parent, ProjectManager projectManager)
		{
			this.Parent = parent;
			this._caption = Resource.OldHistoryVariableGroupNodeCaption;
			this.NodePath = base.Caption;
			this.Image = NodeBase.BitmapToBitmapImage(Resource.HistoryVariable);
			// Adding the applet when absent ensures the lookup on the next lines finds an entry.
			if (!projectManager.CurrentProject.ServerApplets.ContainsKey("HistoryVariable"))
			{
				projectManager.CurrentProject.AddApplet("HistoryVariable", "", false, false, false);
			}
			HistoryVariableApplet historyVariableApplet = projectManager.CurrentProject.ServerApplets["HistoryVariable"] as HistoryVariableApplet;
			this._variableRecordGroup = historyVariableApplet.RootGroup;
			this.ContextItems = new ObservableCollection<Control>
			{
				new MenuItem
				{
					Header = Resource.DbConfig,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.DbConfig();
					}),
					Icon = new Image
					{
						Source = NodeBase.BitmapToBitmapImage(Resource.DatabaseAccess),
						Height = 16.0,
						Width = 16.0
					}
				},
				new MenuItem
				{
					Header = Resource.UnInstall,
					Command = new DelegateCommand<object>(delegate
					{
						this.UnLoad();
					}),
					Icon = new Image
					{
						Source = NodeBase.BitmapToBitmapImage(Resource.Delete),
						Height = 16.0,
						Width = 16.0
					}
				}
			};
			this.ContextItemsVisibility = true;
		}

		public override object CreateView()
		{
			// GetInstance is passed false together with the group; the returned view model backs
			// the history variable view.
			HistoryVariableGroupViewModel groupModel = HistoryVariableGroupViewModel.GetInstance(this.VariableRecordGroup, false);
			return new HistoryVariableView(groupModel);
		}

		private void DbConfig()
		{
			Window window = new DbConfigView();
			window.Owner = Application.Current.MainWindow;
			window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			window.ShowDialog();
		}

		/// <summary>
		/// The server-side history record unload runs only when the node's own Delete succeeds.
		/// </summary>
		private void UnLoad()
		{
			if (this.Delete())
			{
				ScadaServer.GetInstance(true).Project.UnloadHistoryRecordCompatible();
			}
		}
	}
}
