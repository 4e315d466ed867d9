/*
 * Loads a file chosen in an open dialog into the editor, picking the reader by extension: Excel
 * workbook, report template, or CSV. A wait cursor is shown while reading, and read errors end in
 * a message box. The document is flagged as changed only when reading completes without an
 * exception.
 */
using System;
using System.Windows;
using LantaDex.ReportComponent.Helper;
using System.IO;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Text;

namespace LantaDex.ReportComponent.Commands
{
	public class ImportToExcelCommand : CommandBase<DiaViewMainControl>
	{
		public ImportToExcelCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            var dlg = new OpenFileDialog();
            // No "All files" filter is offered. A typed name with another extension still reaches
            // the try block, matches no branch, and flags the document as changed.
            dlg.Filter = "Excel 97 - 2003 Files(*.xls)|*.xls|Excel Files(*.xlsx)|*.xlsx|Report Template File(*.stl)|*.stl|CSV(*.csv)|*.csv";
            dlg.Title = GetResource("System_Common_Import");

			DIAView.Common.Helpers.MessageBoxManager.BeginForSaveLanguage();
			var dialogResult = dlg.ShowDialog();
			DIAView.Common.Helpers.MessageBoxManager.EndForSaveLanguage();
			if (dialogResult == true)
            {
                try
                {
                    // The WinForms cursor set here is restored in the finally block, so it returns
                    // to normal even when a reader throws.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string strExtension = Path.GetExtension(dlg.FileName);

                    if (strExtension.ToLower().EndsWith(ConstStatic.Xls) || strExtension.ToLower().EndsWith(ConstStatic.Xlsx))
                    {
                        CommandHelper.OpenFileXls(AssociatedControl, dlg.FileName);
                    }
                    else if (strExtension.ToLower().EndsWith(ConstStatic.Stl))
                    {
                        CommandHelper.OpenFileForDataTemplate(AssociatedControl, dlg.FileName);
                    }
                    else if (strExtension.ToLower().EndsWith(ConstStatic.CSV))
                    {
                        CommandHelper.ReadCsv(AssociatedControl, dlg.FileName);
                    }
                    // Set once the file has been read without error.
                    this.AssociatedControl.IsChange = true;
                }
                catch (Exception ex)
                {
                        // An IOException tells the user the file is already open.
                        // Any other exception shows its own message.
                        if(ex is IOException)
                        {
                        MessageBox.Show(GetResource("IOC_BB_CurrentFileHasOpened"));
                        }
                        else
                        {
                        MessageBox.Show(ex.Message);
                        }
                }
                finally
                {                   
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
               }
			}

			// base.ExecuteCommand runs whether the dialog was confirmed, cancelled or the read
			// failed.
			base.ExecuteCommand(parameter);
		}
        /// <summary>
        /// Looks the key up in the application resources first, falling back to the resource
        /// manager.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            else
            {
                return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
            }
        }
    }
}
