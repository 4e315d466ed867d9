using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.WindowTemplate.Helpers;
using LantaDex.HMI.WindowTemplate.Resources;
using Microsoft.Win32;

namespace LantaDex.HMI.WindowTemplate.View
{
    /// <summary>
    /// What the new-window dialog produced.
    /// </summary>
    public class CreateTemplateWindowViewModel
    {
        /// <summary>
        /// The content and reports of the window made from the picked template.
        /// </summary>
        public PrepareCreateResult Result { get; set; }
    }

    /// <summary>
    /// A dialog listing the templates, with buttons under the list.
    /// </summary>
    public abstract class TemplateListWindow : Window
    {
        protected readonly ListBox List = new ListBox();
        protected readonly StackPanel Buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };

        protected TemplateListWindow()
        {
            Width = 360;
            Height = 420;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(Buttons, Dock.Bottom);
            panel.Children.Add(Buttons);
            panel.Children.Add(List);
            Content = panel;
            Reload();
        }

        protected void Reload()
        {
            List.ItemsSource = TemplateHelper.GetTemplates();
        }

        protected Button AddButton(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(6, 8, 0, 0) };
            button.Click += click;
            Buttons.Children.Add(button);
            return button;
        }
    }

    /// <summary>
    /// Picks a template and unpacks it into the open project for a new window (ViewModel.Result).
    /// </summary>
    public class CreateTemplateWindowView : TemplateListWindow
    {
        public CreateTemplateWindowView()
        {
            Title = Resource.HMI_WindowTemplate_CreateWindow;
            AddButton("OK", (s, e) => Create());
            AddButton("Cancel", (s, e) => DialogResult = false);
            List.MouseDoubleClick += (s, e) => Create();
        }

        /// <summary>
        /// The result of the dialog.
        /// </summary>
        public CreateTemplateWindowViewModel ViewModel { get; } = new CreateTemplateWindowViewModel();

        /// <summary>
        /// Leaves the list without a context menu.
        /// </summary>
        public void DisableContextMenu()
        {
            List.ContextMenu = null;
        }

        private void Create()
        {
            var tpl = List.SelectedItem as WindowTemplate;
            var applet = WindowTemplateOptions.Instance.Applet;
            if (tpl == null || applet == null)
            {
                return;
            }
            ViewModel.Result = applet.PrepareCreate(tpl);
            if (ViewModel.Result == null)
            {
                MessageBox.Show(this, Resource.HMI_WindowTemplate_Empty, Title);
                return;
            }
            DialogResult = true;
        }
    }

    /// <summary>
    /// Lists the templates; imports and deletes them.
    /// </summary>
    public class WindowTemplateManageView : TemplateListWindow
    {
        public WindowTemplateManageView()
        {
            Title = Resource.HMI_WindowTemplate_Manage;
            AddButton(Resource.HMI_WindowTemplate_Import, (s, e) =>
            {
                var dialog = new OpenFileDialog { Filter = Resource.HMI_WindowTemplate_Filter, Multiselect = true };
                if (dialog.ShowDialog(this) == true)
                {
                    foreach (var file in dialog.FileNames)
                    {
                        TemplateHelper.Import(file);
                    }
                    Reload();
                }
            });
            AddButton(Resource.HMI_WindowTemplate_Delete, (s, e) =>
            {
                foreach (var tpl in List.SelectedItems.OfType<WindowTemplate>().ToList())
                {
                    TemplateHelper.Delete(tpl);
                }
                Reload();
            });
            List.SelectionMode = SelectionMode.Extended;
        }
    }
}
