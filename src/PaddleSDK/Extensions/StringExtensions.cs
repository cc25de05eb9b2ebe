/*
 * Blank means null, empty or whitespace only; GetBytes encodes as UTF-8, where "é" takes two
 * bytes.
 */
using System.Text;

namespace PaddleSDK.Extensions
{
    internal static class StringExtensions
    {
        public static bool IsNullOrBlank(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static byte[] GetBytes(this string value)
        {
            return Encoding.UTF8.GetBytes(value);
        }
    }
}
