/*
 * Removes the sheet selected in the sheet list from the editor, keeping the tab list, the
 * model-object list, the grid-model list and the workbook in step. It then selects a neighbouring
 * sheet on the matching page of the paged sheet list. Deleting the only remaining sheet shows a
 * warning instead.
 */
using System.Linq;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class DeleteSheetCommand : CommandBase<DiaViewMainControl>
	{
		public DeleteSheetCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            var curSheet = (LantaDex.ReportComponent.ViewModel.SheetModel)this.AssociatedControl.lbox.SelectedItem;
            if (curSheet == null)
                return;

            // 电子表至少需要保留一张子表
            if (this.AssociatedControl.TabItems.Count == 1) {

                MessageBox.Show(GetResource("IOC_BB_NeedOneSheet"), GetResource("IOC_BB_TipCaption"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The same index is removed from all three parallel lists, so entry i in each list
            // still belongs to the same sheet. The workbook sheet is looked up by name rather than
            // by index.
            var curIndex = this.AssociatedControl.TabItems.IndexOf(curSheet);
            this.AssociatedControl.TabItems.RemoveAt(curIndex);
            this.AssociatedControl.ModelObject.RemoveAt(curIndex);
            this.AssociatedControl.GridModelList.RemoveAt(curIndex);
            this.AssociatedControl.Workbook.RemoveSheetAt(this.AssociatedControl.Workbook.GetSheetIndex(curSheet.SheetName));
            // Selects the sheet just before the removed one: page = (index-1) / page size and slot
            // = the remainder. For example, with a page size of 5, deleting index 7 gives page 1,
            // slot 1.
            if (curIndex > 0)
            {
                this.AssociatedControl.Page = (uint)((curIndex - 1) / this.AssociatedControl.newPageSize);
                uint j = (uint)((curIndex - 1) % this.AssociatedControl.newPageSize);
                this.AssociatedControl.NavigatorPage(this.AssociatedControl.Page);
                this.AssociatedControl.lbox.SelectedIndex = (int)j;
            }
            else
            {
                // When the first sheet was removed, the new first sheet at index 0 is selected on
                // page 0, slot 0.
                this.AssociatedControl.Page = (uint)((curIndex) / this.AssociatedControl.newPageSize);
                uint j = (uint)((curIndex) % this.AssociatedControl.newPageSize);
                this.AssociatedControl.NavigatorPage(this.AssociatedControl.Page);
                this.AssociatedControl.lbox.SelectedIndex = (int)j;

            }
            this.AssociatedControl.IsChange = true;
        }
        /// <summary>
        /// Looks the key up in the application resources first and falls back to the resource
        /// manager when the application has no such entry.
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
