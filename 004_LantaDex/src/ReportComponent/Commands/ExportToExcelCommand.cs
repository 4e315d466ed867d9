/*
 * Exports the editor's content to a file chosen in a save dialog, picking the writer from the
 * file's extension. The targets are an Excel 97-2003 or 2007 workbook, a data template, a text
 * file, a PDF of the active sheet, or CSV. An ExportToExcelCommandarg parameter can preset the
 * file name and pass an MD5 flag to the workbook writer. base.ExecuteCommand runs after the
 * dialog, whether or not the user confirmed it.
 */
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.XlsIo;
using Microsoft.Win32;
using System.Linq;
using System.Windows;
using System.IO;

namespace LantaDex.ReportComponent.Commands
{
	/// <summary>
	/// Optional command parameter. FileName, when not null, becomes the dialog's default name, and
	/// IsAddMD5 is handed to SaveFileXls. Any other parameter type leaves no default name and the
	/// flag false.
	/// </summary>
	public class ExportToExcelCommandarg
	{
		public string FileName { get; set; }
		public bool IsAddMD5 { get; set; }
	}

	public class ExportToExcelCommand : CommandBase<DiaViewMainControl>
	{
		public ExportToExcelCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
			var dlg = new SaveFileDialog();
			bool isAddMD5 = false;
			dlg.Title = DIAView.Common.Resources.Resource.ExportDlg_Title;
            dlg.Filter = "Excel 97 - 2003 Files(*.xls)|*.xls|Excel Files(*.xlsx)|*.xlsx|Adobe File(*.pdf)|*.pdf";
			// FilterIndex is 1-based, so the Excel 97-2003 filter is preselected. Indexes 1 and 2
			// are the Excel filters and 3 is PDF.
			dlg.FilterIndex = 1;

			//filename为模板名
			if (parameter is ExportToExcelCommandarg)
			{
				var arg = parameter as ExportToExcelCommandarg;
				if ((parameter as ExportToExcelCommandarg).FileName != null)
				{
					dlg.FileName = arg.FileName;
				}
				isAddMD5 = arg.IsAddMD5;
			}
			DIAView.Common.Helpers.MessageBoxManager.BeginForSaveLanguage();
			var dialogResult = dlg.ShowDialog();
			DIAView.Common.Helpers.MessageBoxManager.EndForSaveLanguage();
			if (dialogResult == true)
            {
                string saveFileName = dlg.FileName;
                string strExtension = Path.GetExtension(saveFileName);

                if (strExtension.ToLower().EndsWith(ConstStatic.Xls) || strExtension.ToLower().EndsWith(ConstStatic.Xlsx))
                {
                    // Workbooks are written only while one of the two Excel filters is selected.
                    // With the PDF filter selected, an .xls or .xlsx name writes nothing.
                    if (dlg.FilterIndex < 3)
                    {
                        if (strExtension.ToLower().EndsWith(ConstStatic.Xls))
                        {
                            CommandHelper.SaveFileXls(AssociatedControl, saveFileName, ExcelVersion.Excel97to2003, isAddMD5);
                        }
                        else if (strExtension.ToLower().EndsWith(ConstStatic.Xlsx))
                        {
                            CommandHelper.SaveFileXls(AssociatedControl, saveFileName, ExcelVersion.Excel2007, isAddMD5);
                        }
                    }
                }
                else if (strExtension.ToLower().EndsWith(ConstStatic.Stl))
                {
                    CommandHelper.SaveFileDataTemplate(AssociatedControl, saveFileName);
                }
                else if (strExtension.ToLower().EndsWith(ConstStatic.Txt))
                {
                    CommandHelper.SaveDataToTextFile(AssociatedControl, saveFileName);
                }
                else if (strExtension.ToLower().EndsWith(ConstStatic.Pdf))
                {
                    // Only the active grid's model is passed to the PDF exporter, so other sheets
                    // are left out.
                    var export = new TableToPdfExport();
                    export.ExportToPdf(dlg.FileName, this.AssociatedControl.ActiveGrid.Model);
                }
                else if (strExtension.ToLower().EndsWith(ConstStatic.CSV))
                {
                    CommandHelper.SaveCsv(AssociatedControl, saveFileName);
                
                }
            }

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
