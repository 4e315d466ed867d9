/*
 * Adds an empty sheet right after the sheet selected in the sheet list and gives it the first free
 * localized name. The sheet is inserted into the three parallel lists at the same index and then
 * selected on its page.
 */
using System.Linq;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.Helper;
using System;

namespace LantaDex.ReportComponent.Commands
{
	public class InsertSheetCommand : CommandBase<DiaViewMainControl>
	{
		public InsertSheetCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            // The current cell is deactivated before the lists change, so no cell of the old sheet
            // stays active.
            if ((this.AssociatedControl.ActiveGrid != null) && this.AssociatedControl.ActiveGrid.CurrentCell != null)
			{
				this.AssociatedControl.ActiveGrid.CurrentCell.Deactivate();
			}
			var curSheet = (SheetModel) this.AssociatedControl.lbox.SelectedItem;
			if (curSheet == null)
			{
				return;
			}
			var sheetIndex = 0;
			string sheetName = string.Empty;
			bool bexist;
			do
			{
				// Tries the resource prefix followed by 0, 1, 2 and so on, compared
				// case-insensitively. If suffixes 0 and 1 are taken, the new name ends in 2.
				sheetName = $"{MultiLanguageUtil.GetResource("IOC_BB_Sheet")}{sheetIndex++}";
				bexist = this.AssociatedControl.TabItems.ToList()
					.Exists(w => w.SheetName.ToLower() == sheetName.ToLower());
			} while (bexist);

			var curIndex = this.AssociatedControl.TabItems.IndexOf(curSheet);
			var modelObject = new ModelObject();
			var sheetTabModel = new SheetModel {Control = this.AssociatedControl, SheetName = sheetName};
			modelObject.RowCount = sheetTabModel.Model.RowCount;
			modelObject.ColumCount = sheetTabModel.Model.ColumnCount;
			modelObject.SheetName = sheetName;

			this.AssociatedControl.TabItems.Insert(curIndex + 1, sheetTabModel);
			this.AssociatedControl.ModelObject.Insert(curIndex + 1, modelObject);
			this.AssociatedControl.GridModelList.Insert(curIndex + 1, sheetTabModel.Model);

			// Page and slot follow from the new index. With a page size of 5 and the selected
			// sheet at index 4, the new sheet is index 5, on page 1, slot 0.
			this.AssociatedControl.Page = ((uint) (curIndex + 1))/this.AssociatedControl.newPageSize;
			uint indexSheet = ((uint) (curIndex + 1))%this.AssociatedControl.newPageSize;
			this.AssociatedControl.NavigatorPage(this.AssociatedControl.Page);
			this.AssociatedControl.lbox.SelectedIndex = (int) indexSheet;
			this.AssociatedControl.IsChange = true;
			base.ExecuteCommand(parameter);
		}
	}
}
