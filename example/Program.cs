/*
 * Sets the SDK's vendor and product ids, queues one one-off and one recurring price, and prints
 * them back. It then shows that PaddlePrices refuses a price whose currency is blank, by catching
 * the InvalidOperationException that AddPrice throws.
 */
using PaddleSDK;
using PaddleSDK.Product;
using System;

namespace Example
{
    internal class Program
    {
        private static void Main()
        {
            Paddle.Instance.VendorId = "1000";
            Paddle.Instance.ProductId = "500000";

            PaddlePrices prices = new PaddlePrices();
            prices.AddPrice(new PriceOverride { Price = "19.99", Currency = "USD", Authorization = "signed-by-vendor" });
            prices.AddRecurringPrice(new PriceOverride { Price = "4.99", Currency = "USD", Authorization = "signed-by-vendor" });

            Console.WriteLine("Vendor {0}, product {1}", Paddle.Instance.VendorId, Paddle.Instance.ProductId);
            foreach (PriceOverride price in prices.Prices)
            {
                Console.WriteLine("One-off price: {0} {1}", price.Price, price.Currency);
            }
            foreach (PriceOverride price in prices.RecurringPrices)
            {
                Console.WriteLine("Recurring price: {0} {1}", price.Price, price.Currency);
            }

            // The refused price is reported and the program ends normally; an exception of any
            // other type is not caught here.
            try
            {
                prices.AddPrice(new PriceOverride { Price = "9.99", Currency = " ", Authorization = "signed-by-vendor" });
            }
            catch (InvalidOperationException ex)
            {
                Console.WriteLine("Refused: {0}", ex.Message);
            }
        }
    }
}
