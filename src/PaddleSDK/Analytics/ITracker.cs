using System;
using System.Collections.Generic;
using PaddleSDK.Product;

namespace PaddleSDK.Analytics
{
    /// <summary>
    /// AddEvent only queues. Delivery happens through ProcessEvents or internal timing while the
    /// tracker is open, and persistence happens only through Save. Set Product before saving, since
    /// it picks the log file the queue is written to.
    /// </summary>
    interface ITracker
    {
        /// <summary>
        /// If you want to track events or statistics tied to a product, you can attach one here.
        /// This also determines the event log file we save to disk.
        /// </summary>
        PaddleProduct Product { get; set; }
        /// <summary>
        /// Stop listening for application events and stop processing the event queue. Must call Open to resume listening for events.
        /// </summary>
        void Stop();
        /// <summary>
        /// Begin listening for application events and start processing the event queue. Events will not be processed unless the tracker is opened.
        /// </summary>
        void Open();
        /// <summary>
        /// Serialize the event queue to disk.
        /// </summary>
        void Save();
        /// <summary>
        /// Add an event to the event queue.
        /// </summary>
        /// <param name="action">The name of the event to track.</param>
        /// <param name="properties">Optional collection of properties to send along with the event.</param>
        void AddEvent(String action, Dictionary<String, String> properties = null);
        /// <summary>
        /// Force the event queue's event to be processed immediately.
        /// This can be called before Stop() to ensute delivery of all events.
        /// Otherwise this class handles processing timings internally.
        /// </summary>
        void ProcessEvents();
    }
}
