/*
 * Writes each byte as two lowercase hex digits in order, so { 0x0A, 0xFF } gives "0aff".
 */
using System.Text;

namespace PaddleSDK.Extensions
{
    internal static class ByteArrayExtensions
    {
        public static string AsHexString(this byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                hex.Append(b.ToString("x2"));
            }
            return hex.ToString();
        }
    }
}
