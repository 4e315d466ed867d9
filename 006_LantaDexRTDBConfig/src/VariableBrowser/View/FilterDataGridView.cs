using LantaDex.RTDB.Config.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    /// <summary>
    /// A browser list with a name filter above it; ParentPath is the path the rows' names are joined to.
    /// </summary>
    public class FilterDataGridView : UserControl, IDisposable
    {
        /// <summary>
        /// Creates the list.
        /// </summary>
        public FilterDataGridView()
        {
            MyDataList = new DataGridView();
            ElementGridTextBox = new TextBox { MinWidth = 150, Margin = new Thickness(4, 0, 0, 0) };
            ElementGridTextBox.SetBinding(TextBox.TextProperty, new Binding
            {
                Path = new PropertyPath("Filter"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new FilterToStringConvert(),
                ConverterParameter = "Name"
            });
            ElementTypeComboBoxAdvStackPanel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 4) };
            ElementTypeComboBoxAdvStackPanel.Children.Add(new TextBlock { Text = Resource.Filter, VerticalAlignment = VerticalAlignment.Center });
            ElementTypeComboBoxAdvStackPanel.Children.Add(ElementGridTextBox);
            MyDataList.ModelChanged += (sender, e) => ElementTypeComboBoxAdvStackPanel.DataContext = MyDataList.DataGridViewModel;

            var panel = new DockPanel();
            DockPanel.SetDock(ElementTypeComboBoxAdvStackPanel, Dock.Top);
            panel.Children.Add(ElementTypeComboBoxAdvStackPanel);
            panel.Children.Add(MyDataList);
            Content = panel;
        }

        /// <summary>
        /// The list.
        /// </summary>
        public DataGridView MyDataList { get; }

        /// <summary>
        /// The filter text box (bound to the list's filter).
        /// </summary>
        public TextBox ElementGridTextBox { get; }

        /// <summary>
        /// The panel of the filter.
        /// </summary>
        public StackPanel ElementTypeComboBoxAdvStackPanel { get; }

        /// <summary>
        /// The path the rows belong to (e.g. "Var.Group1").
        /// </summary>
        public string ParentPath { get; set; }

        /// <summary>
        /// The path to select in the list.
        /// </summary>
        public string FullPath
        {
            get { return MyDataList.FullPath; }
            set { MyDataList.FullPath = value; }
        }

        /// <summary>
        /// Lists the items of the model (its properties for PropertyViewModel rows) under parentPath.
        /// </summary>
        public void ChangeModel(object model, IEnumerable items, Type itemType, Dictionary<string, string[]> headers, string parentPath)
        {
            ParentPath = parentPath;
            MyDataList.DataGridViewModel = new DataGridViewModel(model, items, itemType, headers);
        }

        /// <summary>
        /// Lets go of the list.
        /// </summary>
        public void Dispose()
        {
            MyDataList.Dispose();
            ElementTypeComboBoxAdvStackPanel.DataContext = null;
        }
    }
}
