namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Resolves the tag of a report cell to its value.
    /// </summary>
    public interface ICellResolve
    {
        /// <summary>True when the cell was resolved.</summary>
        bool DoResolve(SerializeTemplate.CellInfo cell);
    }

    /// <summary>
    /// Reads a property of a record by name.
    /// </summary>
    public interface IPropertyAccessProvider
    {
        /// <summary>The value of the property of the record.</summary>
        object GetValue(object record, string propertyName);
    }

    /// <summary>
    /// Rewrites a file name before it is used.
    /// </summary>
    public interface IFileNamePreprocessor
    {
        string PreprocessName(string fullName);
    }
}
