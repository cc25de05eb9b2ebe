/*
 * Checks that PaddlePrices keeps one-off and recurring price overrides in separate lists. An
 * override with a blank price, an empty currency or no authorization is refused with
 * InvalidOperationException, and the lists stay unchanged. The assembly attribute here turns off
 * parallel runs for the whole test assembly. This keeps tests that share ServiceLocator
 * configuration, Paddle.Instance and files in the working directory from running at the same time.
 */
using PaddleSDK.Product;
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PaddleSDK.Tests
{
    public class PricesTests
    {
        [Fact]
        public void KeepsValidOverridesAndRefusesIncompleteOnes()
        {
            PaddlePrices prices = new PaddlePrices();
            prices.AddPrice(new PriceOverride { Price = "9.99", Currency = "USD", Authorization = "auth" });
            prices.AddRecurringPrice(new PriceOverride { Price = "4.99", Currency = "EUR", Authorization = "auth" });

            Assert.Equal("9.99", Assert.Single(prices.Prices).Price);
            Assert.Equal("EUR", Assert.Single(prices.RecurringPrices).Currency);

            Assert.Throws<InvalidOperationException>(() => prices.AddPrice(new PriceOverride { Price = " ", Currency = "USD", Authorization = "auth" }));
            Assert.Throws<InvalidOperationException>(() => prices.AddRecurringPrice(new PriceOverride { Price = "1", Currency = "", Authorization = "auth" }));
            Assert.Throws<InvalidOperationException>(() => prices.AddPrice(new PriceOverride { Price = "1", Currency = "USD" }));
            Assert.Single(prices.Prices);
            Assert.Single(prices.RecurringPrices);
        }
    }
}
