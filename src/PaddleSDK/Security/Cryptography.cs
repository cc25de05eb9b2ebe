/*
 * Encrypts strings to bytes and back with Rijndael in CBC mode, deriving the key from a passphrase
 * on each call, and turns data into hex MD5 digests. EncryptData and DecryptData derive the key
 * the same way and share one static 16-byte vector, so ciphertext decrypts only with the
 * passphrase that encrypted it.
 */
using PaddleSDK.Extensions;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PaddleSDK.Security
{
    /// <summary>
    /// Cryptography helper.
    /// </summary>
    internal class Cryptography
    {
        /// <summary>
        /// Basic key size for encryption
        /// </summary>
        private const int keySize = 256;

        /// <summary>
        /// Initialization vector.
        /// </summary>
        private static readonly byte[] initVector = new byte[16];

        /// <summary>
        /// Encrypts the data.
        /// </summary>
        /// <param name="data">Data to be Encrypted</param>
        /// <param name="encryptionKey">Encryption key</param>
        /// <returns></returns>
        public static byte[] EncryptData(string data, string encryptionKey)
        {
            // DecryptData decodes its result with UTF-8, so text survives a round trip only when
            // this extension encodes the same way.
            byte[] dataBytes = data.GetBytes();
            // keySize / 8 gives 256 / 8 = 32 key bytes; with no salt, the same passphrase always
            // derives the same key, which is what lets DecryptData reverse EncryptData.
            byte[] keyBytes = new PasswordDeriveBytes(encryptionKey, null).GetBytes(keySize / 8);
            using (var mngr = new RijndaelManaged())
            {
                mngr.Mode = CipherMode.CBC;
                // The shared initVector must stay the same across both methods, or previously
                // encrypted data no longer decrypts.
                using (var encryptor = mngr.CreateEncryptor(keyBytes, initVector))
                {
                    using (var ms = new MemoryStream())
                    {
                        using (var stream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                        {
                            stream.Write(dataBytes, 0, dataBytes.Length);
                            // FlushFinalBlock writes the last padded block before the buffer is
                            // read; with the default padding, 20 input bytes come out as 32.
                            stream.FlushFinalBlock();
                            return ms.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the data.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="encryptionKey">Encryption key.</param>
        public static string DecryptData(byte[] data, string encryptionKey)
        {
            byte[] keyBytes = new PasswordDeriveBytes(encryptionKey, null).GetBytes(keySize / 8);
            using (var mngr = new RijndaelManaged())
            {
                mngr.Mode = CipherMode.CBC;
                using (var decryptor = mngr.CreateDecryptor(keyBytes, initVector))
                {
                    using (var ms = new MemoryStream(data))
                    {
                        using (var stream = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                        {
                            // Plaintext is never longer than its ciphertext, so data.Length bytes
                            // is enough room, and readBytes trims off the unused tail.
                            byte[] bytes = new byte[data.Length];
                            int readBytes = stream.Read(bytes, 0, bytes.Length);
                            return Encoding.UTF8.GetString(bytes, 0, readBytes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hashes the string.
        /// </summary>
        /// <param name="data">String.</param>
        public static string HashString(string data)
        {
            return HashData(data.GetBytes());
        }

        /// <summary>
        /// Hashes the data.
        /// </summary>
        /// <param name="data">Data.</param>
        /// https://msdn.microsoft.com/en-us/library/System.Security.Cryptography.HashAlgorithm(v=vs.110).aspx
        public static string HashData(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                // Returns the 16-byte MD5 digest as a hex string through the AsHexString
                // extension.
                return md5.ComputeHash(data).AsHexString();
            }
        }
    }
}
