/*
 * Lists project operations such as open, create, close with or without save, and run, plus an
 * event handler signature.
 */
namespace LantaDex.RTDB.Config.StartPage.Model
{
    public enum Operate
    {
        OpenProject,
        CreateProject,
        CloseProjectNeedSave,
        CloseProjectWithoutSave,
        RunProject,
        OpenCreateProject,
        DeleteLatestProject,
        DeleteAllLatestProject,
        OpenStartProject
    }

    public delegate void OperateProjectEventHandler(object sender, OperateProjectEventArgs e);
}
