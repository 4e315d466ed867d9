/*
 * Restores pages kept by the autosave feature and imports project templates. Recover reads the
 * record file in autoSaveProjectDir and gathers the graphic, faceplate and web graphic pages it
 * names. It shows the autosave time beside the latest manual save time, and if the user chooses
 * the autosave, it moves those pages over the project's copies. Whenever autoSaveProjectDir is
 * set, the autosave folder is then handed to DeleteDir. ImportProjectTemplate picks a template
 * file, opens a busy indicator and runs the import on a worker thread. It passes the indicator's
 * close delegate to the import call and also uses that delegate on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Delta.Windows.ControlCommon;
using DVStudio.Resources;
using DiaView.HMIBrowseControl;
using SCADA.RTDB.Framework;
using Microsoft.Win32;
using DiaView.MainFrame.Interface;
using LantaDex.HMI.MainControl;
using LantaDex.HMI.WindowTemplate;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Threading;
using System.Xml.Serialization;
using LantaDex.HMI.Designer.View;
using LantaDex.RTDB.Config;
using LantaDex.RTDB.Config.Alarm;
using LantaDex.RTDB.Config.Language.ViewModel;
using LantaDex.RTDB.Config.Struct;
using LantaDex.RTDB.Config.Variable;
using LantaDex.RTDB.Config.Variable.View;
using LantaDex.RTDB.Config.VarRecord;
using DIAView.Common.Helpers;
using DIAView.IO.ProjectConverter;
using DIAView.IO.UIPackage;
using DIAView.ProjectProtection;
using LantaDex.RTDB.Config.Language.View;
using LantaDex.RTDB.Config.Struct.View;
using LantaDex.RTDB.Config.VarRecord.View;
using LantaDex.HMI.Designer.Model;
using LantaDex.HMI.Designer.ViewModel;
using System.Threading.Tasks;
using DVStudio.Resources;
using LantaDex.RTDB.HDA.Applet;
using DVStudio.ViewModel.AutoSave;
using DVStudio.View.AutoSave;
using LantaDex.RTDB.HDA.Model;
using DVStudio.ResourceStyle.ViewModel;
using DVStudio.ResourceStyle.View;
using LantaDex.HMI.WebDesigner.ViewModel;
using LantaDex.HMI.WebDesigner.View;
using LantaDex.HMI.WebDesigner.Model;
namespace DVStudio.ViewModel
{
    public partial class MainViewModel:NotificationObject
    {
        #region 自动保存功能以及对应的自动恢复功能,恢复一旦出现问题程序就可能出现崩溃
        /// <summary>
        /// 恢复
        /// </summary>
        private void Recover(string projectFile)
        {
            // With no autosave folder set there is nothing to read or clean up, so the project
            // opens unchanged.
            if (string.IsNullOrEmpty(autoSaveProjectDir))
            {
                return;
            }
            string projectDir = Path.GetDirectoryName(projectFile);
            // Stays at DateTime's default when the record file is missing. It is only shown when
            // pages were found, and finding pages needs the record.
            DateTime autoDateTime = new DateTime();
            List<string> fileNames = new List<string>();
            // Combine with a single argument returns that argument, so tempDir is the autosave
            // folder itself. The record and the saved pages are looked up there by the same
            // relative names the project uses.
            string tempDir = System.IO.Path.Combine(autoSaveProjectDir);
            if (File.Exists(System.IO.Path.Combine(tempDir, "AutoSaveRecord.xaml")))
            {
                using (StreamReader sr=new StreamReader(System.IO.Path.Combine(tempDir, "AutoSaveRecord.xaml")))
                {
                    // The record is an XML-serialized AutoSaveRecord. Its three page lists are
                    // joined into one list: graphic pages first, then faceplate pages, then web
                    // graphic pages.
                    XmlSerializer serializer = new XmlSerializer(typeof(AutoSaveRecord));
                    Object obj = serializer.Deserialize(sr);
                    var model = obj as AutoSaveRecord;
                    if (model.GraphicPages.Count>0)
                    {
                        fileNames.AddRange(model.GraphicPages);
                    }
                    if (model.FaceplatePages.Count>0)
                    {
                        fileNames.AddRange(model.FaceplatePages);
                    }
                    if (model.WebGraphicPages.Count > 0)
                    {
                        fileNames.AddRange(model.WebGraphicPages);
                    }
                    autoDateTime = model.AutoDateTime;
                    sr.Close();
                }
            }
            //检查自动保存的文件和手动保存的文件之间的时间差异,将最近保存的图页显示出来
            if (fileNames.Count>0)
            {
                RecoverAutoSaveFile recoverDialog = new RecoverAutoSaveFile();
                recoverDialog.Owner = Application.Current.MainWindow;
                recoverDialog.ShowAutoSaveTime(autoDateTime);
                // The manual save time is the newer write time of the two page folders. For
                // example, GraphicPages written at 10:05 and WebGraphicPages at 09:30 gives 10:05.
                var graphicSaveTime = new DirectoryInfo(System.IO.Path.Combine(projectDir, "GraphicPages")).LastWriteTime;
                var webGraphicSaveTime = new DirectoryInfo(System.IO.Path.Combine(projectDir, "WebGraphicPages")).LastWriteTime;
                var manulSaveTime = graphicSaveTime >= webGraphicSaveTime ? graphicSaveTime : webGraphicSaveTime;
                recoverDialog.ShowManualSaveTime(manulSaveTime);
                // ShowDialog blocks until the user closes the dialog, so the choice read next is
                // final.
                recoverDialog.ShowDialog();
                if (recoverDialog.ViewModel.IsAutoFileChecked)
                {
                    foreach (var fileName in fileNames)
                    {
                        // File.Move throws when the target exists, so the project's copy is
                        // removed first. Each name is joined to both folders, so the page lands at
                        // the same relative place it had in the autosave folder.
                        if (File.Exists(System.IO.Path.Combine(projectDir, fileName)))
                        {
                            File.Delete(System.IO.Path.Combine(projectDir, fileName));
                        }
                        File.Move(System.IO.Path.Combine(tempDir,fileName),System.IO.Path.Combine(projectDir,fileName));
                    }
                }
            }
            // Runs whether the user recovered the pages, declined them, or had none to offer.
            if (Directory.Exists(tempDir))
            {
                DeleteDir(tempDir);
            }
        }
        #endregion

        #region Import/Export Project Template

        /// <summary>
        /// Lets the user pick a .dvtmpl file and imports it off the UI thread while a busy
        /// indicator covers the main window.
        /// </summary>
        private void ImportProjectTemplate()
        {
            var dialog = new OpenFileDialog
            {
                Filter = "DIAView Project Template" + @"(*.dvtmpl)|*.dvtmpl",
                Title = Resource.RibbonImportTemplateTitle
            };

            // A cancelled dialog returns false or null, and both fail the != true test, so no
            // indicator is opened.
            if (dialog.ShowDialog() != true || string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            var busyLoading = new DIAView.Common.Helpers.BusyLoading();
            var close = busyLoading.OpenBusyIndicator(Resource.Importing, Application.Current.MainWindow);

            // The task is not awaited, so its exceptions are caught inside it rather than reaching
            // the caller.
            Task.Run(() =>
            {
                try
                {
                    DVStudio.ViewModel.Wizard.TemplateManager.ImportProjectTemplate(dialog.FileName, close);
                }
                catch (Exception e)
                {
                    LantaDex.HMI.Core.Common.CoreLogger.Error(e);
                    // Without this the indicator stays open after a failed import. Invoke runs
                    // close on the UI thread because this catch runs on a pool thread.
                    Application.Current.Dispatcher.Invoke(close);
                }
            });
        }
        #endregion

        /// <summary>
        /// Holds a category name and label, both empty strings by default.
        /// </summary>
        private class CategoryData
        {
            public string CategoryName = "";
            public string CategoryLabel = "";
        }

        public delegate void CloseMethoDelegate();
        public delegate void SaveMethodDelegate();
    }
}
