namespace Newtonsoft.Json.Linq
{
    /// <summary>
    /// Specifies how duplicate property names are handled when loading JSON.
    /// </summary>
    public enum DuplicatePropertyNameHandling
    {
        /// <summary>
        /// Replace the existing value when there is a duplicate property.
        /// </summary>
        Replace = 0,
        /// <summary>
        /// Ignore the new value when there is a duplicate property.
        /// </summary>
        Ignore = 1,
        /// <summary>
        /// Throw a <see cref="JsonException"/> when there is a duplicate property.
        /// </summary>
        Error = 2
    }
}
