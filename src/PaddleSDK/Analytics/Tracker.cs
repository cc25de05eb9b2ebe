/*
 * Sends a product's queued analytics events as a JSON array to a fixed tracking endpoint. Events
 * are queued only when the located IAnalyticsHelper reports opt-in or the action is one of two
 * whitelisted names; while the user is opted out, non-whitelisted events already queued stay
 * unsent. Sending requires that no debugger is attached and that the AnalyticsWriteKeys setting is
 * non-empty. failedAttempts drives a back-off: sending continues through 15 failures, the next
 * failure jumps the counter to 100, and each tick with queued events counts it down by one until
 * sending resumes.
 */
using Newtonsoft.Json;
using PaddleSDK.Analytics.Internal;
using PaddleSDK.Extensions;
using PaddleSDK.IO;
using PaddleSDK.Util.ServiceLocator;
using PaddleSDK.Web;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Timers;

namespace PaddleSDK.Analytics
{
    /// <summary>
    /// Queues product analytics events, mirrors the queue to a per-product ".pak" file and sends up
    /// to 100 events per timer tick. EventsList is touched from the timer thread and callers, so
    /// adding, taking a batch, removing and file writes hold one lock.
    /// </summary>
    internal class Tracker : ITracker
    {
        public Product.PaddleProduct Product { get; set; }
        public List<AnalyticsEvent> EventsList { get; private set; }
        /// <summary>
        /// Sends are allowed while this is at most 15; any higher value means a back-off is in
        /// progress.
        /// </summary>
        private int failedAttempts;
        private object access = new object();
        private List<string> whitelistedEvents;
        private Timer processTimer;

        public Tracker()
        {
            this.EventsList = new List<AnalyticsEvent>();
            this.failedAttempts = 0;
            // These two actions are queued and sent even without opt-in.
            this.whitelistedEvents = new List<string> { "PSDK.AmbiguousLicenseDestroyed", "PSDK.AmbiguousLicenseFound" };
            this.processTimer = new Timer();
            // 30000 ms, so the queue is flushed every 30 seconds; the timer starts in the
            // constructor, and Open starts it again after Stop.
            this.processTimer.Interval = 30000;
            this.processTimer.Elapsed += this.ProcessTimer_Elapsed;
            this.processTimer.AutoReset = true;
            this.processTimer.Start();
        }

        private void ProcessTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.ProcessEvents();
        }

        public void Stop()
        {
            this.processTimer.Stop();
            this.failedAttempts = 0;
        }

