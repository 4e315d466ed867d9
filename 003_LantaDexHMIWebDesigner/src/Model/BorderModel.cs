/*
 * Holds the four sides of a cell border as strings and reports whether no side is set.
 */
namespace LantaDex.HMI.WebDesigner.Model
{
    public class BorderModel
    {
        public string Left { get; set; }
        public string Right { get; set; }
        public string Top { get; set; }
        public string Bottom { get; set; }
        /// <summary>
        /// Returns true only when all four sides are null; an empty string counts as set.
        /// </summary>
        public bool IsNull()
        {
            if (Left != null) return false;
            if (Right != null) return false;
            if (Top != null) return false;
            if (Bottom != null) return false;
            return true;
        }
    }
}
