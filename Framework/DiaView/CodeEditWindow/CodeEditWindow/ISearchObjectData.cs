namespace DiaView.CodeEditWindow.CodeEditWindow
{
    /// <summary>
    /// Finds, for the script editor, the text of a function a script names and the places that use it.
    /// </summary>
    public interface ISearchObjectData
    {
        /// <summary>
        /// The text of the named function; null when there is none.
        /// </summary>
        string GetCodeDefine(string objectName);

        /// <summary>
        /// Where the named function is used.
        /// </summary>
        string[] GetCodeUsages(string objectName);
    }
}
