/*
 * Checks how ITlsChecker reports a failed probe: when nothing listens at the address, the
 * connection failure becomes a PaddleNetworkException with TlsVersionNotSupported, while an HTTP
 * error status from a reachable server, here 403, comes out as the underlying WebException.
 */
using PaddleSDK.Util.ServiceLocator;
using PaddleSDK.Web;
using System.Net;
using Xunit;

namespace PaddleSDK.Tests
{
    public class TlsTests
    {
        [Fact]
        public void FailedConnectionMeansNoTls12WhileAForbiddenAnswerGoesUp()
        {
            ITlsChecker tls = ServiceLocator.Locator.GetInstance<ITlsChecker>();

            PaddleNetworkException closed = Assert.Throws<PaddleNetworkException>(
                () => tls.TestForTLSVersion("http://127.0.0.1:" + LocalServer.FreePort() + "/"));
            Assert.Equal(PaddleNetworkErrorCodes.TlsVersionNotSupported, closed.ErrorCode);

            using (LocalServer server = new LocalServer())
            {
                server.StatusCode = 403;
                WebException forbidden = Assert.Throws<WebException>(() => tls.TestForTLSVersion(server.Url));
                Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)forbidden.Response).StatusCode);
            }
        }
    }
}
