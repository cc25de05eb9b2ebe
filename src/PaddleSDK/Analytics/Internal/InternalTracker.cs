/*
 * Keeps a queue of internal SDK analytics events in memory, mirrors it to an .ipak file named
 * after the entry assembly, and on a 30-second timer posts up to 100 queued events through the
 * located IAnalyticsApi. Start loads the file and starts the timer; Stop halts the timer and
 * resets the failure count and the file latch. EventsList is shared between callers and the timer
 * thread, so adding, batching, removing and writing all hold the access lock. A file error sets a
 * latch that turns off loading and saving, and repeated send failures pause sending for a
 * cooldown.
 */
using Newtonsoft.Json;
using PaddleSDK.IO;
using PaddleSDK.Util;
using PaddleSDK.Util.ServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;

namespace PaddleSDK.Analytics.Internal
{
    internal class InternalTracker : IInternalTracker
    {
        private object access = new object();
        private readonly string internalQueueFileName;
        public List<InternalAnalyticsEvent> EventsList { get; private set; }
        /// <summary>
        /// Counts timer ticks still to skip before sending resumes.
        /// </summary>
        private int cooldown;
        /// <summary>
        /// Counts consecutive failed sends; it is reset by a success or when a cooldown begins.
        /// </summary>
        private int failedAttempts;
        private Timer processTimer;
        private List<string> whitelistedEvents;
        /// <summary>
        /// Set when the queue file fails to load or save; cleared only by Start or Stop.
        /// </summary>
        private bool skipFilesystem;

        public InternalTracker()
        {
            // The name is relative, so the file lives in the process's current directory, as
            // paddle.pak does below.
            this.internalQueueFileName = AssemblyHelper.GetEntryAssemblyName() + ".ipak";

            MigrateOldQueueFile();

            this.EventsList = new List<InternalAnalyticsEvent>();
            this.failedAttempts = 0;
            this.cooldown = 0;
            this.whitelistedEvents = new List<string> { "App.launched", "App.closed" };
            this.skipFilesystem = false;

            // The timer is only created here; nothing is sent until Start.
            this.processTimer = new Timer();
            this.processTimer.Interval = 30000;
            this.processTimer.Elapsed += this.ProcessTimer_Elapsed;
            this.processTimer.AutoReset = true;
        }

        /// <summary>
        /// A legacy paddle.pak is renamed to the new queue file name, or deleted unread when the
        /// new file already exists, so its queued events are lost in that case.
        /// </summary>
        private void MigrateOldQueueFile()
        {
            FileInfo oldFile = new FileInfo("paddle.pak");
            FileInfo newFile = new FileInfo(this.internalQueueFileName);
            if (oldFile.Exists)
            {
                if (newFile.Exists)
                {
                    // New file exists, delete old one
                    oldFile.Delete();
                }
                else
                {
                    // No current file, move
                    System.IO.File.Move("paddle.pak", this.internalQueueFileName);
                }
            }
        }

        private void ProcessTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // During a cooldown each tick only counts down: 60 ticks of 30 seconds means 30
            // minutes without sending.
            if (this.cooldown > 0)
            {
                this.cooldown--;
                return;
            }

            this.ProcessEvents();
        }

        public void Start()
        {
            // A second Start while running returns early, so Load cannot replace the live queue.
            if (this.processTimer.Enabled)
            {
                return;
            }

            this.skipFilesystem = false;
            this.Load();
            this.processTimer.Start();
        }

        public void Stop()
        {
            this.processTimer.Stop();
            this.failedAttempts = 0;
            this.skipFilesystem = false;
        }

        public void Load()
        {
            if (this.skipFilesystem)
            {
                return;
            }
            IFile file = ServiceLocator.Locator.Container.With<string>(this.internalQueueFileName).GetInstance<IFile>();

            if (file.Exists)
            {
                // The in-memory list is cleared before reading, so the file's content replaces it;
                // on a read failure the list ends up empty.
                this.EventsList.Clear();
                List<InternalAnalyticsEvent> rawEvents = new List<InternalAnalyticsEvent>();
                try
                {
                    rawEvents = file.Load<List<InternalAnalyticsEvent>>();
                }
                catch (Exception)
                {
                    // The latch is set before the error event is added, so if the located tracker
                    // is this one, its Save returns at once instead of touching the failing file
                    // again.
                    this.skipFilesystem = true;
                    Dictionary<string, string> metadata = new Dictionary<string, string>();
                    metadata.Add("file_path", file.FilePath);
                    ServiceLocator.Locator.GetInstance<IInternalTracker>().AddEvent("Analytics.internal.file.error", metadata);
                }
                this.EventsList.AddRange(rawEvents);
            }
        }

