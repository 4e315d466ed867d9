namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// Forgets the configuration screens' view models kept per object, when a project closes (the
    /// next project's objects get new ones).
    /// </summary>
    public static class ClearStaticInstance
    {
        public static void ExcuteClear()
        {
            Operation.ViewModel.OperationVariableGroupViewModel.ClearStaticInstance();
            Variable.ViewModel.VariableGroupViewModel.ClearStaticInstance();
            Variable.ViewModel.VariableParamSettingViewModel.ClearStaticInstance();
            GlobalScript.ViewModel.ScriptModuleViewModel.ClearStaticInstance();
            DatabaseAccess.ViewModel.DbAccessGroupViewModel.ClearStaticInstance();
            HistoryVariable.ViewModel.HistoryVariableGroupViewModel.ClearStaticInstance();
            VarRecord.ViewModel.VarRecordGroupViewModel.ClearStaticInstance();
            HistGroupsStorage.ViewModel.HistStorageGroupViewModel.ClearStaticInstance();
            RtspVideo.ViewModel.RtspVideoSourceViewMode.ClearStaticInstance();
            Recipe.ViewModel.RecipeViewModel.ClearStaticInstance();
            UserAuthority.ViewModel.UserGroupViewModel.ClearStaticInstance();
            UserAuthority.ViewModel.SecurityAreaGroupViewModel.ClearStaticInstance();
            UserAuthority.ViewModel.UserTypeGroupViewModel.ClearStaticInstance();
            UserScripts.ViewModel.TimerUserScriptGroupViewModel.ClearStaticInstance();
            UserScripts.ViewModel.EventUserScriptGroupViewModel.ClearStaticInstance();
        }
    }
}
