/*
 * Declares the API layer: asynchronous general and checkout requests that hand an ApiResponse<T>
 * to a continuation, order polling by transaction id, matching response processors, and the last
 * error message.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using PaddleSDK.Product;

namespace PaddleSDK.Api
{
    interface IPaddleApi
    {
        String LastErrorMessage { get; }
        void MakeApiRequestAsync<T>(String endpoint, NameValueCollection apiParams, Action<ApiResponse<T>> continuation);
        void MakeCheckoutApiRequestAsync<T>(String endpoint, NameValueCollection apiParams, Action<ApiResponse<T>> continuation);
        
        // Run this on a background thread
        String PollForOrder(String transactionId);

        /// <summary>
        /// Each processor takes the raw result string and the continuation, and also returns the
        /// parsed response.
        /// </summary>
        ApiResponse<T> ProcessApiResponse<T>(String result, Action<ApiResponse<T>> continuation);
        ApiResponse<T> ProcessCheckoutApiResponse<T>(String result, Action<ApiResponse<T>> continuation);
    }
}
