/*
 * Code-behind for a toolbox of grouped tool items. A ToolboxViewModelBase assigned through
 * ViewModel becomes the DataContext only when RefreshToolBox is called. Selection changes in the
 * group bar are reported by name through GroupItemClicked. ChangeFocusTo looks a name up in the
 * view model and selects the matching item, and does nothing when either the view model or the
 * item is missing. ResetPointer chooses a pointer item from the prefix of the selected group's
 * name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.MainControl;
using DVStudio.ViewModel.ToolBox;

namespace DVStudio.View
{
	/// <summary>
	/// ToolboxControl.xaml 的交互逻辑
	/// </summary>
	public partial class ToolboxControl : UserControl
	{
		public delegate void GroupItemClick(string item);

		public event GroupItemClick GroupItemClicked;

		/// <summary>
		/// Assigning ViewModel does not rebind the control. RefreshToolBox has to be called
		/// afterwards.
		/// </summary>
		private ToolboxViewModelBase viewModel = null;

		public ToolboxViewModelBase ViewModel
		{
			get { return viewModel; }
			set { viewModel = value; }
		}

		public ToolboxControl()
		{
			InitializeComponent();
		}

		public void RefreshToolBox()
		{
			this.DataContext = this.viewModel;

			// If a group is already selected, it is re-selected by its own name. Otherwise the
			// selection is reset to a pointer.
			if (GroupBarObj.SelectedItem != null)
			{
				// 再次切换图符箱的时候会强制进入指针状态
				ChangeFocusTo(((FrameworkElement)GroupBarObj.SelectedItem).Name);
			}
			else
			{
				ResetPointer();
			}
		}

		public void OnWindowsHeader(object sender, EventArgs e)
		{
		}

		void ChangeFocusTo(string name)
		{
			// The lookup is by name, and a name the view model does not know leaves the selection
			// unchanged.
			if (viewModel == null) return;

			GroupViewItemEx item = viewModel.GetItem(name);

			if (item == null) return;

			GroupBarObj.SelectedObject = item;
		}

		public void ResetPointer()
		{
			// 在property page还没有初始化之前
			if (GroupBarObj.SelectedItem == null)
			{
				ChangeFocusTo("BasicPointer");
				return;
			}

			// Selected
			string selectedName = ((FrameworkElement)GroupBarObj.SelectedItem).Name;
			// A missing name falls back to the basic pointer, the same as having no selection at
			// all.
			if (selectedName == null)
			{
				ChangeFocusTo("BasicPointer");
				return;
			}

			// The prefixes are tested in order. For example, "WindowShapes" selects
			// "WindowPointer", while a "Quick" group clears the selection. A name matching no
			// prefix leaves the selection as it is.
			if (selectedName.StartsWith("Basic"))
			{
				ChangeFocusTo("BasicPointer");
				return;
			}

			if (selectedName.StartsWith("Window"))
			{
				ChangeFocusTo("WindowPointer");
				return;
			}

			if (selectedName.StartsWith("Extend"))
			{
				ChangeFocusTo("ExtendPointer");
				return;
			}

			if (selectedName.StartsWith("Mobile"))
			{
				ChangeFocusTo("MobilePointer");
				return;
			}

			if (selectedName.StartsWith("Quick"))
			{
				GroupBarObj.SelectedObject = null;
				return;
			}

		}

		private void GroupBarObj_OnSelectedItemChanged(object sender, RoutedEventArgs e)
		{
			GroupBarEx groupbar = e.Source as GroupBarEx;
			if (groupbar != null)
			{
				// Fires only when the event source is a GroupBarEx that has a selected item, and
				// passes that item's element name.
				if (GroupItemClicked != null && groupbar.SelectedItem != null) GroupItemClicked(((FrameworkElement)groupbar.SelectedItem).Name);
			}
		}

	}
}
