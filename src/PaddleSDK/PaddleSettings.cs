using System.Configuration;

namespace PaddleSDK
{
    /// <summary>
    /// SDK settings, which the host application can supply in its config file under
    /// applicationSettings/PaddleSDK.PaddleSettings.
    /// </summary>
    internal sealed class PaddleSettings : ApplicationSettingsBase
    {
        public static PaddleSettings Default { get; } = (PaddleSettings)Synchronized(new PaddleSettings());

        /// <summary>
        /// A JSON object from product id to analytics write key.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string AnalyticsWriteKeys
        {
            get { return (string)this[nameof(this.AnalyticsWriteKeys)]; }
        }
    }
}
