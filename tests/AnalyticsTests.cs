/*
 * Tests the analytics path end to end with xUnit. Each test gets a new singleton AnalyticsHelper
 * and Tracker from ServiceLocator, an emptied queue file and a write key for its product, and
 * Dispose stops the tracker and clears the key. The tests cover the opt-in, enabled and started
 * gate, reloading and corrupt queue files, adding from two threads, sending through a local
 * server, the event sent without opt-in, and when the opt-in dialog is skipped.
 */
using Newtonsoft.Json.Linq;
using PaddleSDK.Analytics;
using PaddleSDK.Analytics.Internal;
using PaddleSDK.Product;
using PaddleSDK.Util.ServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace PaddleSDK.Tests
{
    public class AnalyticsTests : IDisposable
    {
        /// <summary>
        /// The queue file that the tests expect the tracker to save to and load from, relative to
        /// the working directory.
        /// </summary>
        private const string FileName = "analytics-test.pak";
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly PaddleProduct product = new PaddleProduct { ProductId = "analytics-test" };
        private readonly IAnalyticsHelper helper;
        private readonly Tracker tracker;

        public AnalyticsTests()
        {
            // A fresh helper and tracker for each test, joined as ServiceLocator joins them.
            ServiceLocator.Locator.Container.Configure(c =>
            {
                c.For<IAnalyticsHelper>().Singleton().Use<AnalyticsHelper>();
                c.For<ITracker>().Singleton().Use<Tracker>();
            });
            this.helper = ServiceLocator.Locator.GetInstance<IAnalyticsHelper>();
            this.tracker = (Tracker)ServiceLocator.Locator.GetInstance<ITracker>();
            System.IO.File.Delete(FileName);
            // Maps this test product's id to "key-1", which the sending test expects as write_key
            // on every sent event.
            PaddleSettings.Default["AnalyticsWriteKeys"] = "{\"analytics-test\":\"key-1\"}";
        }

        public void Dispose()
        {
            this.tracker.Stop();
            PaddleSettings.Default["AnalyticsWriteKeys"] = string.Empty;
        }

        [Fact]
        public void TrackRecordsOnlyWhenOptedInEnabledAndStarted()
        {
            // Nothing is sent here.
            PaddleSettings.Default["AnalyticsWriteKeys"] = string.Empty;

            this.helper.StartTrackingForProduct(this.product);
            // Not opted in, so nothing is queued and no queue file is written.
            this.helper.Track("not.opted.in", null);
            Assert.Empty(this.tracker.EventsList);
            Assert.False(System.IO.File.Exists(FileName));

            this.helper.EnableOptIn();
            this.helper.Track("recorded", new Dictionary<string, string> { { "k", "v" } });
            Assert.Equal("recorded", Assert.Single(this.tracker.EventsList).Action);
            Assert.Contains("recorded", System.IO.File.ReadAllText(FileName));

            // DisableTracking clears both enabled and started; restarting sets only started, so
            // "disabled" is dropped.
            this.helper.DisableTracking();
            this.helper.StartTrackingForProduct(this.product);
            this.helper.Track("disabled", null);

            this.helper.DisableTracking();
            this.helper.EnableTracking();
            // Enabled again but not started, so "not.started" is dropped too. The queue still
            // holds only "recorded", because the empty key kept it from being sent on each
            // disable.
            this.helper.Track("not.started", null);
            Assert.Single(this.tracker.EventsList);

            this.helper.StartTrackingForProduct(this.product);
            this.helper.Track("again", null);
            Assert.Equal(new[] { "recorded", "again" }, this.tracker.EventsList.Select(e => e.Action));
        }

        [Fact]
        public void OpenReadsTheSavedQueueAndReportsAnUnreadableFile()
        {
            this.helper.EnableOptIn();
            this.tracker.Product = this.product;
            // AddEvent queues directly, without StartTrackingForProduct, and the queue is saved to
            // the file.
            this.tracker.AddEvent("saved", new Dictionary<string, string> { { "k", "v" } });

            // A second tracker reads what the first one saved, including the properties.
            Tracker later = new Tracker { Product = this.product };
            later.Open();
            AnalyticsEvent loaded = Assert.Single(later.EventsList);
            Assert.Equal("saved", loaded.Action);
            Assert.Equal("v", loaded.Properties["k"]);

            // A corrupt file leaves the reopened queue empty. It is reported to the internal
            // tracker as Analytics.file.error, with the file path in its metadata.
            System.IO.File.WriteAllText(FileName, "not json");
            later.Open();
            later.Stop();
            Assert.Empty(later.EventsList);
            InternalTracker internalTracker = (InternalTracker)ServiceLocator.Locator.GetInstance<IInternalTracker>();
            InternalAnalyticsEvent error = internalTracker.EventsList.Last();
            Assert.Equal("Analytics.file.error", error.Name);
            Assert.Equal(FileName, ((Dictionary<string, string>)error.Data["metadata"])["file_path"]);
        }

        [Fact]
        public void EventsAddedFromTwoThreadsAreAllQueuedWithoutAFileError()
        {
            this.helper.EnableOptIn();
            this.tracker.Product = this.product;
            InternalTracker internalTracker = (InternalTracker)ServiceLocator.Locator.GetInstance<IInternalTracker>();
            // Counts the internal events that exist before the run; the count must not grow, which
            // shows that no file error came from the concurrent saves.
            int errors = internalTracker.EventsList.Count;

            // Two threads each add 200 events, 400 in all, and every one is expected in the queue.
            ThreadStart addEvents = () => Enumerable.Range(0, 200).ToList().ForEach(n => this.tracker.AddEvent("added"));
            Thread other = new Thread(addEvents);
            other.Start();
            addEvents();
            other.Join();

            Assert.Equal(400, this.tracker.EventsList.Count);
            Assert.Equal(errors, internalTracker.EventsList.Count);
        }

        [Fact]
        public void ProcessEventsSendsWithTheWriteKeyAndRemovesOnlyWhatTheServerTook()
        {
            using (LocalServer server = new LocalServer().Redirect())
            {
                this.helper.EnableOptIn();
                this.tracker.Product = this.product;
                this.tracker.AddEvent("one");
                this.tracker.AddEvent("two");

                // A "queued" reply leaves both events in place, while the request carries them in
                // order with the product's id and write key.
                server.Reply = "{\"status\":\"queued\"}";
                this.tracker.ProcessEvents();
                Assert.True(server.Completed.Wait(Wait));
                Assert.Equal(2, this.tracker.EventsList.Count);
                JArray sent = JArray.Parse(server.Bodies.Last());
                Assert.Equal(new[] { "one", "two" }, sent.Select(e => (string)e["event"]));
                Assert.All(sent, e => Assert.Equal("key-1", (string)e["write_key"]));
                Assert.All(sent, e => Assert.Equal("analytics-test", (string)e["product_id"]));

                // A 500 status, and below it a body that is not JSON, also leave the queue
                // unchanged.
                server.StatusCode = 500;
                this.tracker.ProcessEvents();
                Assert.True(server.Completed.Wait(Wait));
                Assert.Equal(2, this.tracker.EventsList.Count);

                server.StatusCode = 200;
                server.Reply = "not json";
                this.tracker.ProcessEvents();
                Assert.True(server.Completed.Wait(Wait));
                Assert.Equal(2, this.tracker.EventsList.Count);

                // An "accepted" reply empties the queue, and the saved file becomes an empty JSON
                // array.
                server.Reply = "{\"status\":\"accepted\"}";
                this.tracker.ProcessEvents();
                Assert.True(server.Completed.Wait(Wait));
                Assert.Empty(this.tracker.EventsList);
                Assert.Equal("[]", System.IO.File.ReadAllText(FileName));

                this.tracker.AddEvent("three");
                server.Reply = "{\"status\":\"rejected\"}";
                // Holding the reply lets "four" be added mid-request; after "rejected", "three" is
                // gone and only "four" is left.
                server.Answer.Reset();
                this.tracker.ProcessEvents();
                // Queued while the batch is on its way, so not part of it.
                this.tracker.AddEvent("four");
                server.Answer.Set();
                Assert.True(server.Completed.Wait(Wait));
                Assert.Equal("four", Assert.Single(this.tracker.EventsList).Action);

                // With no write key, no request is made within 500 ms and "four" stays queued.
                PaddleSettings.Default["AnalyticsWriteKeys"] = string.Empty;
                this.tracker.ProcessEvents();
                Assert.False(server.Completed.Wait(TimeSpan.FromMilliseconds(500)));
                Assert.Single(this.tracker.EventsList);
            }
        }

        [Fact]
        public void NotOptedInOnlyWhitelistedEventsAreSent()
        {
            // Written straight to the queue file as a JSON list of AnalyticsEvent, which Open
            // loads; the helper is not opted in.
            new PaddleSDK.IO.File(FileName).Write(new List<AnalyticsEvent>
            {
                new AnalyticsEvent("PSDK.AmbiguousLicenseFound", null),
                new AnalyticsEvent("other", null)
            });

            using (LocalServer server = new LocalServer().Redirect())
            {
                server.Reply = "{\"status\":\"accepted\"}";
                this.tracker.Product = this.product;
                this.tracker.Open();
                this.tracker.ProcessEvents();
                Assert.True(server.Completed.Wait(Wait));
                // Only the listed event goes out without opt-in, and "other" stays queued after
                // the "accepted" reply.
                Assert.Equal("PSDK.AmbiguousLicenseFound", (string)Assert.Single(JArray.Parse(server.Bodies.Single()))["event"]);
                Assert.Equal("other", Assert.Single(this.tracker.EventsList).Action);
            }
        }

        [Fact]
        public void OptInDialogIsNotShownOnceOptedInNorForAProductWithoutWriteKey()
        {
            // Product "no-key" has no write key, so no dialog appears and opt-in stays off.
            this.helper.StartTrackingForProduct(new PaddleProduct { ProductId = "no-key" });
            Assert.True(this.ReturnsWithoutDialog(this.helper.PresentOptInDialog));
            Assert.False(this.helper.IsOptedIn);

            this.helper.EnableOptIn();
            this.helper.StartTrackingForProduct(this.product);
            // Once opted in, the dialog is skipped before any key lookup.
            Assert.True(this.ReturnsWithoutDialog(this.helper.PresentOptInDialog));
        }

        /// <summary>
        /// Runs the call on a background thread. A shown MessageBox would block that thread, so
        /// Join times out and returns false, and a background thread cannot keep the test process
        /// alive.
        /// </summary>
        private bool ReturnsWithoutDialog(ThreadStart call)
        {
            Thread thread = new Thread(call) { IsBackground = true };
            thread.Start();
            return thread.Join(Wait);
        }
    }
}
