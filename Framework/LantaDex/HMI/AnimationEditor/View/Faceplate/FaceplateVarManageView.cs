using System.Windows;
using System.Windows.Controls;
using SCADA.HMI.Windows.HMIFaceplate;

namespace LantaDex.HMI.AnimationEditor.View.Faceplate
{
    /// <summary>
    /// The custom variables of a panel template: their names, descriptions and structure types,
    /// with Add and Remove where allowed.
    /// </summary>
    public class FaceplateVarManageView : Window
    {
        public FaceplateVarManageView(HMIFaceplateTemplate faceplate, bool canAdd, bool canEdit, bool canRemove)
        {
            Title = "Panel variables";
            Width = 500;
            Height = 350;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current == null ? null : Application.Current.MainWindow;
            var grid = new DataGrid { ItemsSource = faceplate.CustomVariables, CanUserAddRows = false, IsReadOnly = !canEdit };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            if (canAdd)
            {
                var add = new Button { Content = "Add", MinWidth = 75, Margin = new Thickness(4) };
                add.Click += (s, e) =>
                {
                    int i = 1;
                    while (faceplate.CustomVariables.Exists(v => v.Name == "Var" + i))
                    {
                        i++;
                    }
                    faceplate.CustomVariables.Add(new CustomVariable { Name = "Var" + i });
                    grid.Items.Refresh();
                };
                buttons.Children.Add(add);
            }
            if (canRemove)
            {
                var remove = new Button { Content = "Remove", MinWidth = 75, Margin = new Thickness(4) };
                remove.Click += (s, e) =>
                {
                    var variable = grid.SelectedItem as CustomVariable;
                    if (variable != null)
                    {
                        faceplate.CustomVariables.Remove(variable);
                        grid.Items.Refresh();
                    }
                };
                buttons.Children.Add(remove);
            }
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            panel.Children.Add(buttons);
            panel.Children.Add(grid);
            Content = panel;
        }
    }
}
