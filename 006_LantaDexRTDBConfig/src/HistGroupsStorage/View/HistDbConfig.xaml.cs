/*
 * Code-behind for a WPF dialog that edits the database connection of a history storage group and
 * can run that group's table modification. The constructor stores the view model, then Init wires
 * the embedded DataBaseConfigView's connection-test event, and the Loaded handler fills that view
 * from the group's stored connection. Confirm validates the connection, asks about a Firebird name
 * clash with the VarRecord applet, then saves and closes. ModifyDb saves, then calls ModifyTable
 * on a background thread. CreateTableBtn.IsEnabled serves as the busy flag between ModifyDb and
 * HistDbOper_OperEvent.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using LantaDex.RTDB.HDA.Applet;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage;
using DIAView.Common.Log;

namespace LantaDex.RTDB.Config.HistGroupsStorage.View
{
    /// <summary>
    /// HistDbConfig.xaml interaction logic
    /// </summary>
    public partial class HistDbConfig
    {
        /// <summary>
        /// Supplied by the caller; its HistStorageGroup provides the title, the stored connection
        /// and the group that is saved and modified.
        /// </summary>
        [SuppressMessage("Microsoft.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Reviewed. Suppression is OK here.")]
        /// <summary>
        /// HistDbConfigViewModel
        /// </summary>
        private readonly HistDbConfigViewModel _histDbConfigViewModel;
        /// <summary>
        /// The field is assigned first because the title and DataContext read it, and
        /// InitializeComponent must run before Init touches DataBaseConfigView.
        /// </summary>
        public HistDbConfig(HistDbConfigViewModel histDbConfigViewModel)
        {
            _histDbConfigViewModel = histDbConfigViewModel;
            InitializeComponent();
            Title = _histDbConfigViewModel.HistStorageGroup.Name;
            DataContext = _histDbConfigViewModel;
            Init();
            
        }

        private void Init()
        {
            DataBaseConfigView.SetConfigWindowsStyle(DisplayWindow.RecordAccess);
            DataBaseConfigView.DataBaseConfigViewModel.SetSkipDbNameCheck(4);
            DataBaseConfigView.OnConnectingTest += OnConnectingTest;
        }
        /// <summary>
        /// While a connection test runs, the table button and settings are disabled and the label
        /// shows Resource.Connecting, with TimerIndex appended when nonzero (TimerIndex 3 shows
        /// Connecting followed by 3); when the test ends, the controls are re-enabled and the label
        /// is cleared.
        /// </summary>
        private void OnConnectingTest(object sender, ConnectionTestData connectionTestData)
        {
            if(connectionTestData.IsConnection)
            {
                CreateTableBtn.IsEnabled = false;
                ConfigGroupBox.IsEnabled = false;
                ConnectingLabel.Content = connectionTestData.TimerIndex == 0
                    ? Resource.Connecting
                    : string.Format(Resource.Connecting + connectionTestData.TimerIndex);
                return;
            }
            ConfigGroupBox.IsEnabled = true;
            CreateTableBtn.IsEnabled = true;
            ConnectingLabel.Content = string.Empty;
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            // If the embedded view rejects its settings, the dialog stays open and nothing is
            // saved.
            if (!DataBaseConfigView.ExcuteConfirmTabItemProjectCongfig())
            {
                return;
            }

            // Only for Firebird: the group's database name and the VarRecord master database name
            // are compared by their part before the first underscore, so "hist_a" and "hist_b"
            // both give "hist" and trigger a Yes/No prompt; Yes aborts, No continues saving.
            if (DataBaseConfigView.DataBaseConfigViewModel.CurrentDbType == DatabaseType.Firebird)
            {
                string varRDbName = GetVarRecordDbName();
                string varGDbName =
                    DataBaseConfigView.DataBaseConfigViewModel.GetBaseViewModelIndex(
                        DataBaseConfigView.DataBaseConfigViewModel.CurrentDbType).DatabaseName;

                if (!string.IsNullOrWhiteSpace(varRDbName) && !string.IsNullOrWhiteSpace(varGDbName))
                {
                    string mainNameA = GetMainPartName(varGDbName);
                    string mainNameB = GetMainPartName(varRDbName);

                    if (mainNameA == mainNameB)
                    {
                        var ret = MessageBox.Show(Resource.VariableGroupDbNameAndVariableRecordDbNameNotSame,
                            Resource.Tips, MessageBoxButton.YesNo);
                        if (ret == MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }
                }
            }

            // A null result from DbConnConfigSave stops the confirm with DialogResult unchanged.
            DbConn dbConn = DbConnConfigSave();
            if (dbConn == null) return;
            // DialogResult is set before the view model saves; the handler still runs the Save
            // call afterwards.
            DialogResult = true;
            _histDbConfigViewModel.Save(dbConn);
        }

        /// <summary>
        /// Returns the text before the first underscore, or the whole name if there is none;
        /// "abc_def" gives "abc" and "_x" gives an empty string.
        /// </summary>
        private string GetMainPartName(string name)
        {
            if (name.Contains("_"))
            {
                int index = name.IndexOf('_');
                name = name.Substring(0, index);
            }

            return name;
        }

        /// <summary>
        /// Returns null when the "VarRecord" applet is not a HistoryApplet, which makes the
        /// Firebird name check skip the comparison.
        /// </summary>
        private string GetVarRecordDbName()
        {
            HistoryApplet histor = ScadaServer.GetInstance(true).Project.ServerApplets["VarRecord"] as HistoryApplet;
            if (histor == null) return null;
            return histor.StorageModel.Config.MasterDbName;
        }

        private void HistDbConfig_OnLoaded(object sender, RoutedEventArgs e)
        {
            var dbConn = _histDbConfigViewModel.HistStorageGroup.HistDbConn.DbConnStr;
            DbConnConfigInit(dbConn);
        }

        /// <summary>
        /// Returns true for non-Compact types, a blank path or a group without a parent. Otherwise,
        /// if another sibling uses a Compact file whose trimmed DataSource equals the trimmed path,
        /// it shows that group's name and returns false.
        /// </summary>
        private bool CheckCompactFileUnique(DatabaseType dbType, string path)
        {
            if (dbType != DatabaseType.Compact || string.IsNullOrWhiteSpace(path)) return true;
            var parent = _histDbConfigViewModel.HistStorageGroup.ParentGroup;
            if (parent == null) return true;
            var otherGroup =
                parent.ChildHistRecordGroupCollection.Cast<HistStorageGroup>().FirstOrDefault(
                    piece => piece != _histDbConfigViewModel.HistStorageGroup
                             && piece.HistDbConn.DbConnStr.DatabaseType == DatabaseType.Compact
                             && piece.HistDbConn.DbConnStr.DataSource.Trim() == path.Trim());
            if (otherGroup != null)
            {
                MessageBox.Show(string.Format(Resource.DatabaseFileHasBeenUsed, otherGroup.Name));
                return false;
            }

            return true;
        }

        private void ModifyDb_OnClick(object sender, RoutedEventArgs e)
        {
            // The connection and the group are saved first, so ModifyTable works on the saved
            // settings.
            DbConn dbConn = DbConnConfigSave();
            if (dbConn == null) return;
            _histDbConfigViewModel.Save(dbConn);
            HistStorageGroupViewModel.GetInstance(_histDbConfigViewModel.HistStorageGroup, false).Save();
            var histStorageGroup = _histDbConfigViewModel.HistStorageGroup;
            // A group with no record items gets a prompt instead of a table change.
            if(histStorageGroup.ChildHistRecordItems.Count==0)
            {
                MessageBox.Show(Resource.FirstConfigVariable);
                return;
            }
            // A disabled button means a modification is already running, so a second click does
            // nothing.
            if(CreateTableBtn.IsEnabled==false) return;
            CreateTableBtn.IsEnabled = false;
            TipsTextBlock.Visibility = Visibility.Visible;
            // Subscribed before the thread starts, so messages raised during ModifyTable reach
            // this window.
            histStorageGroup.HistDbOper.OperEvent += HistDbOper_OperEvent;
            var createThrad = new Thread(()=>
            {
                try
                {
                    histStorageGroup.ModifyTable();
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex.Message);
                }
                // Called even after an exception, so the button and tip are reset whether or not
                // the operation raised its event.
                HistDbOper_OperEvent(null,null);
            })
            {
                // A background thread does not keep the process alive if the application exits
                // mid-operation.
                IsBackground = true
            };
            createThrad.Start();
        }

        private void HistDbOper_OperEvent(object sender, HistDbOperEventArgs e)
        {
            // Runs on the UI thread. If the button is already enabled, cleanup has already run, so
            // the final null call after a real event does nothing. Otherwise it shows any message,
            // unsubscribes, copies the group's table name into the view model and re-enables the
            // button.
            Dispatcher.Invoke(new Action(() =>
            {
                if (CreateTableBtn.IsEnabled == true) return;
                if (e != null && !string.IsNullOrWhiteSpace(e.OperMessage)) MessageBox.Show(this, e.OperMessage);
                _histDbConfigViewModel.HistStorageGroup.HistDbOper.OperEvent -= HistDbOper_OperEvent;
                _histDbConfigViewModel.TableName = _histDbConfigViewModel.HistStorageGroup.TableName;
                TipsTextBlock.Visibility = Visibility.Collapsed;
                CreateTableBtn.IsEnabled = true;
            }));
        }

        /// <summary>
        /// HistDbConfig窗体关闭时调用函数
        /// </summary>
        private void HistDbConfig_OnClosed(object sender, EventArgs e)
        {
            // Disposes the embedded connection view when the window closes.
            DataBaseConfigView.Dispose();
        }
    }
}
