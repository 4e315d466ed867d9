using System;
using System.Security.Cryptography;
using System.Text;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The cipher that project files and user scripts are stored in: AES over the UTF-8 text,
    /// written as Base64. An empty key or IV stands for the suite's default one.
    /// </summary>
    public class Encrypt : IDisposable
    {
        private const string DefaultKey = "DIAView.Common.Helpers.Encrypt.Key";
        private const string DefaultIV = "DIAView.Common.Helpers.Encrypt.IV";

        private readonly Aes aes = Aes.Create();

        private void SetKey(string key, string iv)
        {
            using (SHA256 sha = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? DefaultKey : key));
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(string.IsNullOrEmpty(iv) ? DefaultIV : iv));
            }
        }

        /// <summary>
        /// Encrypts the text with the key and IV.
        /// </summary>
        public string EncryptString(string text, string key, string iv)
        {
            SetKey(key, iv);
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (ICryptoTransform transform = aes.CreateEncryptor())
            {
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// Decrypts text written by EncryptString with the same key and IV; throws when the text
        /// is not such a cipher text (e.g. plain text).
        /// </summary>
        public string DecryptString(string text, string key, string iv)
        {
            SetKey(key, iv);
            byte[] data = Convert.FromBase64String(text);
            using (ICryptoTransform transform = aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// Releases the cipher.
        /// </summary>
        public void Dispose()
        {
            aes.Dispose();
        }
    }
}
