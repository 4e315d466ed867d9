namespace DIAView.Common.Interface
{
    /// <summary>
    /// An object of the running project, reached by its path.
    /// </summary>
    public interface IObject
    {
        /// <summary>
        /// The object's path, e.g. "Var.Tank1.Level".
        /// </summary>
        string ObjectPath { get; set; }
    }
}
