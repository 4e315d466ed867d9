namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    /// <summary>
    /// Members have no explicit values, so they number 0 to 5 in declared order.
    /// </summary>
    public enum ProjectConfigPage
    {
        RunUi,
        HmiUi,
        NetworkUi,
        WebApiUi,
        WebHmiUi,
        GlobalStyleUI,
        Other,
        // The start page tabs, as the designer names them when it asks for a start page.
        HMIStartPageConfig = HmiUi,
        WebHMIStartPageConfig = WebHmiUi
    }
}
