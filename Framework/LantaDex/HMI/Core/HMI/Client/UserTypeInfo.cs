namespace LantaDex.HMI.Core.HMI.Client
{
    /// <summary>
    /// A user type (role) of the running project, with its level.
    /// </summary>
    public class UserTypeInfo
    {
        public string Name { get; set; }

        public int UserTypeLevel { get; set; }
    }
}
