using DIAView.ElectronicSignature.Model;

namespace DIAView.ElectronicSignature.Repository
{
    /// <summary>
    /// Where a project's signing comments are kept.
    /// </summary>
    public interface ISignCommentRepository
    {
        /// <summary>
        /// Reads the comments (none when nothing was saved).
        /// </summary>
        SignCommentData Load();

        /// <summary>
        /// Writes the comments.
        /// </summary>
        void Save(SignCommentData data);
    }
}
