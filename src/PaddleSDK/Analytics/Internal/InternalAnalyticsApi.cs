/*
 * Posts an analytics payload as JSON to a fixed stream endpoint through a located web client, and
 * reports the outcome to a callback. A call counts as successful only when no error came back and
 * the reply is a JSON object whose "Status" value is "OK".
 */
using Newtonsoft.Json;
using PaddleSDK.Util.ServiceLocator;
using PaddleSDK.Web;
using System;
using System.Collections.Generic;
using System.Net;

namespace PaddleSDK.Analytics.Internal
{
    internal class InternalAnalyticsApi : IAnalyticsApi
    {
        private const string ETL_API_URL = "https://data.paddle.com/streams/records";
        private const string ETL_API_KEY_VARNAME = "YOUR_ETL_API_KEY";

        public bool IsSuccessfulResponse(string data, string error)
        {
            if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(data))
            {
                return false;
            }

            Dictionary<string, string> responseData = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);
            // A reply without a "Status" key throws KeyNotFoundException here; when called from
            // the upload handler below, that becomes false.
            return responseData?.Keys.Count > 0 && responseData["Status"].Equals("OK");
        }

        public void SendEventPayload(string data, Action<bool> continuation)
        {
            IWebClient client = ServiceLocator.Locator.GetInstance<IWebClient>();
            client.Headers["x-api-key"] = InternalAnalyticsApi.ETL_API_KEY_VARNAME;
            client.Headers["Content-Type"] = "application/json";
            // Any exception while reading the result becomes false, including the one the event
            // args raise when Error is set.
            client.UploadStringCompleted += delegate (object s, UploadStringCompletedEventArgs e)
            {
                try
                {
                    continuation(IsSuccessfulResponse(e?.Result, e.Error?.Message));
                }
                catch (Exception)
                {
                    continuation(false);
                }
            };
            client.UploadStringAsync(new Uri(InternalAnalyticsApi.ETL_API_URL), data);
        }
    }
}