        public void Save()
        {
            if (this.skipFilesystem)
            {
                return;
            }
            IFile file = ServiceLocator.Locator.Container.With<string>(this.internalQueueFileName).GetInstance<IFile>();

            // Serializing EventsList under the lock keeps a concurrent add or remove from changing
            // it mid-write.
            lock (this.access)
            {
                try
                {
                    file.Write(this.EventsList);
                }
                catch (Exception)
                {
                    // As in Load, the latch comes first so the nested AddEvent does not retry the
                    // file; the lock is re-entrant on the same thread.
                    this.skipFilesystem = true;
                    Dictionary<string, string> metadata = new Dictionary<string, string>();
                    metadata.Add("file_path", file.FilePath);
                    ServiceLocator.Locator.GetInstance<IInternalTracker>().AddEvent("Analytics.internal.file.error", metadata);
                }
            }
        }

        public void AddEvent(string name, Dictionary<string, string> metadata = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new PaddleException("Internal analytics was called with a null or blank event name");
            }

            // Outside a debugger every name passes; under one, only the two whitelisted names are
            // queued.
            if (!this.IsWhitelisted(name))
            {
                // Discard this event
                return;
            }

            InternalAnalyticsEvent analyticsEvent = new InternalAnalyticsEvent(name, metadata);

            lock (this.access)
            {
                this.EventsList.Add(analyticsEvent);
            }
            // Every accepted event rewrites the whole queue file.
            this.Save();
        }

        private void ProcessEvents()
        {
            // Count is read without the lock; the batch is the first 100 entries, filtered by the
            // whitelist.
            if (this.EventsList.Count > 0)
            {
                // Copied, so events added while the batch is sent are not removed with it.
                List<InternalAnalyticsEvent> first100;
                lock (this.access)
                {
                    first100 = this.EventsList.Take(100)
                        .Where(e => this.IsWhitelisted(e.Name)).ToList();
                }

                this.SendEvents(first100);
            }
        }

        private void SendEvents(IEnumerable<InternalAnalyticsEvent> events)
        {
            var sendData = events.Select(e => e.Data);
            // The payload is a JSON object {"events": [...]} whose array holds each event's Data.
            var encodedData = new { events = sendData };
            string content = JsonConvert.SerializeObject(encodedData);
            if (string.IsNullOrEmpty(content))
            {
                this.RemoveEvents(events);
            }

            ServiceLocator.Locator.GetInstance<IAnalyticsApi>().SendEventPayload(content, (bool success) =>
            {
                try
                {
                    if (success)
                    {
                        // Only the sent events are removed; a success resets the failure count,
                        // while a failure or exception adds one.
                        this.RemoveEvents(events);
                        this.AttemptSucceeded();
                    }
                    else
                    {
                        this.AttemptFailed();
                    }
                }
                catch (Exception)
                {
                    this.AttemptFailed();
                }
            });
        }

        private void RemoveEvents(IEnumerable<InternalAnalyticsEvent> events)
        {
            lock (this.access)
            {
                // Removal is by reference and ignores events no longer queued; the file is
                // rewritten after the lock is released, and Save then takes the lock again.
                foreach (var e in events.ToList())
                {
                    this.EventsList.Remove(e);
                }
            }

            this.Save();
        }

        private void AttemptFailed()
        {
            this.failedAttempts++;

            // The 15th consecutive failure starts a 60-tick cooldown and restarts the count, so
            // sending resumes after about 30 minutes.
            if (this.failedAttempts >= 15)
            {
                // Cool down for 60 timer intervals
                this.failedAttempts = 0;
                this.cooldown = 60;
            }
        }

        private void AttemptSucceeded()
        {
            this.failedAttempts = 0;
        }

        private bool IsWhitelisted(string name)
        {
            // Debugger.IsAttached is checked on every call, so the filter changes if a debugger
            // attaches or detaches while the process runs.
            if (!Debugger.IsAttached)
            {
                return true;
            }

            return this.whitelistedEvents.Contains(name);
        }
    }
}
