/*
 * Merges (true) or unmerges (false) the active grid's cells according to the parameter's text,
 * then flags the document as changed.
 */
using NPOI.SS.UserModel;
using static LantaDex.ReportComponent.GridControl.GridModel;

namespace LantaDex.ReportComponent.Commands
{
	public class MergeCommand : CommandBase<DiaViewMainControl>
	{
		public MergeCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
			switch (parameter.ToString())
			{
				// Both merge names lead to the same call. Any other text does nothing but still
				// flags the document, and a null parameter throws.
				case "MergeAndCenter":
                case "MergeAndCenter1":
                        this.AssociatedControl.ActiveGrid.MergeCells(true);
                    break;
				case "UnMergeCell":
                        this.AssociatedControl.ActiveGrid.MergeCells(false);
                    break;
			}
			base.ExecuteCommand(parameter);
            this.AssociatedControl.IsChange = true;
        }
	}
}
