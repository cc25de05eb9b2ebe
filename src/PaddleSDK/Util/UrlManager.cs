/*
 * Builds the three service URLs once, in a singleton: checkout page, SDK start page with query
 * parameters, and order-poll endpoint. It chooses development, staging or production hosts from
 * the app settings. The getter methods then fill in the format placeholders or append the id.
 */
using System.Configuration;
using System.Windows.Forms;

namespace PaddleSDK.Util
{
    internal class UrlManager
    {
        private readonly string CHECKOUT_COMPLETE_POLL_URL = "";
        private readonly string INITIAL_PAGE_URL = "";
        private readonly string SIMPLE_CHECKOUT_URL = "";

        private const string DEV_CHECKOUT_COMPLETE_POLL_URL = "https://checkout.development.paddle-internal.com/";
        private const string DEV_INITIAL_PAGE_URL = "https://cdn.paddle.com/sdk/checkout-dev.html";
        private const string DEV_SIMPLE_CHECKOUT_URL = "https://dev-buy.paddle.com/";

        private const string STAGING_CHECKOUT_COMPLETE_POLL_URL = "https://checkout.staging.paddle-internal.com/";
        private const string STAGING_INITIAL_PAGE_URL = "https://cdn.paddle.com/sdk/checkout-staging.html";
        private const string STAGING_SIMPLE_CHECKOUT_URL = "https://staging-buy.paddle.com/";

        private const string PROD_CHECKOUT_COMPLETE_POLL_URL = "https://checkout.paddle.com/";
        private const string PROD_INITIAL_PAGE_URL = "https://cdn.paddle.com/sdk/checkout.html";
        private const string PROD_SIMPLE_CHECKOUT_URL = "https://pay.paddle.com/";

        // Query params in Urls
        private const string CHECKOUT_COMPLETE_PARAMS = "api/1.0/order?checkout_id=";
        private const string INITIAL_PAGE_PARAMS = "?vendor_id={0}&application_name={1}&bundle_identifier={2}&application_version={3}&sdk_version={4}&sdk_platform=windows&passthrough_base64=true";
        private const string SIMPLE_CHECKOUT_PARAMS = "checkout/{0}";

        /// <summary>
        /// The instance is created at type initialization, so the settings are read once and later
        /// changes to them take no effect in the running process.
        /// </summary>
        public static UrlManager Instance { get; } = new UrlManager();

        private UrlManager()
        {
            // A missing Dev or Staging setting counts as false; any value other than true or false
            // (case-insensitive) makes bool.Parse throw, which fails type initialization.
            var dev = ConfigurationManager.AppSettings["Dev"];
            if (dev == null) {
                dev = "false";
            }
            var staging = ConfigurationManager.AppSettings["Staging"] ?? "false";
            
            // Dev is checked first, so if both settings are true the development hosts win;
            // production is used only when neither is true.
            if (bool.Parse(dev))
            {
                // The poll URL ends with checkout_id=, so GetCheckoutCompleterPollUrl can append a
                // transaction id directly.
                CHECKOUT_COMPLETE_POLL_URL = string.Format("{0}{1}", DEV_CHECKOUT_COMPLETE_POLL_URL, CHECKOUT_COMPLETE_PARAMS);
                // The {0} to {4} placeholders of INITIAL_PAGE_PARAMS stay in the string here and
                // are filled later by GetPaddleSdkInitialPageUrl.
                INITIAL_PAGE_URL = string.Format("{0}{1}", DEV_INITIAL_PAGE_URL, INITIAL_PAGE_PARAMS);
                SIMPLE_CHECKOUT_URL = string.Format("{0}{1}", DEV_SIMPLE_CHECKOUT_URL, SIMPLE_CHECKOUT_PARAMS);
            } else if (bool.Parse(staging))
            {
                CHECKOUT_COMPLETE_POLL_URL = string.Format("{0}{1}", STAGING_CHECKOUT_COMPLETE_POLL_URL, CHECKOUT_COMPLETE_PARAMS);
                INITIAL_PAGE_URL = string.Format("{0}{1}", STAGING_INITIAL_PAGE_URL, INITIAL_PAGE_PARAMS);
                SIMPLE_CHECKOUT_URL = string.Format("{0}{1}", STAGING_SIMPLE_CHECKOUT_URL, SIMPLE_CHECKOUT_PARAMS);
            }
            else
            {
                CHECKOUT_COMPLETE_POLL_URL = string.Format("{0}{1}", PROD_CHECKOUT_COMPLETE_POLL_URL, CHECKOUT_COMPLETE_PARAMS);
                INITIAL_PAGE_URL = string.Format("{0}{1}", PROD_INITIAL_PAGE_URL, INITIAL_PAGE_PARAMS);
                SIMPLE_CHECKOUT_URL = string.Format("{0}{1}", PROD_SIMPLE_CHECKOUT_URL, SIMPLE_CHECKOUT_PARAMS);
            }
        }

        public string GetCheckoutPageUrl(string productId)
        {
            // Fills the {0} of checkout/{0}; e.g. product 123 gives the chosen host followed by
            // checkout/123.
            return string.Format(SIMPLE_CHECKOUT_URL, productId);
        }

        public string GetPaddleSdkInitialPageUrl(string vendorId, string appName, string bundleName, string appVersion, string sdkVersion)
        {
            // Fills the placeholders in order (vendor id, app name, bundle id, app version, SDK
            // version), inserting each value as given; e.g. vendor 42 gives vendor_id=42.
            return string.Format(INITIAL_PAGE_URL, vendorId, appName, bundleName, appVersion, sdkVersion);
        }

        public string GetCheckoutCompleterPollUrl(string transactionId)
        {
            // An empty id yields the bare poll URL, which PaypalHelper uses only for its host.
            return CHECKOUT_COMPLETE_POLL_URL + transactionId;
        }
    }
}
