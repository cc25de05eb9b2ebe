using PaddleSDK.Web;
using System;
using System.Net;

namespace PaddleSDK.Tests
{
    /// <summary>
    /// A web client that sends each request to a LocalServer instead of the address it is given.
    /// </summary>
    internal class LocalWebClient : WebClient, IWebClient
    {
        private readonly LocalServer server;

        public LocalWebClient(LocalServer server)
        {
            this.server = server;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            return base.GetWebRequest(new Uri(new Uri(this.server.Url), address.PathAndQuery));
        }

        protected override void OnUploadStringCompleted(UploadStringCompletedEventArgs e)
        {
            base.OnUploadStringCompleted(e);
            this.server.Completed.Release();
        }
    }
}
