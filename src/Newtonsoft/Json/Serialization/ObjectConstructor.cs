namespace Newtonsoft.Json.Serialization
{
    /// <summary>
    /// A method called when initializing a new instance of the type.
    /// </summary>
    /// <typeparam name="T">The type to create.</typeparam>
    public delegate object ObjectConstructor<T>(params object[] args);
}
