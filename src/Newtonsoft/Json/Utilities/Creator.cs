/*
 * Declares a parameterless generic delegate that produces a T value.
 */
namespace Newtonsoft.Json.Utilities
{
    internal delegate T Creator<T>();
}
