/*
 * Builds one internal analytics event from its name and a Data dictionary that forms the JSON
 * payload. Data holds a Unix timestamp, the SDK version, the device identity and a nested metadata
 * map describing the product, vendor, OS, host application, language and screen. The public
 * constants supply event names, dialog close reasons, display types, sources and metadata keys.
 * Construction reads Paddle.Instance, the primary screen and a located IDeviceInfo, so all three
 * must be available whenever an event is created.
 */
using Newtonsoft.Json;
using PaddleSDK.Extensions;
using PaddleSDK.Util;
using PaddleSDK.Util.ServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace PaddleSDK.Analytics.Internal
{
    internal class InternalAnalyticsEvent
    {
        /// <summary>
        /// Name is excluded from JSON, so only Data is sent and written to the queue file.
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }
        /// <summary>
        /// Data is the whole serialized event; its "metadata" entry holds the nested string map
        /// built in the constructor.
        /// </summary>
        public Dictionary<string, object> Data { get; set; }

        /// <summary>
        /// Event names; the internal tracker's debugger whitelist uses the same "App.launched" and
        /// "App.closed" strings as literals.
        /// </summary>
        public const string EVENT_APP_LAUNCHED = "App.launched";
        public const string EVENT_APP_CLOSED = "App.closed";

        public const string EVENT_UI_ACTIVATION_SHOW = "UI.activation.show";
        public const string EVENT_UI_ACTIVATION_CLOSE = "UI.activation.close";
        public const string EVENT_UI_ACTIVATION_PREVENTED = "UI.activation.prevented";

        public const string EVENT_UI_LICENSE_RECOVERY_SHOW = "UI.activation.licenserecovery.show";
        public const string EVENT_UI_LICENSE_RECOVERY_CLOSE = "UI.activation.licenserecovery.close";
        public const string EVENT_UI_LICENSE_RECOVERY_PREVENTED = "UI.activation.licenserecovery.prevented";

        public const string EVENT_UI_CHECKOUT_SHOW = "UI.checkout.show";
        public const string EVENT_UI_CHECKOUT_CLOSE = "UI.checkout.close";
        public const string EVENT_UI_CHECKOUT_PREVENTED = "UI.checkout.prevented";

        public const string EVENT_UI_PRODUCT_ACCESS_SHOW = "UI.productaccess.show";
        public const string EVENT_UI_PRODUCT_ACCESS_CLOSE = "UI.productaccess.close";
        public const string EVENT_UI_PRODUCT_ACCESS_PREVENTED = "UI.productaccess.prevented";

        public const string EVENT_UI_CLOSE_CANCELLED = "cancelled";

        public const string EVENT_UI_CLOSE_ACTIVATION_SUCCESS = "activation_success";
        public const string EVENT_UI_CLOSE_DEACTIVATION_SUCCESS = "deactivation_success";

        public const string EVENT_UI_CLOSE_SHOW_CHECKOUT = "show_checkout";
        public const string EVENT_UI_CLOSE_CHECKOUT_FLAGGED = "checkout_flagged";
        public const string EVENT_UI_CLOSE_CHECKOUT_PURCHASED = "checkout_purchased";
        public const string EVENT_UI_CLOSE_CHECKOUT_NO_LICENSE_CODE = "checkout_no_license_code";
        public const string EVENT_UI_CLOSE_CHECKOUT_SLOW_ORDER_POLLING = "checkout_slow_order_polling";

        public const string EVENT_UI_CLOSE_SHOW_ACTIVATE = "show_activate";
        public const string EVENT_UI_CLOSE_DISMISS_TRIAL = "dismiss_trial";
        public const string EVENT_UI_CLOSE_CONTINUE_TRIAL = "continue_trial";

        public const string EVENT_UI_CLOSE_RECOVERY_ABORTED = "recovery_aborted";
        public const string EVENT_UI_CLOSE_RECOVERY_SUCCESSFUL = "recovery_successful";
        public const string EVENT_UI_CLOSE_RECOVERY_FAILED = "recovery_failed";

        /// <summary>
        /// Display type and source values, followed by the metadata key names under which dialog
        /// details are stored.
        /// </summary>
        public const string EVENT_UI_DISPLAY_TYPE_WINDOW = "window";
        public const string EVENT_UI_DISPLAY_TYPE_SHEET = "sheet";
        public const string EVENT_UI_DISPLAY_TYPE_ALERT = "alert";
        public const string EVENT_UI_DISPLAY_TYPE_CUSTOM = "custom";
        public const string EVENT_UI_DISPLAY_TYPE_EXTERNAL_BROWSER = "external_browser";

        public const string EVENT_UI_SOURCE_SELLER = "seller";
        public const string EVENT_UI_SOURCE_FLOW = "flow";

        public const string EVENT_METADATA_KEY_DIALOG_DISPLAY_TYPE = "dialog_display_type";
        public const string EVENT_METADATA_KEY_DIALOG_SOURCE = "dialog_source";
        public const string EVENT_METADATA_KEY_DIALOG_CLOSE_REASON = "dialog_close_reason";

        /// <summary>
        /// Names reported when a queue or product file cannot be read or written; the trackers pass
        /// "Analytics.internal.file.error" and "Analytics.file.error" as literals rather than
        /// through these constants.
        /// </summary>
        public const string PAD_INTERNAL_EVENT_SDK_DIRECTORY_ERROR = "SDK.directory.error";
        public const string PAD_INTERNAL_EVENT_EXTERNAL_ANALYTICS_FILE_ERROR = "Analytics.file.error";
        public const string PAD_INTERNAL_EVENT_INTERNAL_ANALYTICS_FILE_ERROR = "Analytics.internal.file.error";
        public const string PAD_INTERNAL_EVENT_PRODUCT_FILE_ERROR = "Product.file.error";
        public const string PAD_INTERNAL_EVENT_PRODUCT_LICENSE_FILE_ERROR = "Product.license.file.error";

        /// <summary>
        /// additionalMetadata may be null. Its entries are added to the standard metadata with
        /// Dictionary.Add, so a key that repeats a standard one, such as "os", throws
        /// ArgumentException.
        /// </summary>
        public InternalAnalyticsEvent(string name, Dictionary<string, string> additionalMetadata)
        {
            Name = name;

            Dictionary<string, string> metadata = new Dictionary<string, string>
            {
                { "initialisation_product_id", Paddle.Instance.ProductId },
                { "vendor_id", Paddle.Instance.VendorId },
                { "os", "Windows" },
                { "os_version", string.Format("{0}.{1}", Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor) },
                { "os_build_version", Environment.OSVersion.Version.Build.ToString() },
                { "app_name", AssemblyHelper.GetEntryAssemblyName() },
                { "app_identifier", AssemblyHelper.GetEntryAssemblyName() },
                { "app_version", string.Format("{0}.{1}.{2}", AssemblyHelper.GetEntryAssemblyVersion().Major, AssemblyHelper.GetEntryAssemblyVersion().Minor, AssemblyHelper.GetEntryAssemblyVersion().Revision) },
                { "app_build", AssemblyHelper.GetEntryAssemblyVersion().Build.ToString() },
                { "app_scheme", Debugger.IsAttached ? "DEBUG" : "RELEASE" },
                { "app_language", CultureInfo.CurrentCulture.TwoLetterISOLanguageName },
                { "screen_resolution", string.Format("{0}x{1}", Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height) },
                { "screen_scale_factor", Paddle.Instance.ScalingFactor.ToString() },
                { "interface_mode", "n/a" },
                { "device_identifier", ServiceLocator.Locator.GetInstance<IDeviceInfo>().GetDeviceIdentifier() }
            };

            if (additionalMetadata != null)
            {
                foreach (KeyValuePair<string, string> item in additionalMetadata)
                {
                    metadata.Add(item.Key, item.Value);
                }
            }

            // date is whole seconds since the Unix epoch in UTC, truncated by the int cast.
            // source_version and source_build split the executing assembly's version the same way
            // as app_version and app_build, and identity repeats device_identifier.
            Data = new Dictionary<string, object>
            {
                { "date", (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds },
                { "source", "SDK" },
                { "source_version", string.Format("{0}.{1}.{2}", Assembly.GetExecutingAssembly().GetName().Version.Major, Assembly.GetExecutingAssembly().GetName().Version.Minor, Assembly.GetExecutingAssembly().GetName().Version.Revision) },
                { "source_build", Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() },
                { "identity", ServiceLocator.Locator.GetInstance<IDeviceInfo>().GetDeviceIdentifier() },
                { "event_name", name },
                { "metadata", metadata },
            };
        }
    }
}
