/*
 * Lists the four outcomes an API call can report, with Ok as zero.
 */
namespace PaddleSDK.Api
{
    enum ApiResult
    {
        Ok = 0,
        Error,
        Cancelled,
        Exception
    }
}
