/*
 * Represents the storage groups of the "HistGroupsStorage" applet in the tree. Child nodes are
 * built once from the applet's root group at construction. AddChildGroup creates a group with a
 * unique default name, adds it to both the model and the tree, announces it and saves the applet.
 */
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using DVStudio.Resources;
using DVStudio.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistGroupsStorage;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DVStudio.ViewModel
{
	public class HistoryVariableStoreNode : NodeBase
	{
		private HistStorageGroups _histStorageGroups;

		public HistStorageGroups HistStorageGroups
		{
			get
			{
				return this._histStorageGroups;
			}
			set
			{
				// Raises a change notification only when a different instance is assigned.
				if (this._histStorageGroups != value)
				{
					this._histStorageGroups = value;
					this.RaisePropertyChanged("HistStorageGroups");
				}
			}
		}

		public HistoryVariableStoreNode(ITreeNode parent, ProjectManager projectManager)
		{
			this.Parent = parent;
			this._caption = Resource.HistoryVariableGroupRecord;
			this.NodePath = base.Caption;
			this.Image = NodeBase.BitmapToBitmapImage(Resource.HistoryGroups);
			// If the applet is missing or of another type, _histStorageGroups stays null; then
			// AddChild adds nothing and AddChildGroup returns without acting.
			if (projectManager.CurrentProject.ServerApplets.ContainsKey("HistGroupsStorage"))
			{
				HistGroupsStorageApplet histGroupsStorageApplet = projectManager.CurrentProject.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
				if (histGroupsStorageApplet != null)
				{
					this.HistStorageGroups = histGroupsStorageApplet.RootGroup;
				}
			}
			this.ContextItems = new ObservableCollection<Control>
			{
				new MenuItem
				{
					Header = Resource.StorageGroupNodeNew,
					Command = new DelegateCommand<object>(delegate(object param)
					{
						this.AddChildGroup();
					}),
					Icon = new Image
					{
						Source = new BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/add.png", UriKind.RelativeOrAbsolute)),
						Height = 16.0,
						Width = 16.0
					}
				}
			};
			this.ContextItemsVisibility = true;
			this.AddChild();
		}

		private void AddChild()
		{
			if (this._histStorageGroups != null && this._histStorageGroups.ChildHistRecordGroupCollection != null && this._histStorageGroups.ChildHistRecordGroupCollection.Count > 0)
			{
				foreach (HistStorageGroup item in this._histStorageGroups.ChildHistRecordGroupCollection)
				{
					this.Children.Add(new HistStorageGroupNode(item, this));
				}
			}
		}

		public void AddChildGroup()
		{
			if (this._histStorageGroups == null)
			{
				return;
			}
			// The model collection is updated before the node is created, and the applet is saved
			// last, so the saved data already contains the new group.
			HistStorageGroup histStorageGroup = new HistStorageGroup();
			histStorageGroup.Name = this.GenerateDefaultUniqueName();
			this._histStorageGroups.ChildHistRecordGroupCollection.Add(histStorageGroup);
			HistStorageGroupsCall.HistStorageGroupCreated(histStorageGroup);
			HistStorageGroupNode histStorageGroupNode = new HistStorageGroupNode(histStorageGroup, this);
			this.Children.Add(histStorageGroupNode);
			this.OnNodeAdded(histStorageGroupNode);
			this.SaveHistGroup();
			this.IsExpanded = true;
		}

		/// <summary>
		/// Appends the smallest non-negative number that makes the name differ from every child
		/// caption, ignoring case. For example, with children "Name0" and "name1" and the base
		/// "Name", the loop rejects 0 and 1 and returns "Name2".
		/// </summary>
		private string GenerateDefaultUniqueName()
		{
			string text = Resource.HistoryVariableStoreName;
			int num = 0;
			while (true)
			{
				string buffer = text + num.ToString();
				if (base.Children.All((ITreeNode node) => node.Caption.ToUpperInvariant() != buffer.ToUpperInvariant()))
				{
					break;
				}
				num++;
			}
			text += num.ToString();
			return text;
		}

		public void SaveHistGroup()
		{
			// The save goes through the applet back-reference held by the root group's context.
			this._histStorageGroups.HistGroupsStorageAppletContext.HistGroupsStorageApplet.OnSave();
		}
	}
}
