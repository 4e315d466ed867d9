using System;
using System.ComponentModel;
using System.Windows;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The close button of a tab was clicked; Cancel keeps the tab.
    /// </summary>
    public class CloseButtonEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Makes the arguments for the window whose tab is closed.
        /// </summary>
        public CloseButtonEventArgs(FrameworkElement targetItem)
        {
            TargetItem = targetItem;
        }

        /// <summary>
        /// The window whose tab is closed.
        /// </summary>
        public FrameworkElement TargetItem { get; private set; }
    }

    /// <summary>
    /// "Close all" or "close the others" was chosen on a tab.
    /// </summary>
    public class CloseTabEventArgs : EventArgs
    {
        /// <summary>
        /// Makes the arguments for the tab the command was chosen on.
        /// </summary>
        public CloseTabEventArgs(TabItemExt targetTabItem)
        {
            TargetTabItem = targetTabItem;
        }

        /// <summary>
        /// The tab the command was chosen on.
        /// </summary>
        public TabItemExt TargetTabItem { get; private set; }
    }

    /// <summary>
    /// A window of the docking manager moved from one state to another.
    /// </summary>
    public class DockStateEventArgs : EventArgs
    {
        /// <summary>
        /// Makes the arguments of a state change.
        /// </summary>
        public DockStateEventArgs(DockState oldState, DockState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        /// <summary>
        /// The state before.
        /// </summary>
        public DockState OldState { get; private set; }

        /// <summary>
        /// The state after.
        /// </summary>
        public DockState NewState { get; private set; }
    }

    /// <summary>
    /// Handles a change of a window's dock state.
    /// </summary>
    public delegate void DockStateEventHandler(FrameworkElement sender, DockStateEventArgs e);
}
