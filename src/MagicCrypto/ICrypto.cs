namespace MagicCrypto
{
    /// <summary>
    /// Crypto interface.
    /// </summary>
    public interface ICrypto
    {
        /// <summary>
        /// Encrypts a string with AES using the supplied shared secret.
        /// </summary>
        string EncryptStringAES(string plainText, string sharedSecret);

        /// <summary>
        /// Decrypts a string with AES using the supplied shared secret.
        /// </summary>
        string DecryptStringAES(string cipherText, string sharedSecret);
    }
}
