namespace PaddleSDK.Api
{
    /// <summary>
    /// The outcome of a request, its body read into T, and for a refusal the error code and message.
    /// </summary>
    internal class ApiResponse<T>
    {
        public ApiResult Result { get; set; }
        public T Response { get; set; }
        public ApiErrorCode ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
