using System;
using System.Collections.Generic;
using PaddleSDK.Product;

namespace PaddleSDK.Analytics
{
    /// <summary>
    /// Opt-in, the enabled flag toggled by DisableTracking and EnableTracking, and the per-product
    /// start are separate switches. None of them sets another, so all three have to be in place
    /// before events are recorded.
    /// </summary>
    interface IAnalyticsHelper
    {
        /// <summary>
        /// Reflects EnableOptIn; while it is false, Track records nothing.
        /// </summary>
        bool IsOptedIn { get; }
        /// <summary>
        /// Begin listening for analytics events and save them to the local filesystem.
        /// </summary>
        /// <param name="product">The product we are tracking usage for.</param>
        void StartTrackingForProduct(PaddleProduct product);
        /// <summary>
        /// Track an event in the analytics pipeline.
        /// </summary>
        /// <param name="action">The event to track.</param>
        /// <param name="properties">Optional properties to track with the event.</param>
        void Track(String action, Dictionary<String, String> properties);
        /// <summary>
        /// Stop tracking events. Any previously recorded events will be sent to the server.
        /// </summary>
        void DisableTracking();
        /// <summary>
        /// Resume tracking events. This does not begin tracking events again, call StartTrackingForProduct to begin tracking.
        /// </summary>
        void EnableTracking();
        /// <summary>
        /// Indicate to the AnalyticsHelper that the user has opted in to using analytics.
        /// Not calling this method will cause no events to be tracked. It does not automatically start tracking events.
        /// </summary>
        void EnableOptIn();
        /// <summary>
        /// Display a dialog asking the user to opt in to sending analytics data.
        /// If the user has not opted in already, the dialog will show (if the product allows for this).
        /// </summary>
        void PresentOptInDialog();
    }
}
