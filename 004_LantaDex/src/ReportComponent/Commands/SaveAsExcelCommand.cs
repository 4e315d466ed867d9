/*
 * Asks for a file name with a save dialog and writes the active report in the format given by the
 * file's extension: xls or xlsx workbook, report template, text, PDF or CSV. The dialog title
 * comes from a resource key passed as the parameter, or from a default. Dialog text language is
 * switched around the ShowDialog call. Write failures are caught and shown in a message box. The
 * base command runs afterwards whether the user saved, cancelled or hit an error.
 */
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.XlsIo;
using DIAView.Common.Helpers;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using DIAView.Common.Resources;

namespace LantaDex.ReportComponent.Commands
{
    public class SaveAsExcelCommand : CommandBase<DiaViewMainControl>
    {
        public SaveAsExcelCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            SaveFileDialog dlg = new SaveFileDialog();
                        
            // Only these two keys choose the title. Any other parameter, including null, falls
            // back to the default save-as title.
            if (parameter != null && (parameter.ToString() == "IOC_BB_File_SaveAs" || parameter.ToString() == "IOC_BB_File_Save"))
            {
                dlg.Title = GetResource(parameter.ToString());
            }
            else
            {
                dlg.Title = Resource.SaveAsDlg_Title;
            }
            // Filter indices are 1-based: 1 is xls, 2 xlsx, 3 stl, 4 txt, 5 pdf and 6 csv.
            dlg.Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel Files(*.xlsx)|*.xlsx|Report Template File(*.stl)|*.stl|Text File(*.txt)|*.txt|Adobe File(*.pdf)|*.pdf|CSV(*.csv)|*.csv";
            dlg.FilterIndex = 1;

            dlg.InitialDirectory = CommandHelper.Path;

            // BeginForSaveLanguage and EndForSaveLanguage are paired around the dialog alone, so
            // the save that follows runs after the language switch has ended.
            MessageBoxManager.BeginForSaveLanguage();
            var result = dlg.ShowDialog();

            MessageBoxManager.EndForSaveLanguage();

            if (result == true)
            {
                // The writer is picked from the extension of the typed name; for workbooks the
                // selected filter is checked as well.
                string extension = Path.GetExtension(dlg.FileName);
                try
                {
                    if (extension.ToLower().EndsWith(ConstStatic.Xls) || extension.ToLower().EndsWith(ConstStatic.Xlsx))
                    {

                        // A workbook is written only when the xls or xlsx filter (index 1 or 2) is
                        // selected. A workbook extension typed under another filter does not reach
                        // SaveFileXls.
                        if (dlg.FilterIndex < 3)
                        {
                            //存为excel
                            if (extension.ToLower().EndsWith(ConstStatic.Xls))
                            {
                                // xls is written in the Excel 97-2003 format, and xlsx, below, in
                                // the Excel 2007 format.
                                CommandHelper.SaveFileXls(AssociatedControl, dlg.FileName, ExcelVersion.Excel97to2003,true);
                            }
                            else if (extension.ToLower().EndsWith(ConstStatic.Xlsx))
                            {
                                CommandHelper.SaveFileXls(AssociatedControl, dlg.FileName, ExcelVersion.Excel2007,true);
                            }  
                        }                      
                    }
                    if (extension.ToLower().EndsWith(ConstStatic.Stl))//存为template
                    {
                        CommandHelper.SaveFileDataTemplate(AssociatedControl, dlg.FileName);
                    }
                    else if (extension.ToLower().EndsWith(ConstStatic.Txt))
                    {
                        CommandHelper.SaveDataToTextFile(AssociatedControl, dlg.FileName);
                    }
                    else if (extension.ToLower().EndsWith(ConstStatic.Pdf))
                    {
                        // The PDF export reads only the active grid's model, while the other
                        // writers are given the whole control.
                        TableToPdfExport tableToPdfExport = new TableToPdfExport();
                        tableToPdfExport.ExportToPdf(dlg.FileName, AssociatedControl.ActiveGrid.Model);
                    }
                    else if (extension.ToLower().EndsWith(ConstStatic.CSV))
                    {
                        CommandHelper.SaveCsv(AssociatedControl, dlg.FileName);
                    }
                }
                catch (Exception ex)
                {
                    // An IOException is reported with the file-already-open message; any
                    // other exception is reported with its own message.
                    if (ex is IOException)
                    {
                        MessageBox.Show(GetResource("IOC_BB_CurrentFileHasOpened"));
                    }
                    else
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

            }
            base.ExecuteCommand(parameter);
        }

        /// <summary>
        /// Looks the key up in the application's resources first, then in the resource manager. A
        /// key missing from both yields whatever GetString returns for it.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            else
                return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);

        }
    }
}
