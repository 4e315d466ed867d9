namespace DiaView.CodeEditCommon
{
    /// <summary>
    /// What a code tree or code editor is opened for.
    /// </summary>
    public enum ViewRight
    {
        Read,
        Select,
        Database,
        Expression,
        MyReferences,
        ViewMode
    }
}
