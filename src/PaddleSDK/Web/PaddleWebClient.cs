/*
 * The framework WebClient, offered to the SDK as IWebClient with nothing added.
 */
using System.Net;

namespace PaddleSDK.Web
{
    internal class PaddleWebClient : WebClient, IWebClient
    {
    }
}
