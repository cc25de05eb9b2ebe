/*
 * Lists network error codes; TlsVersionNotSupported is the only one and has the value zero.
 */
namespace PaddleSDK
{
    public enum PaddleNetworkErrorCodes
    {
        TlsVersionNotSupported
    }
}
