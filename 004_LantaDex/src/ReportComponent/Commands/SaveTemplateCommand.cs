/*
 * Lets the user pick a .stl file name and saves the active control there as a report data
 * template. Any failure during the save is shown in an error box that carries the dialog's title.
 */
using LantaDex.ReportComponent.Model.Command;
using Microsoft.Win32;
using System;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    public class SaveTemplateCommand : CommandBase<DiaViewMainControl>
    {
        public SaveTemplateCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title =GetResource("System_Common_SaveAs");
            dlg.Filter = "Report Data Template Files(*.stl)|*.stl";
            dlg.FilterIndex = 2;
            
            // The language switch brackets ShowDialog only and is ended before the save begins.
            DIAView.Common.Helpers.MessageBoxManager.BeginForSaveLanguage();

            var result = dlg.ShowDialog();

            DIAView.Common.Helpers.MessageBoxManager.EndForSaveLanguage();

            if (result == true)
            {
                try
                {
                    // Any failure while writing the template is reported to the user in a
                    // message box.
                    CommandHelper.SaveFileDataTemplate(AssociatedControl, dlg.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, dlg.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // The base command runs whether the dialog was confirmed or cancelled, and whether the
            // save succeeded or failed.
            base.ExecuteCommand(parameter);
        }

        /// <summary>
        /// Resolves a text by key from the application's resources, falling back to the resource
        /// manager when the application has no such key.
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
