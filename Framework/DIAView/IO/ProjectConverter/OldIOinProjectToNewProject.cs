// Stand-in for the IO library's converter of the IO settings of old projects: the old IO format
// belongs to the IO library, which is not in the repository, so nothing is read or converted here.
namespace DIAView.IO.ProjectConverter
{
    /// <summary>
    /// Converts the IO settings an old project keeps in its folder to the project's IO part.
    /// </summary>
    public class OldIOinProjectToNewProject
    {
        private readonly string _projectDirectory;

        public OldIOinProjectToNewProject(string projectDirectory)
        {
            _projectDirectory = projectDirectory;
        }

        /// <summary>
        /// Converts the old settings; the number of devices converted (none: the old format is
        /// not known here).
        /// </summary>
        public int Convert()
        {
            DIAView.Common.Log.Logger.Info("No old IO settings converted in " + _projectDirectory);
            return 0;
        }
    }
}
