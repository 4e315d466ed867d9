using System;
using System.Security.Cryptography;
using System.Text;

namespace DIAView.Common.Helpers.GlobalScriptHelpers
{
    /// <summary>
    /// What the password window of a global-script module asks for.
    /// </summary>
    public enum PwdType
    {
        NeedPassword,
        NeedNewPassword,
        AskPassword,
        OpenModuleCheckPwd
    }

    /// <summary>
    /// The stored form of a module password: empty (none), a hash of the password, or the lock mark (the module
    /// can't be opened any more).
    /// </summary>
    public static class PwdHelper
    {
        private const string HashPrefix = "SHA256:";
        private const string LockPrefix = "LOCKED:";

        /// <summary>
        /// The stored form of "no password".
        /// </summary>
        public static string GetUnencrypted()
        {
            return string.Empty;
        }

        /// <summary>
        /// The stored form of a locked module.
        /// </summary>
        public static string GetLockedEncrypt()
        {
            return LockPrefix + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// True when the stored password protects the module (a password or the lock).
        /// </summary>
        public static bool IsEncrypted(string stored)
        {
            return !string.IsNullOrEmpty(stored);
        }

        /// <summary>
        /// True when the module is locked.
        /// </summary>
        public static bool IsLocked(string stored)
        {
            return stored != null && stored.StartsWith(LockPrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// True when the text is already a stored form (not a password typed by the user).
        /// </summary>
        public static bool IsStoredForm(string text)
        {
            return string.IsNullOrEmpty(text) || text.StartsWith(HashPrefix, StringComparison.Ordinal) || IsLocked(text);
        }

        /// <summary>
        /// The stored form of a password.
        /// </summary>
        public static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                return HashPrefix + Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)));
            }
        }
    }
}
