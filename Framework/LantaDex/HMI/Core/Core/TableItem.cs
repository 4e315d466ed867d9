namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// A table of a database access configured in the project.
    /// </summary>
    public class TableItem
    {
        public string TableName { get; set; }

        /// <summary>
        /// The name of the database access the table belongs to.
        /// </summary>
        public string TableDescription { get; set; }
    }
}
