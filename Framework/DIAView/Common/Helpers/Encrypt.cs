using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The AES cipher that project files and user scripts round-trip through: text in, Base64 out.
    /// The key and the IV are derived from the given strings; empty strings select the project-file key.
    /// </summary>
    public class Encrypt : IDisposable
    {
        // The key material of project files (an empty key or IV).
        private const string ProjectFileKey = "SCADA.RTDB.Project";
        private const string ProjectFileIV = "SCADA.RTDB.ProjectIV";

        private readonly Aes _aes = Aes.Create();

        /// <summary>
        /// Encrypts the text (UTF-8) and returns it as Base64.
        /// </summary>
        public string EncryptString(string text, string key, string iv)
        {
            SetKey(key, iv);
            using (var encryptor = _aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Decrypts Base64 text made by <see cref="EncryptString"/> with the same key and IV.
        /// Throws (FormatException, CryptographicException) when the text is not such a cipher text.
        /// </summary>
        public string DecryptString(string text, string key, string iv)
        {
            SetKey(key, iv);
            byte[] cipher = Convert.FromBase64String(text);
            using (var decryptor = _aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private void SetKey(string key, string iv)
        {
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                _aes.Mode = CipherMode.CBC;
                _aes.Padding = PaddingMode.PKCS7;
                _aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? ProjectFileKey : key));
                _aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(string.IsNullOrEmpty(iv) ? ProjectFileIV : iv));
            }
        }

        /// <summary>
        /// Releases the cipher.
        /// </summary>
        public void Dispose()
        {
            _aes.Dispose();
        }
    }
}
