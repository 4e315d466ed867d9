namespace DIAView.Common.Interface
{
    /// <summary>
    /// A variable of the running project.
    /// </summary>
    public interface IVariable : IObject
    {
        /// <summary>
        /// The variable's value.
        /// </summary>
        object Value { get; set; }
    }
}
