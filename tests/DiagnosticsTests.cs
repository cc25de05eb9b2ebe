/*
 * Exercises the analytics tracker and its upload API against a queue file in the working directory
 * and a LocalServer. AddEvent fills an event's metadata from Paddle.Instance and DeviceInfo and
 * saves the queue to disk. A new InternalTracker moves the older queue file into place, and Start
 * loads the queue. The send tests redirect ServiceLocator's web client to LocalServer, and the
 * last test holds the server's answer back so it can queue an event while a batch is in flight.
 */
using PaddleSDK.Analytics;
using PaddleSDK.Analytics.Internal;
using PaddleSDK.Util.ServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace PaddleSDK.Tests
{
    public class DiagnosticsTests
    {
        // The SDK names the queue after the application that calls it, here this test assembly.
        private static readonly string QueueFile = typeof(DiagnosticsTests).Assembly.GetName().Name + ".ipak";

        [Fact]
        public void AddEventQueuesTheEventWithItsDetailsAndSavesIt()
        {
            // Paddle.Instance is shared by every test in the run, and the event's vendor_id and
            // initialisation_product_id are expected to carry these values.
            Paddle.Instance.VendorId = "1234";
            Paddle.Instance.ProductId = "5678";
            InternalTracker tracker = (InternalTracker)ServiceLocator.Locator.GetInstance<IInternalTracker>();

            tracker.AddEvent("Test.event", new Dictionary<string, string> { { "extra", "value" } });

            // The last entry is checked because the located tracker is shared and may already hold
            // events from earlier tests.
            Dictionary<string, object> data = tracker.EventsList[tracker.EventsList.Count - 1].Data;
            Dictionary<string, string> metadata = (Dictionary<string, string>)data["metadata"];
            Assert.Equal("Test.event", data["event_name"]);
            Assert.Equal("1234", metadata["vendor_id"]);
            Assert.Equal("5678", metadata["initialisation_product_id"]);
            Assert.Equal("value", metadata["extra"]);
            // The identifier must match one from a fresh DeviceInfo, so it is the same across
            // instances, and it has the form of 32 lowercase hex digits.
            Assert.Equal(new DeviceInfo().GetDeviceIdentifier(), metadata["device_identifier"]);
            Assert.Matches("^[0-9a-f]{32}$", metadata["device_identifier"]);
            // By the time AddEvent returns, the event is already on disk as JSON, keyed by
            // event_name.
            Assert.Contains("\"event_name\":\"Test.event\"", File.ReadAllText(QueueFile));

            // An empty event name is refused with PaddleException.
            Assert.Throws<PaddleException>(() => tracker.AddEvent(""));
        }

        [Fact]
        public void StartReadsTheQueueOfAnEarlierRunAndTheOldFileIsMigrated()
        {
            // The file uses the shape the tracker saves: a list of objects whose Data holds
            // event_name.
            File.WriteAllText(QueueFile, "[{\"Data\":{\"event_name\":\"Earlier.event\"}}]");
            InternalTracker tracker = new InternalTracker();
            Assert.Empty(tracker.EventsList);
            // Constructing the tracker does not load the file; Start reads it. Stop follows so the
            // tracker does not keep running after the test.
            tracker.Start();
            tracker.Stop();
            Assert.Equal("Earlier.event", Assert.Single(tracker.EventsList).Data["event_name"]);

            File.Delete(QueueFile);
            // When only the old paddle.pak exists, a new tracker removes it and leaves its content
            // in the queue file.
            File.WriteAllText("paddle.pak", "[]");
            new InternalTracker();
            Assert.False(File.Exists("paddle.pak"));
            Assert.Equal("[]", File.ReadAllText(QueueFile));

            // With text that is not a JSON list, the old file is still removed, and the queue file
            // keeps "[]" rather than taking the text "old".
            File.WriteAllText("paddle.pak", "old");
            new InternalTracker();
            Assert.False(File.Exists("paddle.pak"));
            Assert.Equal("[]", File.ReadAllText(QueueFile));
        }

        [Fact]
        public void OnlyAnOkStatusWithoutErrorIsASuccess()
        {
            InternalAnalyticsApi api = new InternalAnalyticsApi();
            // IsSuccessfulResponse takes the reply text and an error string. Only Status OK with a
            // null error counts as success, and a null reply is a failure, not an exception.
            Assert.True(api.IsSuccessfulResponse("{\"Status\":\"OK\"}", null));
            Assert.False(api.IsSuccessfulResponse("{\"Status\":\"OK\"}", "timed out"));
            Assert.False(api.IsSuccessfulResponse("{\"Status\":\"Failed\"}", null));
            Assert.False(api.IsSuccessfulResponse(null, null));
        }

        [Fact]
        public void SendEventPayloadPostsTheJsonAndReportsTheOutcome()
        {
            IAnalyticsApi api = ServiceLocator.Locator.GetInstance<IAnalyticsApi>();
            // Redirect makes each web client from ServiceLocator post to this server, and Dispose
            // restores the normal client.
            using (LocalServer server = new LocalServer().Redirect())
            {
                server.Reply = "{\"Status\":\"OK\"}";
                Assert.True(Send(api, "{\"events\":[]}"));
                Assert.Equal("{\"events\":[]}", server.Bodies[0]);
                // The payload is posted as JSON with an x-api-key header; the header's value is
                // only checked to be non-empty.
                Assert.Equal("application/json", server.LastHeaders["Content-Type"]);
                Assert.NotEmpty(server.LastHeaders["x-api-key"]);

                // A 200 reply without a Status field counts as a failure, and so does a 500 even
                // when its body says Status OK.
                server.Reply = "{\"Other\":\"OK\"}";
                Assert.False(Send(api, "{}"));

                server.StatusCode = 500;
                server.Reply = "{\"Status\":\"OK\"}";
                Assert.False(Send(api, "{}"));
            }
        }

        [Fact]
        public void ASentBatchIsRemovedButNotAnEventQueuedWhileItWasSent()
        {
            InternalTracker tracker = new InternalTracker();
            tracker.AddEvent("Sent.event");
            using (LocalServer server = new LocalServer().Redirect())
            {
                server.Reply = "{\"Status\":\"OK\"}";
                // With Answer reset, the server holds its reply back, so the upload is still
                // pending when the next event is queued.
                server.Answer.Reset();
                // What the timer runs every 30 seconds.
                typeof(InternalTracker).GetMethod("ProcessEvents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, null);
                tracker.AddEvent("Queued.event");
                server.Answer.Set();
                // Completed is released after LocalWebClient's completion handlers have run, so
                // the tracker has handled the reply before the queue is checked.
                Assert.True(server.Completed.Wait(TimeSpan.FromSeconds(10)));
                Assert.Contains("Sent.event", server.Bodies.Single());
            }
            // Only the events in the sent batch are removed; Queued.event, added during the
            // upload, stays in the queue.
            Assert.Equal("Queued.event", Assert.Single(tracker.EventsList).Name);
        }

        private static bool Send(IAnalyticsApi api, string data)
        {
            bool? outcome = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                api.SendEventPayload(data, success =>
                {
                    outcome = success;
                    done.Set();
                });
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            return outcome.Value;
        }
    }
}
