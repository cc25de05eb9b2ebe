/*
 * Posts forms asynchronously through a located IWebClient and turns each reply into an
 * ApiResponse. Both request methods share PostAsync and differ only in the reader: the licensing
 * reader unwraps success, response and error, while the checkout reader deserializes the whole
 * body. Every outcome reaches the continuation once, and failures also leave their message in
 * LastErrorMessage. PollForOrder instead reads a poll URL synchronously and returns the raw text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PaddleSDK.Util;
using PaddleSDK.Util.ServiceLocator;
using PaddleSDK.Web;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace PaddleSDK.Api
{
    /// <summary>
    /// Posts forms to the licensing and checkout APIs and reads their answers. The licensing API
    /// wraps its answer in {"success", "response" or "error"}; the checkout API sends the body alone.
    /// </summary>
    internal class PaddleApi : IPaddleApi
    {
        /// <summary>
        /// Holds the latest failure's message; a later success does not clear it.
        /// </summary>
        public string LastErrorMessage { get; private set; }

        public void MakeApiRequestAsync<T>(string endpoint, NameValueCollection apiParams, Action<ApiResponse<T>> continuation)
        {
            this.PostAsync(endpoint, apiParams, continuation, this.ProcessApiResponse<T>);
        }

        public void MakeCheckoutApiRequestAsync<T>(string endpoint, NameValueCollection apiParams, Action<ApiResponse<T>> continuation)
        {
            this.PostAsync(endpoint, apiParams, continuation, this.ProcessCheckoutApiResponse<T>);
        }

        public string PollForOrder(string transactionId)
        {
            try
            {
                IWebClient client = ServiceLocator.Locator.GetInstance<IWebClient>();
                // Blocks until the body is read. A WebException gives null and saves its message,
                // while other exceptions reach the caller.
                using (StreamReader reader = new StreamReader(client.OpenRead(UrlManager.Instance.GetCheckoutCompleterPollUrl(transactionId))))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                this.LastErrorMessage = ex.Message;
                return null;
            }
        }

        public ApiResponse<T> ProcessApiResponse<T>(string result, Action<ApiResponse<T>> continuation)
        {
            return this.Read(continuation, () =>
            {
                JObject json = JObject.Parse(result);
                // Only a true success gives Ok. Otherwise the body must carry error; if error is
                // missing the read throws, and Read reports that as an Exception result.
                if (json.Value<bool>("success"))
                {
                    return new ApiResponse<T> { Result = ApiResult.Ok, Response = json["response"].ToObject<T>() };
                }

                JToken error = json["error"];
                return new ApiResponse<T>
                {
                    Result = ApiResult.Error,
                    ErrorCode = (ApiErrorCode)error.Value<int>("code"),
                    ErrorMessage = error.Value<string>("message")
                };
            });
        }

        public ApiResponse<T> ProcessCheckoutApiResponse<T>(string result, Action<ApiResponse<T>> continuation)
        {
            return this.Read(continuation, () => new ApiResponse<T> { Result = ApiResult.Ok, Response = JsonConvert.DeserializeObject<T>(result) });
        }

        private ApiResponse<T> Read<T>(Action<ApiResponse<T>> continuation, Func<ApiResponse<T>> read)
        {
            ApiResponse<T> response;
            try
            {
                response = read();
            }
            catch (Exception ex)
            {
                // Text that is not the expected JSON, or is missing its parts.
                response = new ApiResponse<T> { Result = ApiResult.Exception, ErrorMessage = ex.Message };
            }

            if (response.Result != ApiResult.Ok)
            {
                this.LastErrorMessage = response.ErrorMessage;
            }
            // The continuation runs outside the try, so an exception it throws reaches the caller
            // rather than becoming an Exception result.
            continuation?.Invoke(response);
            return response;
        }

        private void PostAsync<T>(string endpoint, NameValueCollection apiParams, Action<ApiResponse<T>> continuation, Func<string, Action<ApiResponse<T>>, ApiResponse<T>> process)
        {
            IWebClient client = ServiceLocator.Locator.GetInstance<IWebClient>();
            client.UploadValuesCompleted += delegate (object s, UploadValuesCompletedEventArgs e)
            {
                if (e.Cancelled)
                {
                    continuation?.Invoke(new ApiResponse<T> { Result = ApiResult.Cancelled });
                }
                else if (e.Error != null)
                {
                    this.LastErrorMessage = e.Error.Message;
                    continuation?.Invoke(new ApiResponse<T> { Result = ApiResult.Exception, ErrorMessage = e.Error.Message });
                }
                else
                {
                    // Replies are read as UTF-8. The reader invokes the continuation itself, so
                    // its return value is not needed here.
                    process(Encoding.UTF8.GetString(e.Result), continuation);
                }
            };
            // An endpoint that is not an absolute URI makes the Uri constructor throw to the
            // caller before anything is sent, and the continuation never runs.
            client.UploadValuesAsync(new Uri(endpoint), "POST", apiParams, null);
        }
    }
}
