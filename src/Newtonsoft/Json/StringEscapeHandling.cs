namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies how strings are escaped when writing JSON text.
    /// </summary>
    public enum StringEscapeHandling
    {
        /// <summary>
        /// Only control characters (e.g. newline) are escaped.
        /// </summary>
        Default = 0,
        /// <summary>
        /// All non-ASCII and control characters (e.g. newline) are escaped.
        /// </summary>
        EscapeNonAscii = 1,
        /// <summary>
        /// HTML (<c>&lt;</c>, <c>&gt;</c>, <c>&amp;</c>, <c>&apos;</c>, <c>&quot;</c>) and control characters (e.g. newline) are escaped.
        /// </summary>
        EscapeHtml = 2
    }
}
