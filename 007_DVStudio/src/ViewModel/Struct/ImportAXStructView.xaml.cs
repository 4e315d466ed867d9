/*
 * A modal dialog, owned by the main window, that lists the structure types found in an imported
 * tag file. It binds its list to the caller's own TypeNodeModel objects, so the caller reads the
 * same objects back after it closes. OK and Cancel close it by setting DialogResult.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LantaDex.HMI.Core.Common;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.Variable.View;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.HDA;
using SCADA.RTDB.Model.Variable;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;

namespace DVStudio.ViewModel.Struct
{
    /// <summary>
    /// Interaction logic for ImportAXStructView.xaml
    /// </summary>
    public partial class ImportAXStructView : Window
    {
        public ImportAXStructView(List<TypeNodeModel> typeNodeModels)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            lvStruct.ItemsSource = typeNodeModels;
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

    }
    /// <summary>
    /// One row of the import dialog. CanAdd marks whether the type may be imported at all, and
    /// AddFlag whether it is chosen; both start true. Reasion holds the message set when importing
    /// is refused.
    /// </summary>
    public class TypeNodeModel 
    {
        public TypeNodeModel()
        {

        }
        public string Name { get; set; }
        public string ICEName { get; set; }
        public string Reasion { get; set; }
        public bool CanAdd { get; set; } = true;
        public bool AddFlag { get; set; } = true;
    }

}
