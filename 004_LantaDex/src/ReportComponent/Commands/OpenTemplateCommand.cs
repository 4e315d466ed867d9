/*
 * Loads a report data template chosen in an open dialog into the editor. The document's change
 * flag is not touched here.
 */
using LantaDex.ReportComponent.Helper;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class OpenTemplateCommand : CommandBase<DiaViewMainControl>
	{
		public OpenTemplateCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            var dlg = new OpenFileDialog();
            // The "All Files" filter lets a file with any extension reach the template reader.
            dlg.Filter = "Report Data Template File(*.stl)|*.stl|All Files(*.*)|*.*";
            dlg.Title = GetResource("System_Common_Open");

			DIAView.Common.Helpers.MessageBoxManager.BeginForSaveLanguage();
			var dialogResult = dlg.ShowDialog();
			DIAView.Common.Helpers.MessageBoxManager.EndForSaveLanguage();
			if (dialogResult == true)
            {
                try
                {
                    // Any exception from reading is caught and discarded, so a file that fails to
                    // load shows no message.
                    CommandHelper.OpenFileForDataTemplate(AssociatedControl, dlg.FileName);
                }
                catch
                {

                }
			}
			// base.ExecuteCommand runs whether or not a file was chosen or loaded.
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
