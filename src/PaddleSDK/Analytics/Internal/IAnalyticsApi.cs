using System;

namespace PaddleSDK.Analytics.Internal
{
    /// <summary>
    /// Transport for analytics payloads. Success comes back only through the callback, and
    /// IsSuccessfulResponse judges it from both the response body and the error string.
    /// </summary>
    interface IAnalyticsApi
    {
        /// <summary>
        /// Send an event payload to the analytics server.
        /// </summary>
        /// <param name="data">The event payload to send.</param>
        /// <param name="continuation">A callback to invoke on completion. Gets whether the event was sent successfully.</param>
        void SendEventPayload(String data, Action<bool> continuation);
        /// <summary>
        /// Determine if an analytics server response indicates success.
        /// </summary>
        /// <param name="data">The data of the response.</param>
        /// <param name="error">The error of the response.</param>
        /// <returns>If the response is successful.</returns>
        bool IsSuccessfulResponse(String data, String error);
    }
}
