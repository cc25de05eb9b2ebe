using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Authentication;
using System.Linq.Expressions;

namespace PaddleSDK.Web
{
    internal class Tls : ITlsChecker
    {
        public const SslProtocols _Tls12 = SslProtocols.Tls12;
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        public void TestForTLSVersion(string url)
        {
            try
            {
                // Replaces the process-wide protocol setting with TLS 1.2 only, which affects
                // every later request in the process.
                ServicePointManager.SecurityProtocol = Tls12;
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(url);
                using (Stream stream = webReq.GetResponse().GetResponseStream())
                {
                    var _protocol = ExtractSslProtocol(stream);
                    // The flag values are Ssl2 12, Ssl3 48 and Tls 192, which OR to 252. Only TLS
                    // 1.0 or older falls at or below it, while Tls11 (768) and Tls12 (3072) pass.
                    if (_protocol <= (SslProtocols.Ssl2 | SslProtocols.Ssl3 | SslProtocols.Tls))
                    {
                        throw new PaddleNetworkException("Please enable TLS 1.2 on this machine.", PaddleNetworkErrorCodes.TlsVersionNotSupported);
                    }
                }
            }
            catch (NotSupportedException)
            {
                // Raised when the TLS 1.2 setting or the URL scheme is unsupported.
                throw new PaddleNetworkException("Please enable TLS 1.2 on this machine.", PaddleNetworkErrorCodes.TlsVersionNotSupported);
            }
            catch (WebException ex)
            {
                // A DNS failure with no response means no network, so the original exception is
                // kept.
                if (ex.Response == null && ex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    // The network is not working, rethrow the exception to be dealt with further up the chain
                    throw;
                }
                // same as above. if the Response is not null then we can see the status code
                if (ex.Response != null)
                {
                    if (ex.Response is HttpWebResponse webResponse && webResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        // They're using a WAF which returns forbidden when they're using a low level. Do not support TLS 1.2
                        throw;
                    }
                }
                // Every other WebException, such as a timeout or a handshake failure, is reported
                // as missing TLS 1.2.
                throw new PaddleNetworkException("Please enable TLS 1.2 on this machine.", PaddleNetworkErrorCodes.TlsVersionNotSupported);
            }
        }

        /// <summary>
        /// Reads private members of the .NET Framework HTTP stack by name. If a member by one of
        /// these names is absent, GetField or GetProperty returns null and the next call throws
        /// NullReferenceException, which neither catch clause in TestForTLSVersion handles.
        /// </summary>
        private static SslProtocols ExtractSslProtocol(Stream stream)
        {
            /////
            // This code retrieves a ConnectStream from the Stream
            // which contains member variables that we wish to retreive.
            var streamType = stream.GetType();
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
            var connectionField = streamType.GetField("m_Connection", flags);
            var connectionValue = connectionField.GetValue(stream);

            /////
            // This code retrieves a SecureNetworkStream from the ConnectStream
            // that contains the information we wish to access.
            var connectionType = connectionValue.GetType();
            var networkStreamProp = connectionType.GetProperty("NetworkStream", flags);
            var networkStreamValue = networkStreamProp.GetValue(connectionValue, null);

            /////
            // This code retrieves the TlsStream from the SecureNetworkStream
            // that we can use to read the SSL protocol.
            var networkStreamType = networkStreamValue.GetType();
            var workerField = networkStreamType.GetField("m_Worker", flags);
            var workerProp = workerField.GetValue(networkStreamValue);

            /////
            // http://referencesource.microsoft.com/#System/net/System/Net/TlsStream.cs,2d25f18bd4624008,references
            var streamInstance = workerProp.GetType();
            var protoProp = streamInstance.GetProperty("SslProtocol", flags);
            return (SslProtocols)protoProp.GetValue(workerProp, null);
        }
    }
}