        public void Open()
        {
            this.processTimer.Start();
            // The queue file is read only when Product has a ProductId; otherwise Open just
            // restarts the timer.
            if (this.Product != null && !string.IsNullOrEmpty(this.Product.ProductId))
            {
                IFile file = ServiceLocator.Locator.Container.With<string>(this.Product.ProductId + ".pak").GetInstance<IFile>();

                if (file.Exists)
                {
                    try
                    {
                        // The list is replaced only after a successful load; a failed read reports
                        // an internal event and clears the list in the catch.
                        List<AnalyticsEvent> rawEvents = file.Load<List<AnalyticsEvent>>();
                        this.EventsList.Clear();
                        this.EventsList.AddRange(rawEvents);
                    }
                    catch (Exception)
                    {
                        Dictionary<string, string> metadata = new Dictionary<string, string>();
                        metadata.Add("file_path", file.FilePath);
                        ServiceLocator.Locator.GetInstance<IInternalTracker>().AddEvent("Analytics.file.error", metadata);
                        this.EventsList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// No latch is set on failure, so every failing save reports another Analytics.file.error
        /// event.
        /// </summary>
        public void Save()
        {
            if (this.Product != null && !string.IsNullOrEmpty(this.Product.ProductId))
            {
                IFile file = ServiceLocator.Locator.Container.With<string>(this.Product.ProductId + ".pak").GetInstance<IFile>();

                lock (this.access)
                {
                    try
                    {
                        file.Write(this.EventsList);
                    }
                    catch (Exception)
                    {
                        Dictionary<string, string> metadata = new Dictionary<string, string>();
                        metadata.Add("file_path", file.FilePath);
                        ServiceLocator.Locator.GetInstance<IInternalTracker>().AddEvent("Analytics.file.error", metadata);
                    }
                }
            }
        }

        public void AddEvent(string action, Dictionary<string, string> properties = null)
        {
            if (string.IsNullOrEmpty(action))
            {
                throw new PaddleException("Analytics was called with a null or blank event name");
            }

            bool shouldSave = false;

            // The event is built before the opt-in check, so it is created even when it is then
            // dropped.
            AnalyticsEvent analyticsEvent = new AnalyticsEvent(action, properties);
            IAnalyticsHelper helper = ServiceLocator.Locator.GetInstance<IAnalyticsHelper>();

            // An event that is neither opted in nor whitelisted is dropped without saving.
            if (helper.IsOptedIn)
            {
                lock (this.access)
                {
                    this.EventsList.Add(analyticsEvent);
                }
                shouldSave = true;
            }
            else if (this.whitelistedEvents.Contains(action))
            {
                lock (this.access)
                {
                    this.EventsList.Add(analyticsEvent);
                }
                shouldSave = true;
            }

            if (shouldSave)
            {
                this.Save();
            }
        }

        private void SendEvents(IEnumerable<AnalyticsEvent> events)
        {
            // Each event's payload comes from GetPayloadForProduct with this tracker's Product.
            // The result is a JSON array, so an empty batch serializes to "[]", which is not
            // blank, and is still posted.
            string content = JsonConvert.SerializeObject(events.Select(e => e.GetPayloadForProduct(this.Product)));

            if (content.IsNullOrBlank())
            {
                this.RemoveEvents(events);
                return;
            }

            Uri webUri = new Uri("https://analytics.paddle.com/track");

            IWebClient client = ServiceLocator.Locator.GetInstance<IWebClient>();
            // Headers are replaced with a fresh collection holding only Content-Type.
            client.Headers = new WebHeaderCollection { { "Content-Type", "application/json" } };
            client.UploadStringCompleted += delegate (object s, UploadStringCompletedEventArgs args)
            {
                // A transport error or a null result counts as a failure, and the events stay
                // queued.
                if (args.Error == null && args.Result != null)
                {
                    this.ConnectionFinished(args.Result, events);
                }
                else
                {
                    this.AttemptFailed();
                }
            };

            client.UploadStringAsync(webUri, content);
        }

        private void ConnectionFinished(string response, IEnumerable<AnalyticsEvent> e)
        {
            if (!response.IsNullOrBlank())
            {
                Dictionary<string, object> responseData = null;
                try
                {
                    responseData = JsonConvert.DeserializeObject<Dictionary<string, object>>(response);
                }
                catch (JsonException)
                {
                    // A body that is not a JSON object counts as a failed attempt below.
                }

                // Both "accepted" and "rejected" count as success, so rejected events are removed
                // and not retried; the deserialized status is a string, so Equals compares text.
                if (responseData != null 
                    && responseData.ContainsKey("status") 
                    && (responseData["status"].Equals("accepted") || responseData["status"].Equals("rejected")))
                {
                    this.RemoveEvents(e);
                    this.AttemptSucceeded();
                }
                else
                {
                    this.AttemptFailed();
                }
            }
            else
            {
                this.AttemptFailed();
            }
        }

        public void ProcessEvents()
        {
            // Nothing is sent while a debugger is attached, and failedAttempts does not change on
            // those ticks.
            if (Debugger.IsAttached)
            {
                return;
            }

            string write_key = string.Empty;
            if (!string.IsNullOrEmpty(PaddleSettings.Default.AnalyticsWriteKeys))
            {
                // The setting is a JSON object mapping product id to write key; Product must be
                // non-null here because its ProductId is read directly.
                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(PaddleSettings.Default.AnalyticsWriteKeys);

                if (dictionary.ContainsKey(this.Product.ProductId))
                {
                    write_key = dictionary[this.Product.ProductId];
                }
            }
            else
            {
                // not when no keys have been set
                return;
            }

            // The batch is copied, so events added while it is sent are not removed with it.
            IEnumerable<AnalyticsEvent> first100;
            lock (this.access)
            {
                first100 = this.EventsList.Take(100).ToList();
            }

            // There are three cases: opted out sends only whitelisted actions, opted in sends the
            // whole batch, and past 15 failures nothing is sent and the counter steps down by one.
            // For example, after a jump to 100 it takes 85 ticks with queued events, about 42
            // minutes, to reach 15 again.
            if (first100.Count() > 0)
            {
                if (!ServiceLocator.Locator.GetInstance<IAnalyticsHelper>().IsOptedIn
                    && this.failedAttempts <= 15)
                {
                    // The Where is deferred but runs over the copied list, so serializing and
                    // later removing see the same events.
                    this.SendEvents(first100.Where(e => this.whitelistedEvents.Contains(e.Action)));
                }
                else if (ServiceLocator.Locator.GetInstance<IAnalyticsHelper>().IsOptedIn
                    && this.failedAttempts <= 15)
                {
                    this.SendEvents(first100);
                }
                else
                {
                    this.AttemptSucceeded();
                }
            }
        }

        private void RemoveEvents(IEnumerable<AnalyticsEvent> events)
        {
            lock (this.access)
            {
                // Removal is by reference; the file is rewritten after the lock is released, and
                // Save then takes the lock again.
                foreach (var e in events.ToList())
                {
                    this.EventsList.Remove(e);
                }
            }

            this.Save();
        }

        private void AttemptFailed()
        {
            // The count rises from 0 to 15 one step at a time; the failure after reaching 15 jumps
            // it to 100 to start the back-off.
            if (this.failedAttempts == 15)
            {
                this.failedAttempts = 100;
            }
            else
            {
                this.failedAttempts++;
            }
        }

        private void AttemptSucceeded()
        {
            // A success lowers the count by one instead of resetting it, so after several failures
            // it takes as many successes to reach zero.
            if (this.failedAttempts > 0)
            {
                this.failedAttempts--;
            }
        }
    }
}
