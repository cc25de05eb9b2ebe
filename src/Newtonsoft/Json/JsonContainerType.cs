/*
 * Numbers the JSON container kinds, with None as the zero default.
 */
namespace Newtonsoft.Json
{
    internal enum JsonContainerType
    {
        None = 0,
        Object = 1,
        Array = 2,
        Constructor = 3,
    }
}
