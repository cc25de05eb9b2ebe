/*
 * Declares an XML declaration node: a read-only Version plus settable Encoding and Standalone.
 */
using System;
using System.Text;

namespace Newtonsoft.Json.Converters
{
    internal interface IXmlDeclaration : IXmlNode
    {
        string Version { get; }
        string Encoding { get; set; }
        string Standalone { get; set; }

    } // IXmlDeclaration
}
