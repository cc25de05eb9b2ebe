/*
 * Records an analytics action with its properties and UTC creation time. At send time it builds
 * the dictionary sent for one product, adding that product's id and the write key that the
 * registered IAnalyticsConfig finds for it.
 */
using Newtonsoft.Json;
using PaddleSDK.Product;
using PaddleSDK.Util.ServiceLocator;
using System;
using System.Collections.Generic;

namespace PaddleSDK.Analytics
{
    /// <summary>
    /// One product analytics event; it is saved as it stands and meets its product only when sent.
    /// </summary>
    internal class AnalyticsEvent
    {
        public string Action { get; private set; }
        public Dictionary<string, string> Properties { get; private set; }
        /// <summary>
        /// On load, Action and Properties come back through the constructor's matching parameters,
        /// but that constructor stamps the current time. This attribute lets the saved time replace
        /// it, since a private setter is otherwise not used.
        /// </summary>
        [JsonProperty]
        public DateTime Timestamp { get; private set; }

        public AnalyticsEvent(string action, Dictionary<string, string> properties)
        {
            this.Action = action;
            this.Properties = properties ?? new Dictionary<string, string>();
            this.Timestamp = DateTime.UtcNow;
        }

        public Dictionary<string, object> GetPayloadForProduct(PaddleProduct product)
        {
            IAnalyticsConfig config = ServiceLocator.Locator.GetInstance<IAnalyticsConfig>();
            return new Dictionary<string, object>
            {
                { "event", this.Action },
                { "properties", this.Properties },
                { "timestamp", this.Timestamp.ToString("o") },
                { "product_id", product.ProductId },
                { "write_key", config.GetAnalyticsKey(nameof(PaddleSettings.AnalyticsWriteKeys), product) }
            };
        }
    }
}
