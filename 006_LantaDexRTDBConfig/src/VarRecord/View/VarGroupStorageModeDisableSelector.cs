/*
 * Chooses between two templates for a VarRecordViewModel row. The Argument property selects which
 * rule is applied.
 */
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.DataMember;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.Common;

namespace LantaDex.RTDB.Config.VarRecord.View
{
    public class VarGroupStorageModeDisableSelector : DataTemplateSelector
    {
        public DataTemplate SecondDataTemplate
        {
            get; set;
        }

        public DataTemplate FirstDataTemplate
        {
            get; set;
        }

        public int Argument
        {
            get; set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not VarRecordViewModel fall back to the base selector.
            VarRecordViewModel varRecordModel = item as VarRecordViewModel;
            if (varRecordModel == null) return base.SelectTemplate(item, container);
            // StorageModeKey is compared with the name of the enum value, such as "SPC". With
            // Argument 1, an SPC record gets FirstDataTemplate.
            if (Argument == 1 && varRecordModel.StorageModeKey == System.Convert.ToString(StorageMode.SPC))
            {
                return FirstDataTemplate;
            }
            if (Argument == 2 && varRecordModel.StorageModeKey == System.Convert.ToString(StorageMode.Linear))
            {
                // With Argument 2 and Linear storage, the record's variable path is looked up. The
                // first template is used if the path does not resolve, or if it resolves to an
                // AnalogVariable. A linear record whose variable has another type falls through to
                // SecondDataTemplate.
                VariableViewModel variableViewModel = ValidityCheck.VariablePathValidityCheck(varRecordModel.VariablePath);
                if (variableViewModel == null || variableViewModel.VariableType == "AnalogVariable")
                    return FirstDataTemplate;
            }
            return SecondDataTemplate;
        }
    }
}
