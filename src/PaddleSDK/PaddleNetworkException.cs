/*
 * A network failure of the SDK, with a PaddleNetworkErrorCodes value fixed at construction.
 */
namespace PaddleSDK
{
    public class PaddleNetworkException : PaddleException
    {
        public PaddleNetworkErrorCodes ErrorCode { get; private set; }

        public PaddleNetworkException(string message, PaddleNetworkErrorCodes errorCode) : base(message)
        {
            this.ErrorCode = errorCode;
        }
    }
}
