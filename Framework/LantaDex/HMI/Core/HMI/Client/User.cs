namespace LantaDex.HMI.Core.HMI.Client
{
    /// <summary>
    /// A user of the running project.
    /// </summary>
    public class User
    {
        public string Name { get; set; }

        public int UserLevel { get; set; }

        /// <summary>
        /// Name of the user's <see cref="UserTypeInfo"/>.
        /// </summary>
        public string UserTypeName { get; set; }
    }
}
