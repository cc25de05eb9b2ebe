/*
 * Declares per-product analytics settings: a tools lookup that hands a bool to a continuation, and
 * a key lookup.
 */
using System;
using PaddleSDK.Product;

namespace PaddleSDK.Analytics
{
    interface IAnalyticsConfig
    {
        void GetToolsForProduct(PaddleProduct product, Action<bool> continuation);
        String GetAnalyticsKey(String key, PaddleProduct product);
    }
}
