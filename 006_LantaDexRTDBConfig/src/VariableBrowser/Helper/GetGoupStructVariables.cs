/*
 * Flattens a group tree into a caller-supplied collection by walking child groups depth-first,
 * stamping each item's GroupPath before appending it. Each walk uses the group's existing view
 * model from GetInstance(group, false), and a group without one is skipped together with its whole
 * subtree. There are three walks: plain variables, members of structured variables, and alarms.
 * Items are modified in place, and nothing here clears the target collection, so results add to
 * whatever it already holds.
 */
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.VariableBrowser.Helper
{
    public static class GetGoupStructVariables
    {
        public static void GetAllChildGroupsVariable(BufferedObservableCollection<VariableViewModel> children, VariableGroup variableGroup)
        {
            var vm = VariableGroupViewModel.GetInstance(variableGroup, false);

            if (vm == null)
                return;

            foreach (VariableViewModel item in vm.Children)
            {
                // Struct entries are left out so that only ordinary variables appear in this list.
                if (item.IsStruct)
                    continue;
                item.GroupPath = vm.VariablerGroup.AbsolutePath;
                children.Add(item);
            }
            foreach (var item in variableGroup.ChildGroups)
            {
                // Structured variables are themselves groups, so skipping them here keeps their
                // members out of the plain list.
                if (item is StructVariable)
                    continue;
                GetAllChildGroupsVariable(children, item);
            }
        }

        public static void GetAllChildGroupsStructVariable(BufferedObservableCollection<VariableViewModel> children, VariableGroup variableGroup)
        {
            var vm = VariableGroupViewModel.GetInstance(variableGroup, false);

            if (vm == null)
                return;

            foreach (VariableViewModel item in vm.Children)
            {
                //！=null是结构体本身，Variable.ParentGroup是结构化变量
                if (item.StructVariable != null || item.Variable == null || !(item.Variable.ParentGroup is StructVariable))
                    continue;
                // Short paths such as the root keep their own path; otherwise the ".Name" suffix
                // is removed, e.g. "Var.G1.S1" with Name "S1" gives length 9-2-1=6 and so
                // "Var.G1", the struct's parent group.
                if (vm.VariablerGroup.AbsolutePath.Length <= "Var".Length)
                {
                    item.GroupPath = vm.VariablerGroup.AbsolutePath;
                }
                else
                {
                    item.GroupPath = vm.VariablerGroup.AbsolutePath.Substring(0, vm.VariablerGroup.AbsolutePath.Length - vm.VariablerGroup.Name.Length - 1);
                }
                // Members are shown qualified by their struct, e.g. struct "S1" with member "Temp"
                // displays as "S1.Temp".
                item.DisplayName = vm.VariablerGroup.Name + "." + item.Name;
                children.Add(item);
            }
            foreach (var item in variableGroup.ChildGroups)
            {
                // Both branches make the same call, so every non-null child group is visited,
                // whether structured or not.
                if (item is StructVariable)
                    GetAllChildGroupsStructVariable(children, item);
                else if (item != null)
                    GetAllChildGroupsStructVariable(children, item);
            }
        }

        public static void GetAllChildAlarmGroupsVariable(BufferedObservableCollection<AlarmViewModel> children, AlarmGroup alarmGroup)
        {
            var vm = AlarmGroupViewModel.GetInstance(alarmGroup, false);

            if (vm == null)
                return;

            foreach (AlarmViewModel item in vm.Children)
            {
                item.GroupPath = vm.AlarmGroup.AbsolutePath;
                children.Add(item);
            }
            foreach (var item in alarmGroup.ChildGroups)
            {
                // Null child groups are skipped.
                if (item == null)
                    continue;
                GetAllChildAlarmGroupsVariable(children, item);
            }
        }
    }
}
