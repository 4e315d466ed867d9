/*
 * A window that hosts a VariableView for one variable group, with Save hidden. The constructor
 * attaches the group's view model and wires the view's DataContextChanged and UpdateError
 * handlers. Closing focuses the grid and then calls Dispose. Dispose saves the view model, removes
 * both handlers and closes the view.
 */
using System;
using System.ComponentModel;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Variable;
using LantaDex.RTDB.Config.Variable.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    /// <summary>
    /// Interaction logic for VariableEditDialog.xaml
    /// </summary>
    public partial class VariableEdit : Window, IDisposable
    {
        public VariableGroup VariableGroup;

        public VariableEdit(VariableGroup variableGroup)
        {
           
            VariableGroup = variableGroup;
            // Must come before any access to VariableView, which the XAML creates.
            InitializeComponent();
            VariableView.VariableGroupViewModel = VariableGroupViewModel.GetInstance(variableGroup, false);
            VariableView.DataContextChanged += VariableView.VariableView_DataContextChanged;
            // Both handlers subscribed here are removed again in Dispose.
            VariableView.VariableGroupViewModel.Children.UpdateError += VariableView.Children_UpdateError;
            // Hides Save by matching the localized resource text against context menu headers and
            // toolbar button labels.
            SetVisibility(Resource.Save, Visibility.Collapsed);
        }

        /// <summary>
        /// Changes only the first context menu item whose header text equals name. It then changes
        /// only the first toolbar button in the grid whose StackPanel content holds a TextBlock
        /// with that text. Children of any other shape are skipped.
        /// </summary>
        private void SetVisibility(string name, Visibility visibility)
        {
            foreach (var item in VariableView.Grid.ContextMenu.Items)
            {
                var menuItem = item as MenuItem;
                if (menuItem == null || menuItem.Header == null || menuItem.Header.ToString() != name) continue;
                menuItem.Visibility = visibility;
                break;
            }
            foreach (var child in VariableView.Grid.Children)
            {
                bool isbreak = false;
                var tool = child as ToolBar;
                if (tool != null)
                {
                    foreach (var btn in tool.Items)
                    {
                        var button = btn as Button;
                        if (button == null) continue;
                        var stackPanel = button.Content as StackPanel;
                        if (stackPanel == null) continue;
                        foreach (var o in stackPanel.Children)
                        {
                            var block = o as TextBlock;
                            if (block == null || block.Text != name) continue;
                            button.Visibility = visibility;
                            // Set when a button matches, so that both enclosing loops stop after
                            // it.
                            isbreak = true;
                            break;
                        }
                        if (isbreak)
                            break;
                    }
                }
                if (isbreak)
                    break;
            }
        }

        private void VariableEdit_OnClosing(object sender, CancelEventArgs e)
        {
            VariableView.VariableDatagrid.Focus();
            Dispose();
        }

        public void Dispose()
        {
            // Saving happens before the handlers are removed and the view is closed.
            VariableView.VariableGroupViewModel.Save(true);
            VariableView.DataContextChanged-= VariableView.VariableView_DataContextChanged;
            VariableView.VariableGroupViewModel.Children.UpdateError-= VariableView.Children_UpdateError;
            VariableView.Close(false);
        }
    }
}
