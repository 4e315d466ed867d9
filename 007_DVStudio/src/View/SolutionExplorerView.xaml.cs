/*
 * Code-behind for a tree-based explorer. It forwards double-clicks on tree nodes to subscribers of
 * TreeNodeDoubleClicked and routes the copy, paste and delete commands to the selected NodeBase
 * objects. It also handles in-place renaming of nodes. Each CanExecute handler enables its command
 * by the concrete type of the selected node, and paste also checks a per-type flag on the
 * CopyStateClass singleton. A right-click is turned into a synthetic left mouse-down so that the
 * item under the cursor becomes selected. Delete works on the multi-selection list from
 * GetSelectedItems, while rename toggles a TextBlock/TextBox pair inside the item's content
 * template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DIAView.Common.Helpers;
using DIAView.IO.UIPackage.Resources;
using DVStudio.Resources;
using DVStudio.ViewModel;
using DVStudio.ViewModel.Struct;
using DVStudio.ViewModel.ThirdServiceNodes;

namespace DVStudio.View
{
	/// <summary>
	/// SolutionExplorerView.xaml 的交互逻辑
	/// </summary>
	public partial class SolutionExplorerView : UserControl
	{
		public delegate void NodeDoubleClick(NodeBase clickNode);

		/// <summary>
		/// Raised with the selected node on a double-click, but not while mouse capture is inside
		/// the tree.
		/// </summary>
		public event NodeDoubleClick TreeNodeDoubleClicked;

		public SolutionExplorerView()
		{
			InitializeComponent();
		}

		private void MyTreeView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// This is null when the selection is not a NodeBase, and subscribers then receive
			// null.
			NodeBase nodeBase = MyTreeView.SelectedItem as NodeBase;

			// 右键点击的时候不会弹出窗口
			if (TreeNodeDoubleClicked != null && !(e.Source as TreeView).IsMouseCaptureWithin)
			{
				TreeNodeDoubleClicked(nodeBase);
			}
		}

		private void Copy_OnExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var selectNode = this.MyTreeView.SelectedItem as NodeBase;
			// The null-conditional call does nothing when there is no NodeBase selection.
			selectNode?.Copy();
		}

		private void Paste_OnExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var selectNode = this.MyTreeView.SelectedItem as NodeBase;
			selectNode?.Paste();
		}

		private void Copy_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Copy is enabled only when the selected item is one of these node types. Any other
			// selection, including none, disables it.
			e.CanExecute = (MyTreeView.SelectedItem as VariableGroupNode != null ||
							MyTreeView.SelectedItem as OperationGroupNode != null ||
							MyTreeView.SelectedItem as FaceplateNode != null ||
							MyTreeView.SelectedItem as WindowNode != null ||
							MyTreeView.SelectedItem as ReportNode != null ||
							MyTreeView.SelectedItem as IoDeviceNode != null ||
							MyTreeView.SelectedItem as WebWindowNode != null ||
							MyTreeView.SelectedItem as ProjectNode != null ||
							MyTreeView.SelectedItem as MqttClientNode != null ||
							MyTreeView.SelectedItem as StructVariableNode != null ||
							MyTreeView.SelectedItem as RecipeNode != null);
		}

		private void Paste_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			var copyNode = MyTreeView.SelectedItem;

			// Each case pairs a container type with its copy flag. For example, a WindowGroupNode
			// accepts Paste only while WindowCopyState is true. The stacked cases share the true
			// branch, and everything else falls to false.
			switch (copyNode)
			{
				// 粘贴还要根据是否已经复制了的标志进行判断
				case VariableGroupNode _ when CopyStateClass.Instance.VarCopyState:
				case OperationGroupNode _ when CopyStateClass.Instance.OperationVarCopyState:
				case WindowGroupNode _ when CopyStateClass.Instance.WindowCopyState:
				case ReportGroupNode _ when CopyStateClass.Instance.ReportCopyState:
				case IoDataExchangerNode _ when CopyStateClass.Instance.IOCopyState:
				case WebWindowGroupNode _ when CopyStateClass.Instance.WebWindowCopyState:
				case MqttServiceNode _ when CopyStateClass.Instance.MqttClientCopyState:
				case StructVariableGroupNode _ when CopyStateClass.Instance.StructTypeCopyState:
				case FaceplateGroupNode _ when CopyStateClass.Instance.FaceplateCopyState:
				case RecipeGroupNode _ when CopyStateClass.Instance.RecipeCopyState:
					e.CanExecute = true;
					break;
				default:
					e.CanExecute = false;
					break;
			}
		}

		// 右键选中菜单
		private void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Climbs from the element that was hit to the enclosing TreeViewItem. If the click
			// landed outside any item, this is null and the event is left untouched.
			TreeViewItem item = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
			if (item != null)
			{
				// A synthetic left-button MouseDown is raised on the item so that it reacts as it
				// would to a left click. IsPressControl is true only while that event is being
				// raised. Marking the right-button preview as handled stops its further routing.
				MouseButtonEventArgs e2 = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
				TreeViewExtensions.SetIsPressControl(MyTreeView, true);
				e2.RoutedEvent = MouseDownEvent;
				item.RaiseEvent(e2);
				item.Focus();
				e.Handled = true;
				TreeViewExtensions.SetIsPressControl(MyTreeView, false);
			}
		}

		/// <summary>
		/// 清除当前已选节点
		/// </summary>
		public void ClearTreeViewSelectItems()
		{
			// Empties the tree's selection list in place.
			IList selItem = MyTreeView.GetSelectedItems();
			selItem.Clear();
		}

		// 循环查找父节点
		static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
		{
			// Matches the exact runtime type, so subclasses of T are passed over. The result is
			// null if the walk reaches the root without a match.
			while (source != null && source.GetType() != typeof(T))
				source = VisualTreeHelper.GetParent(source);

			return source;
		}

		private void Delete_OnExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			//增加多选处理
			IList selItems = MyTreeView.GetSelectedItems();
			// A null or empty selection does nothing.
			if (selItems != null && selItems.Count > 0)
			{
				if (selItems != null)
				{
					// The type of the last selected item is the reference that every other
					// selected item is compared with.
					Type itemType = selItems[selItems.Count - 1].GetType();
					bool typeNotEqual=false;
					foreach(object item in selItems)
					{
						if(item.GetType() != itemType)
						{
							typeNotEqual =true;
							break;
						}
					}

					// With mixed types, only the last selected node is deleted, without a prompt.
					// Root nodes (Level 1) are never deleted.
					if(typeNotEqual)
					{
						var selectNode = selItems[selItems.Count - 1] as NodeBase;
						if (selectNode != null && selectNode.Level != 1)
						{
							//selectNode.Level != 1条件的意思是，不是根节点的时候
							selectNode.Delete();
							MyTreeView.GetSelectedItems().Remove(selectNode);
						}
					}
					else
					{
						string extraMessage = string.Empty;
						string itemTypeName = itemType.Name;

						// When every selected item is an IoDeviceNode, a confirmation lists their
						// names joined by commas, so devices A and B show as "A,B". Any answer
						// other than Yes aborts the whole delete.
						if (itemTypeName == "IoDeviceNode" && selItems.Count > 0)
						{
							List<string> delDevices = new List<string>();
							foreach (object selItem in selItems)
							{
								delDevices.Add((selItem as IoDeviceNode).IODeviceModel.Name);
							}

							var itemNames = delDevices.ToArray();

							if (itemNames == null || itemNames.Count() == 0)
							{
								return;
							}

							//同时删除
							string strCaption = Resource.DeleteInfo;
							if (DIAViewMessageBoxHelper.ShowAlarmMessageBoxDialog(string.Format(IOResource.DeletePromptContent, string.Join(",", itemNames)), strCaption) != MessageBoxResult.Yes)
							{
								return;
							}
						}
						// The deletion is posted to the dispatcher and runs later. The Queue
						// copies the selection first, because each successful delete removes its
						// node from that same selection list.
						Action action = () =>
						{
							Queue selItemsQueue = new Queue(selItems);

							while (selItemsQueue.Count != 0)
							{
								NodeBase selectedNode = selItemsQueue.Dequeue() as NodeBase;
								// Level 1 nodes are skipped. A node whose Delete returns false
								// stays selected.
								if (selectedNode != null && selectedNode.Level != 1
									&& selectedNode.Delete())
								{
									MyTreeView.GetSelectedItems().Remove(selectedNode);
								}
							}
						};
						Dispatcher.BeginInvoke(action, null);
					}

				}
			}
		}

		private void Delete_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Only SelectedItem is tested here, even though Delete_OnExecuted acts on the whole
			// multi-selection.
			var canExecute = (MyTreeView.SelectedItem as VariableGroupNode != null ||
			                  MyTreeView.SelectedItem as IoDeviceNode != null ||
			                  MyTreeView.SelectedItem as ReportNode != null ||
			                  MyTreeView.SelectedItem as FaceplateNode != null ||
			                  MyTreeView.SelectedItem as AlarmGroupNode != null ||
			                  MyTreeView.SelectedItem as WindowGroupNode != null ||
			                  MyTreeView.SelectedItem as WindowNode != null ||
			                  MyTreeView.SelectedItem as WebWindowGroupNode != null ||
			                  MyTreeView.SelectedItem as WebWindowNode != null ||
			                  MyTreeView.SelectedItem as HistStorageGroupNode != null ||
			                  MyTreeView.SelectedItem as OperationGroupNode != null ||
			                  MyTreeView.SelectedItem as RecipeNode!=null ||
			                  MyTreeView.SelectedItem as EventUserScriptGroupNode != null ||
			                  MyTreeView.SelectedItem as TimerUserScriptGroupNode != null ||
			                  MyTreeView.SelectedItem as ScriptModuleNode != null ||
			                  MyTreeView.SelectedItem as MqttClientNode != null ||
			                  MyTreeView.SelectedItem as StructVariableNode != null);

			e.CanExecute = canExecute;
		}

		private void OnTabTextKeyDown(object sender, KeyEventArgs args)
		{
			// Assumes the TextBox sits in a content template that also holds an element named
			// "textBlock".
			TextBox textEditor = (TextBox)sender;
			ContentPresenter cp = (ContentPresenter)textEditor.TemplatedParent;
			TextBlock textBlock = cp.ContentTemplate.FindName("textBlock", cp) as TextBlock;

			switch (args.Key)
			{
				// Enter keeps the typed text in the TextBox. Escape first copies the TextBlock's
				// text back, which discards the edit. Both hide the editor and clear IsEditing.
				case Key.Enter:
					textEditor.Visibility = Visibility.Collapsed;
					textBlock.Visibility = Visibility.Visible;
					(MyTreeView.SelectedItem as NodeBase).IsEditing = false;
					break;

				case Key.Escape:
					textEditor.Text = textBlock.Text;
					textBlock.Visibility = Visibility.Visible;
					textEditor.Visibility = Visibility.Collapsed;
					(MyTreeView.SelectedItem as NodeBase).IsEditing = false;
					break;
			}
		}

		/// <summary>
		/// Losing focus ends editing the same way as Enter and keeps the typed text.
		/// </summary>
		private void OnTabTextLostFocus(object sender, RoutedEventArgs args)
		{
			TextBox textEditor = (TextBox)sender;
			ContentPresenter cp = (ContentPresenter)textEditor.TemplatedParent;
			TextBlock textBlock = cp.ContentTemplate.FindName("textBlock", cp) as TextBlock;

			textBlock.Visibility = Visibility.Visible;
			textEditor.Visibility = Visibility.Collapsed;
			(MyTreeView.SelectedItem as NodeBase).IsEditing = false;
		}

		private void OnTabTextPreviewMouseDown(object sender, MouseButtonEventArgs args)
		{
			// Single clicks pass through unchanged. Only a multi-click (ClickCount of 2 or more)
			// opens the editor.
			if (args.ClickCount <= 1)
			{
				return;
			}

			TextBlock textBlock = (TextBlock)sender;
			ContentPresenter cp = (ContentPresenter)textBlock.TemplatedParent;
			TextBox textEditor = cp.ContentTemplate.FindName("textBox", cp) as TextBox;

			textBlock.Visibility = Visibility.Collapsed;
			textEditor.Visibility = Visibility.Visible;
			textEditor.SelectAll();
			textEditor.Focus();

			// Marking the click handled stops it from being processed further along its route.
			args.Handled = true;
		}
	}
}
