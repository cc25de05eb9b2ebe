/*
 * Passes registry reads straight to Registry.GetValue behind IRegistryHelper, so callers resolve
 * it through that interface.
 */
using Microsoft.Win32;

namespace PaddleSDK.Util
{
    internal class RegistryHelper : IRegistryHelper
    {
        public object GetValue(string key, string valueName, object defaultValue)
        {
            return Registry.GetValue(key, valueName, defaultValue);
        }
    }
}
