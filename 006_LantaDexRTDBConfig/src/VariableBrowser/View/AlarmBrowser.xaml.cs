/*
 * Lets the user pick an alarm from a tree of alarm groups and returns its path as an expression.
 * Clicking a tree node loads that group's children into a data grid. Selecting a row shows the
 * alarm's path in a text block. The button or a double-click copies that text into
 * ResultExpression and sets DialogResult to true, but only when the text is not empty. Closing the
 * window disposes it, which unhooks the grid handlers and clears the static filter dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DiaView.CodeEditCommon;
using DiaView.CodeObjectTreeView;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
using DIAView.Common.Script;
using SCADA.RTDB.Model.Alarm;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    public partial class AlarmBrowser : Window, IDisposable
    {
        public UserProgramInterface UserProgramInterface;
        public AlarmBrowser(UserProgramInterface programInterface, string keys)
        {
            InitializeComponent();


            MyCodeNodeUi.Initialize(programInterface, ViewRight.Select, keys);
            this.UserProgramInterface = programInterface;
            
            MyVariableList.ModelChanged += MyVariableList_ModelChanged;
            MyVariableList.MyDataGrid.SelectionChanged += MyDataGrid_SelectionChanged;
            MyVariableList.MyDataGrid.MouseDoubleClick += MyDataGrid_MouseDoubleClick;

            var projectRootNode = MyCodeNodeUi.ProjectRootNode;

            // The grid starts out showing the first child of the project root, so the root needs
            // at least one child.
            ChangeModel(projectRootNode.ChildrenNode[0].NodeObject);
        }
        private void MyDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (MyVariableList.MyDataGrid.SelectedItem == null)
            {
                this.ExpressionTextBlock.Text = "";
                return;
            }
                if (MyVariableList.MyDataGrid.SelectedItem is AlarmViewModel item)
                {
                    // A variable that has a parent group uses its own AbsolutePath. Otherwise the
                    // path is the owning group's path, a dot, and the item name; for example,
                    // group path "Plant.Line1" and name "HighTemp" give "Plant.Line1.HighTemp".
                    this.ExpressionTextBlock.Text =
                        item.AlarmVariable != null && item.AlarmVariable.ParentGroup != null?
                        item.AlarmVariable.AbsolutePath : item.AlarmGroupViewModel.AlarmGroup.AbsolutePath + "." + item.Name;
                }
        }

        private void MyVariableList_ModelChanged(object sender, EventArgs e)
        {
            // Rebinds the window to the list's current grid model, which changes each time
            // ChangeModel assigns a new one.
            this.DataContext = MyVariableList.DataGridViewModel;
        }

        public string ResultExpression { get; set; }
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            ClickMethod();
        }
        private void ClickMethod()
        {
            ResultExpression = ExpressionTextBlock.Text;
            // With no selection the text is empty, so the dialog stays open and ResultExpression
            // ends up empty.
            if (string.IsNullOrEmpty(ResultExpression))
            {
                return;
            }
            this.DialogResult = true;
        }
        private void CodeNodeUi_OnLeftMouseDown(object sender, RoutedEventArgs e)
        {
            var codeObjectNode = e.OriginalSource as CodeObjectNode;
            if (codeObjectNode != null)
            {
                // The node is expanded before the grid loads, so the tree shows the group's
                // contents too.
                if (!codeObjectNode.IsExpand)
                    codeObjectNode.Expand();
                ChangeModel(codeObjectNode.NodeObject);
            }
        }
        private void ChangeModel(object model)
        {
            // Only AlarmGroup nodes change the grid; other node objects leave the current list
            // unchanged.
            if (model is AlarmGroup)
            {
                AlarmGroup alarmGroup = model as AlarmGroup;
                AlarmGroupViewModel alarmGroupViewModel = AlarmGroupViewModel.GetInstance(alarmGroup, false);
                // Keys are view-model property names; each array starts with the header text,
                // followed by further column settings.
                Dictionary<string, string[]> kPropertyNameAndHeaderDictionary = new Dictionary<string, string[]>()
                {
                    {"Name", new[]{Resource.Name , "120"}},
                    {"AlarmVariableTypeDisplay", new[] {Resource.Type,"100"}},
                    {"Description", new[] {Resource.Description,"100", "ResourceConverter"}}
                };
                MyVariableList.DataGridViewModel = new DataGridViewModel(alarmGroupViewModel, alarmGroupViewModel.Children, typeof(AlarmViewModel), kPropertyNameAndHeaderDictionary);
                // FilterDictionary is static and keyed by the view model's type name, so a filter
                // stored for this type earlier is reapplied to the new grid.
                if (DataGridViewModel.FilterDictionary.ContainsKey(alarmGroupViewModel.GetType().Name))
                {
                    MyVariableList.DataGridViewModel.Filter = DataGridViewModel.FilterDictionary[alarmGroupViewModel.GetType().Name];
                }
            }
        }

        private void MyDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click with no row selected does nothing.
            if (MyVariableList.MyDataGrid.SelectedItem == null)
                return;
            ClickMethod();
        }
        private void FilterTextBoxButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            FilterTextBox.Text = "";
        }
        public void Dispose()
        {
            // The static dictionary is shared by all DataGridViewModel instances, so clearing it
            // stops filters from carrying over to the next browser.
            DataGridViewModel.FilterDictionary.Clear();
            MyVariableList.ModelChanged -= MyVariableList_ModelChanged;
            MyVariableList.MyDataGrid.SelectionChanged -= MyDataGrid_SelectionChanged;
            MyVariableList.MyDataGrid.MouseDoubleClick -= MyDataGrid_MouseDoubleClick;
            this.DataContext = null;
            MyCodeNodeUi.Dispose();
            MyVariableList.Dispose();
        }

        /// <summary>
        /// Dispose runs on Closed, so the window releases its handlers and child controls once it
        /// closes.
        /// </summary>
        private void AlarmBrowser_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
