namespace Newtonsoft.Json.Converters
{
    /// <summary>
    /// Base node contract of IXmlElement and IXmlDeclaration; the package keeps its own internal.
    /// </summary>
    internal interface IXmlNode
    {
    }
}
