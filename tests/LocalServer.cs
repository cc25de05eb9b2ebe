/*
 * Runs an HttpListener on a free loopback port that records each request's body and headers and
 * gives every request the same status and reply. Tests set StatusCode and Reply before sending,
 * and can reset Answer to hold replies back. Redirect points ServiceLocator's IWebClient at this
 * server through LocalWebClient. Dispose closes the listener and registers PaddleWebClient as the
 * IWebClient again.
 */
using PaddleSDK.Util.ServiceLocator;
using PaddleSDK.Web;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PaddleSDK.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that keeps what it is sent and answers every request alike.
    /// </summary>
    internal sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string Url { get; private set; }
        public int StatusCode { get; set; } = 200;
        public string Reply { get; set; } = string.Empty;
        public List<string> Bodies { get; } = new List<string>();
        public NameValueCollection LastHeaders { get; private set; }

        /// <summary>
        /// Released once the handlers of each upload that LocalWebClient made have run.
        /// </summary>
        public SemaphoreSlim Completed { get; } = new SemaphoreSlim(0);

        /// <summary>
        /// While reset, each answer waits until it is set again.
        /// </summary>
        public ManualResetEventSlim Answer { get; } = new ManualResetEventSlim(true);

        public LocalServer()
        {
            this.Url = "http://127.0.0.1:" + FreePort() + "/";
            // HttpListener requires the prefix to end with a slash, which Url does.
            this.listener.Prefixes.Add(this.Url);
            this.listener.Start();
            this.listener.BeginGetContext(this.Serve, null);
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system pick an unused port, which is read back and then
            // released.
            TcpListener socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        /// <summary>
        /// Has ServiceLocator hand out web clients that send every request here.
        /// </summary>
        public LocalServer Redirect()
        {
            // Each resolution creates a new LocalWebClient tied to this server, registered under
            // the name "local".
            ServiceLocator.Locator.Container.Configure(c => c.For<IWebClient>().Use("local", context => new LocalWebClient(this)));
            return this;
        }

        public void Dispose()
        {
            this.listener.Close();
            // The locator's configuration is global, so without this line later tests would keep
            // posting here.
            ServiceLocator.Locator.Container.Configure(c => c.For<IWebClient>().Use<PaddleWebClient>());
        }

        private void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = this.listener.EndGetContext(result);
                // The next request is accepted before this one is handled, so a held answer does
                // not block later requests. For the same reason, Bodies is locked below, because
                // several requests can be served on different threads.
                this.listener.BeginGetContext(this.Serve, null);
            }
            catch (Exception)
            {
                // Once the listener is closed, EndGetContext throws, and returning here ends the
                // accept loop.
                return;
            }

            using (StreamReader reader = new StreamReader(context.Request.InputStream))
            {
                lock (this.Bodies)
                {
                    this.Bodies.Add(reader.ReadToEnd());
                }
            }
            this.LastHeaders = context.Request.Headers;
            // The body and headers are recorded before this wait, so a test can see the request
            // even while its answer is held.
            this.Answer.Wait();
            byte[] reply = Encoding.UTF8.GetBytes(this.Reply);
            context.Response.StatusCode = this.StatusCode;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
