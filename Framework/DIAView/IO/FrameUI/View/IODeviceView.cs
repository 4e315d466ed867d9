// Stand-in for the IO library's device configuration view: the IO library is not in the repository,
// so this shows the project's devices and their data items and lets the user add, remove, rename and
// save them.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.IO.FrameRun;

namespace DIAView.IO.FrameUI.View
{
    /// <summary>
    /// The data items of the IO devices, a row per item (device, item), editable.
    /// </summary>
    public class IODeviceView : UserControl
    {
        private readonly DataGrid _grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false };

        /// <summary>
        /// Shows the data items of that device (or of every device for null).
        /// </summary>
        public IODeviceView(IOModel model, IODevice device = null)
        {
            Model = model;
            Device = device;
            _grid.Columns.Add(new DataGridTextColumn { Header = "Device", Binding = new System.Windows.Data.Binding("ParentIoDevice.Name"), IsReadOnly = true });
            _grid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new System.Windows.Data.Binding("Name") });
            _grid.CellEditEnding += (s, e) => IsChanged |= e.EditAction == DataGridEditAction.Commit;
            var add = new Button { Content = "Add", MinWidth = 75, Margin = new Thickness(5), IsEnabled = device != null };
            add.Click += (s, e) => AddItem();
            var remove = new Button { Content = "Remove", MinWidth = 75, Margin = new Thickness(5) };
            remove.Click += (s, e) => RemoveItem(_grid.SelectedItem as IODataItem);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(add);
            buttons.Children.Add(remove);
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            panel.Children.Add(buttons);
            panel.Children.Add(_grid);
            Content = panel;
            Refresh();
        }

        /// <summary>
        /// The devices shown.
        /// </summary>
        public IOModel Model { get; private set; }

        /// <summary>
        /// The device shown; null for all.
        /// </summary>
        public IODevice Device { get; private set; }

        /// <summary>
        /// Whether items were added, removed or renamed since the last save.
        /// </summary>
        public bool IsChanged { get; private set; }

        /// <summary>
        /// Writes the devices through the IO command.
        /// </summary>
        public void Save()
        {
            ProjectConfigManager.GetInstance<IIoDevCommand>().SaveAll();
            IsChanged = false;
        }

        /// <summary>
        /// Reads the items again.
        /// </summary>
        public void Refresh()
        {
            _grid.ItemsSource = (Device != null ? new[] { Device } : Model.Devices.ToArray()).SelectMany(d => d.IoDataItems).ToList();
        }

        /// <summary>
        /// Selects the row of the item of that name ("item" or "device.item") and brings it into view.
        /// </summary>
        public void SelectDataGridToline(string namePath)
        {
            foreach (IODataItem item in _grid.Items)
            {
                if (item.Name == namePath || (item.ParentIoDevice != null && item.ParentIoDevice.Name + "." + item.Name == namePath))
                {
                    _grid.SelectedItem = item;
                    _grid.ScrollIntoView(item);
                    return;
                }
            }
        }

        private void AddItem()
        {
            int i = 0;
            while (Device.IoDataItems.Any(d => d.Name == "Tag" + i))
            {
                i++;
            }
            Device.IoDataItems.Add(new IODataItem { Name = "Tag" + i, ParentIoDevice = Device });
            IsChanged = true;
            Refresh();
        }

        private void RemoveItem(IODataItem item)
        {
            if (item != null && item.ParentIoDevice != null)
            {
                item.ParentIoDevice.IoDataItems.Remove(item);
                IsChanged = true;
                Refresh();
            }
        }
    }
}
