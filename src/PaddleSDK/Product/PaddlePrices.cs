using PaddleSDK.Extensions;
using System;
using System.Collections.Generic;

namespace PaddleSDK.Product
{
    /// <summary>
    /// Desribes prices which will override those set in your product configuration.
    /// Only Product.MultiQuantity and Product.SinglePurchaseMultiQty products are fully supported.
    /// </summary>
    public class PaddlePrices
    {
        /// <summary>
        /// Gets the One off prices.
        /// </summary>
        /// <value>The One off prices.</value>
        public List<PriceOverride> Prices { get; private set; }

        /// <summary>
        /// Gets the recurring prices.
        /// </summary>
        /// <value>The recurring prices.</value>
        public List<PriceOverride> RecurringPrices { get; private set; }

        /// <summary>
        /// Add a one off price to override.
        /// </summary>
        /// <param name="price">Price to set for the Product.</param>
        public void AddPrice(PriceOverride price)
        {
            // The list is created before validation, so a rejected price still leaves Prices as an
            // empty list rather than null. It stays null only until the first call.
            if (Prices == null)
            {
                Prices = new List<PriceOverride>();
            }

            // Currency and price are checked before authorization, so a price missing all three
            // reports the blank-value error. Duplicates, such as a repeated currency, are not
            // rejected.
            if (price.Currency.IsNullOrBlank() || price.Price.IsNullOrBlank())
            {
                throw new InvalidOperationException("Price and Currency cannot be null or blank.");
            }

            if (price.Authorization.IsNullOrBlank())
            {
                throw new InvalidOperationException("Price changes requires Authorization to be set in each PriceOverride structure");
            }

            Prices.Add(price);
        }

        /// <summary>
        /// Add a recurring price to override.
        /// </summary>
        /// <param name="price">Recurring price to set for the Product.</param>
        public void AddRecurringPrice(PriceOverride price)
        {
            // Same rules as AddPrice. RecurringPrices is null until the first call, and it exists
            // even if the validation below throws.
            if (RecurringPrices == null)
            {
                RecurringPrices = new List<PriceOverride>();
            }
            if (price.Currency.IsNullOrBlank() || price.Price.IsNullOrBlank())
            {
                throw new InvalidOperationException("Price and Currency cannot be null or blank.");
            }

            if (price.Authorization.IsNullOrBlank())
            {
                throw new InvalidOperationException("Price changes requires Authorization to be set in each PriceOverride structure");
            }

            RecurringPrices.Add(price);
        }
    }
}
