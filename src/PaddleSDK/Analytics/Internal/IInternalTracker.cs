using System;
using System.Collections.Generic;

namespace PaddleSDK.Analytics.Internal
{
    /// <summary>
    /// Start and Stop bracket event processing. metadata defaults to null, so implementations must
    /// handle events that carry only a name.
    /// </summary>
    interface IInternalTracker
    {
        /// <summary>
        /// Start listening for events and processing events in the foreground.
        /// </summary>
        void Start();
        /// <summary>
        /// Stop listening for events and processing events in the background.
        /// </summary>
        void Stop();
        /// <summary>
        /// Add an event to the list of events to be processed.
        /// </summary>
        /// <param name="name">The name or type of the event.</param>
        /// <param name="metadata">Optional custom metadata.</param>
        void AddEvent(String name, Dictionary<String, String> metadata = null);
    }
}
