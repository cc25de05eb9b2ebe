using Newtonsoft.Json;
using PaddleSDK.Product;
using System;
using System.Collections.Generic;

namespace PaddleSDK.Analytics
{
    /// <summary>
    /// Reads the analytics write keys from PaddleSettings; a product may use the analytics tools
    /// only when it has a key.
    /// </summary>
    internal class AnalyticsConfig : IAnalyticsConfig
    {
        public void GetToolsForProduct(PaddleProduct product, Action<bool> continuation)
        {
            continuation(!string.IsNullOrEmpty(this.GetAnalyticsKey(nameof(PaddleSettings.AnalyticsWriteKeys), product)));
        }

        public string GetAnalyticsKey(string key, PaddleProduct product)
        {
            string keys = PaddleSettings.Default[key] as string;
            if (string.IsNullOrEmpty(keys) || product?.ProductId == null)
            {
                return string.Empty;
            }

            Dictionary<string, string> dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(keys);
            string value;
            return dictionary != null && dictionary.TryGetValue(product.ProductId, out value) ? value : string.Empty;
        }
    }
}
