/*
 * Maps the JSON of a checkout-loaded event onto structs, with CheckoutLoaded nesting the checkout,
 * product and user parts. Each JsonProperty attribute names the JSON key that its field reads, so
 * a field can be renamed without changing the JSON it binds to, but editing an attribute string
 * changes the binding.
 */
using Newtonsoft.Json;

namespace PaddleSDK.Checkout
{
    internal struct CheckoutLoaded
    {
        [JsonProperty("event")]
        public string EventType;
        [JsonProperty("checkout")]
        public CheckoutLoadedCheckout Checkout;
        [JsonProperty("product")]
        public CheckoutLoadedProduct Product;
        [JsonProperty("user")]
        public CheckoutLoadedUser User;
        [JsonProperty("paymentMethod")]
        public string PaymentMethod; // Will be "paypal" when in PayPal checkout.
        [JsonProperty("paypalUrl")]
        public string PaypalUrl; // Only present if PayPal checkout.
    }

    internal struct CheckoutLoadedCheckout
    {
        [JsonProperty("id")]
        public string ID;
        [JsonProperty("passthrough")]
        public string PassThrough;
        /// <summary>
        /// Being a bool, Flagged stays false when the key is absent.
        /// </summary>
        [JsonProperty("flagged")]
        public bool Flagged;
    }

    internal struct CheckoutLoadedProduct
    {
        [JsonProperty("id")]
        public string ID;
        [JsonProperty("name")]
        public string Name;
    }

    internal struct CheckoutLoadedUser
    {
        [JsonProperty("country")]
        public string Country;
        [JsonProperty("email")]
        public string Email;
        [JsonProperty("id")]
        public string ID;
    }
}
