/*
 * Declares a TLS version test that runs against a given URL.
 */
namespace PaddleSDK.Web
{
    interface ITlsChecker
    {
        void TestForTLSVersion(string url);
    }
}
