namespace LantaDex.HMI.Core.HMI.Core.CustomType
{
    /// <summary>
    /// The security areas of an element (comma-separated), as the property grid edits them.
    /// </summary>
    public class HMISecurityArea
    {
        public HMISecurityArea()
        {
        }

        public HMISecurityArea(string areas)
        {
            Areas = areas;
        }

        /// <summary>
        /// The areas, comma-separated ("A1,A2").
        /// </summary>
        public string Areas { get; set; }

        public override string ToString()
        {
            return Areas;
        }
    }
}
