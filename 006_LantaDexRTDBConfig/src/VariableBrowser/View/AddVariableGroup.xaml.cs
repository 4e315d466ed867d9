/*
 * Dialog that asks for a new child group name under the given VariableGroup and, when the name is
 * accepted, closes with DialogResult true and exposes the name in VariableGroupName.
 */
using System;
using System.Windows;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    public partial class AddVariableGroup : Window, IDisposable
    {
        public VariableGroup VariableGroup;
        public String VariableGroupName;

        public AddVariableGroup(VariableGroup variableGroup)
        {
            VariableGroup = variableGroup;
            InitializeComponent();
            TextBox.Focus();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            VariableGroupName = TextBox.Text;
            // The name is rejected when it is not a valid identifier or when ChildGroups already
            // returns a group for it; the message is shown and the dialog stays open.
            if (!NameValidationHelper.IsValidIdentifierName(VariableGroupName) || VariableGroup.ChildGroups[VariableGroupName] != null)
            {
                MessageBox.Show(Resource.NameInvalidRenameIt);
                return;
            }
            // Setting DialogResult closes a window shown with ShowDialog, so this is the only
            // accepted exit.
            DialogResult = true;
        }

        private void AddVariableGroup_OnClosed(object sender, EventArgs e)
        {
            // Clearing DataContext on close detaches the bindings from the passed-in model.
            Dispose();
        }

        public void Dispose()
        {
            DataContext = null;
        }
    }
}
