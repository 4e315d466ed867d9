/*
 * Window that shows a spreadsheet file in its grid control; the three-argument constructor chains
 * to the parameterless one, which runs InitializeComponent and hooks Loaded before the path is
 * stored.
 */
using System.Windows;
using LantaDex.ReportComponent.Commands;

namespace LantaDex.ReportComponent
{
    public partial class DiaViewMainWindow:Window
    {
        private int rowCount;
        private int columnCount;
        private string path=string.Empty;
        public DiaViewMainWindow()
        {
            InitializeComponent();

            this.Loaded += DiaViewMainWindow_Loaded;
        }

        private void DiaViewMainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded, so the chained constructor has already set path; the parameterless
            // constructor leaves it empty.
            CommandHelper.OpenFileXls(this.dgControl, path);
        }

        public DiaViewMainWindow(string _path, int _rowCount, int _columnCount):this()
        {
            path = _path;
            this.rowCount = _rowCount;
            this.columnCount = _columnCount;
        }
    }
}
