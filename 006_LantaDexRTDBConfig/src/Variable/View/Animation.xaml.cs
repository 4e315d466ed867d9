/*
 * Runs a variable import or export from Excel off the UI thread while a modal busy window is
 * shown, then closes itself without ever being displayed. Each constructor starts the work with
 * delegate BeginInvoke. EndCallBack marshals CloseBusyIndicator back to the UI thread, which
 * closes the busy window and so lets the blocked constructor continue. Exceptions from the work
 * are not rethrown; their message is kept in _lastException and shown once by CloseBusyIndicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DIAView.Common.BusyWindow;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common.BusyWindow.Enum;

namespace LantaDex.RTDB.Config.Variable.View
{
    /// <summary>
    /// Interaction logic for Animation.xaml
    /// </summary>
    public partial class Animation
    {
        /// <summary>
        /// 忙碌数据加载窗口
        /// </summary>
        private BusyWindows _busyIndicator;
        /// <summary>
        /// Message of the last failed background operation, written on the worker thread and
        /// cleared after it is shown.
        /// </summary>
        private string _lastException;
        /// <summary>
        /// 导入窗口
        /// </summary>
        /// <param name="variableGroupViewModel"></param>
        public Animation(VariableGroupViewModel variableGroupViewModel,List<VariableImportExportAttributes> list)
        {
            InitializeComponent();
            // Imports the given rows directly, without the pre-check step.
            Action methodWorkerAsync = () =>
            {
                try
                {
                    variableGroupViewModel.ImportChildGroupFromExcel(list);
                }
                catch (Exception ex)
                {
                    _lastException = ex.Message;
                }
            };
            // The work runs on a thread-pool thread; when it ends, EndCallBack closes the busy
            // window.
            methodWorkerAsync.BeginInvoke(EndCallBack, null);
            // ShowDialog inside OpenBusyIndicator blocks here until EndCallBack closes the busy
            // window, so Close below runs only after the import has finished.
            OpenBusyIndicator(true, LantaDex.RTDB.Config.Resources.Resource.ImportVariable, AnimationTypes.MoveArchimedeanSpiralUp);
            Close();
        }

        /// <summary>
        /// Two-stage import: a pre-check collects problems into err and returns the rows to import.
        /// If err stays empty, the import runs in the same background pass; otherwise the user
        /// decides afterwards. The pre flag only selects this overload.
        /// </summary>
        public Animation(VariableGroupViewModel variableGroupViewModel, List<VariableImportExportAttributes> list,bool pre)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow.Owner;
            var err = new StringBuilder();
            var listTemp = new List<VariableImportExportAttributes>();
            Action methodWorkerAsync = () =>
            {
                try
                {
                    listTemp = variableGroupViewModel.ImportPreChildGroupVariableToVariableFromExcel(list, err);
                    if (string.IsNullOrEmpty(err.ToString()))
                    {
                        variableGroupViewModel.ImportChildGroupFromExcel(listTemp);
                    }
                }
                catch (Exception ex)
                {
                    _lastException = ex.Message;
                }
            };
            methodWorkerAsync.BeginInvoke(EndCallBack, null);
            OpenBusyIndicator(true, LantaDex.RTDB.Config.Resources.Resource.ImportVariable, AnimationTypes.MoveArchimedeanSpiralUp);
            // Read only after the busy window has closed, so err and listTemp already hold the
            // worker's results.
            if (!string.IsNullOrEmpty(err.ToString()))
            {
                string str = string.Format(LantaDex.RTDB.Config.Resources.Resource.ImportErrorInfo,
                    "\r\n", LantaDex.RTDB.Config.Resources.Resource.No_ImportVariable, "\r\n", LantaDex.RTDB.Config.Resources.Resource.Yes_ImportVariable, variableGroupViewModel.PreErrorVariableViewModels.Count,
                    "\r\n", err.ToString());
                // When more than five pre-check errors are counted, an ellipsis is added after the
                // listed messages.
                if (variableGroupViewModel.PreErrorVariableViewModels.Count > 5)
                {
                    str += "\r\n...";
                }
                MessageBoxResult result = MessageBox.Show(str, LantaDex.RTDB.Config.Resources.Resource.ImportTips, MessageBoxButton.YesNo, MessageBoxImage.Warning);

                // Any answer other than Yes returns without importing, and the return also skips
                // the Close call below.
                if (result != MessageBoxResult.Yes)
                    return;
                // Yes imports the rows returned by the pre-check, again in the background behind a
                // busy window.
                methodWorkerAsync = () =>
                {
                    try
                    {
                        variableGroupViewModel.ImportChildGroupFromExcel(listTemp);
                    }
                    catch (Exception ex)
                    {
                        _lastException = ex.Message;
                    }
                };
                methodWorkerAsync.BeginInvoke(EndCallBack, null);
                OpenBusyIndicator(true, LantaDex.RTDB.Config.Resources.Resource.ImportVariable, AnimationTypes.MoveArchimedeanSpiralUp);
            }
            Close();
        }

        /// <summary>
        /// 导出窗口构造
        /// </summary>
        /// <param name="variableGroupViewModel"></param>
        /// <param name="fileName"></param>
        public Animation(VariableGroupViewModel variableGroupViewModel, string fileName)
        {
            InitializeComponent();
            Action methodWorkerAsync = () =>
            {
                try
                {
                    variableGroupViewModel.ExportToExcel(fileName, true);
                }
                catch (Exception ex)
                {
                    _lastException = ex.Message;
                }
            };
            methodWorkerAsync.BeginInvoke(EndCallBack, null);
            OpenBusyIndicator(true, LantaDex.RTDB.Config.Resources.Resource.ExportVariable, AnimationTypes.MoveArchimedeanSpiralUp);
            Close();
        }

        /// <summary>
        /// 导入导出主线程回调 关闭等待窗口
        /// </summary>
        /// <param name="ar"></param>
        private void EndCallBack(IAsyncResult ar)
        {
            // Runs on the worker thread, so the close is dispatched synchronously to the UI thread
            // that owns the busy window.
            Dispatcher.Invoke(new Action(CloseBusyIndicator));
        }

        /// <summary>
        /// 打开等待加载窗口
        /// </summary>
        /// <param name="isBusy"></param>
        /// <param name="header"></param>
        /// <param name="animationType"></param>
        private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.Pulse)
        {
            // Any earlier busy window is closed first, which also shows a pending error message.
            CloseBusyIndicator();
            var owner = Application.Current.MainWindow;
            _busyIndicator = new BusyWindows(isBusy, header, animationType) { Owner = owner };
            // Modal: returns only once the window is closed, normally by EndCallBack.
            _busyIndicator.ShowDialog();
        }

        /// <summary>
        /// 关闭等待加载窗口
        /// </summary>
        private void CloseBusyIndicator()
        {
            // The field is set to null after closing, so a second call finds nothing to close.
            if (_busyIndicator != null)
            {
                _busyIndicator.Close();
                _busyIndicator = null;
            }
            //导出回调必须在此显示错误信息

            if (!string.IsNullOrEmpty(_lastException))
            {
                MessageBox.Show(Application.Current.MainWindow, _lastException);
                // Cleared so the same message is not shown again on the next close.
                _lastException = string.Empty;
            }
        }
    }
}
