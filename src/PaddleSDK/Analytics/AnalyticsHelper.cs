/*
 * Gates analytics on three flags: the user opted in, tracking enabled, and tracking started for a
 * product. Starting hands the product to the located ITracker and opens it. Track forwards events
 * to that tracker only when all three flags hold. Disabling sends pending events, stops the
 * tracker and clears started, so tracking needs a new start after EnableTracking.
 */
using PaddleSDK.Product;
using PaddleSDK.Util.ServiceLocator;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PaddleSDK.Analytics
{
    internal class AnalyticsHelper : IAnalyticsHelper
    {
        private bool enabled = true;
        private bool started;

        public bool IsOptedIn { get; private set; }

        public void StartTrackingForProduct(PaddleProduct product)
        {
            ITracker tracker = ServiceLocator.Locator.GetInstance<ITracker>();
            tracker.Product = product;
            tracker.Open();
            this.started = true;
        }

        public void Track(string action, Dictionary<string, string> properties)
        {
            if (this.IsOptedIn && this.enabled && this.started)
            {
                ServiceLocator.Locator.GetInstance<ITracker>().AddEvent(action, properties);
            }
        }

        public void DisableTracking()
        {
            this.enabled = false;
            // EnableTracking does not restore this, so events are dropped until
            // StartTrackingForProduct runs again.
            this.started = false;
            ITracker tracker = ServiceLocator.Locator.GetInstance<ITracker>();
            tracker.ProcessEvents();
            tracker.Stop();
        }

        public void EnableTracking()
        {
            this.enabled = true;
        }

        public void EnableOptIn()
        {
            this.IsOptedIn = true;
        }

        public void PresentOptInDialog()
        {
            if (this.IsOptedIn)
            {
                return;
            }

            // The product is the tracker's, set by StartTrackingForProduct. The dialog is shown
            // only when a write key exists for that product, and answering Yes opts in.
            ServiceLocator.Locator.GetInstance<IAnalyticsConfig>().GetToolsForProduct(ServiceLocator.Locator.GetInstance<ITracker>().Product, (bool allowed) =>
            {
                if (allowed && MessageBox.Show(
                    "Would you like to help improve this application by sending anonymous usage data?",
                    "Usage data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.EnableOptIn();
                }
            });
        }
    }
}
