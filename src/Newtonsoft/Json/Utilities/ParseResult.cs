/*
 * Lists parse outcomes: none, success, overflow, or invalid input.
 */
namespace Newtonsoft.Json.Utilities
{
    internal enum ParseResult
    {
        None,
        Success,
        Overflow,
        Invalid
    }
}
