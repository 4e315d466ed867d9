namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// An element's name as the property grid edits it (a change of it is a rename).
    /// </summary>
    public class HMIName
    {
        public HMIName()
        {
        }

        public HMIName(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
