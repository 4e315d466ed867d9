/*
 * File name preprocessor that strips a fixed prefix from a name when the name begins with it.
 * Other names are returned unchanged.
 */
namespace LantaDex.ReportComponent.Zip
{
    public class BeginsWithNamePreprocessor : IFileNamePreprocessor
    {
        string m_strStartToRemove;

        public BeginsWithNamePreprocessor(string startToRemove)
        {
            m_strStartToRemove = startToRemove;
        }

        #region IFileNamePreprocessor 成员

        /// <summary>
        /// With the prefix "dir/", "dir/a.txt" becomes "a.txt" and "b.txt" stays "b.txt". A null
        /// prefix leaves every name as it is. StartsWith(string) compares using the current
        /// culture.
        /// </summary>
        public string PreprocessName(string fullName)
        {
            string result = fullName;

            if (m_strStartToRemove != null &&
                fullName.StartsWith(m_strStartToRemove))
            {
                result = fullName.Remove(0, m_strStartToRemove.Length);
            }

            return result;
        }

        #endregion
    }
}
