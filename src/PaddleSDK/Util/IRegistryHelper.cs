/*
 * Declares a registry read by key and value name that also takes a default value.
 */
namespace PaddleSDK.Util
{
    interface IRegistryHelper
    {
        object GetValue(string key, string valueName, object defaultValue);
    }
}
