/*
 * Builds the top-level history folder whose children depend on the current project's server
 * applets. It adds a node for "HistoryVariable" and one for "VarRecord" when each applet exists,
 * and always adds a storage node. Every child is marked non-deletable.
 */
using DiaView.MainFrame.Interface;
using DVStudio.Resources;
using DVStudio.ViewModel;
using SCADA.RTDB.Framework;
using System.Windows.Controls;

namespace DVStudio.ViewModel
{
	public class HistoryVariableNode : NodeBase
	{
		public HistoryVariableNode(ITreeNode parent)
		{
			this.Parent = parent;
			this._caption = Resource.HistoryVariableCaption;
			this.NodePath = base.Caption;
			this.Image = NodeBase.BitmapToBitmapImage(Resource.History);
			ProjectManager projectManager = ProjectManager.CreateInstance();
			if (projectManager.CurrentProject.ServerApplets.ContainsKey("HistoryVariable"))
			{
				this.Children.Add(new HistoryVariableGroupNode(this, projectManager)
				{
					IsDeletable = false
				});
			}
			if (projectManager.CurrentProject.ServerApplets.ContainsKey("VarRecord"))
			{
				this.Children.Add(new NewHistoryVariableGroupNode(this, projectManager)
				{
					IsDeletable = false
				});
			}
			// Added unconditionally; when its applet is missing, the storage node simply has no
			// groups.
			this.Children.Add(new HistoryVariableStoreNode(this, projectManager)
			{
				IsDeletable = false
			});
		}
	}
}
