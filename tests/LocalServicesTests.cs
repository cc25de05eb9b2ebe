/*
 * Checks the local helpers: credential storage, text encryption and hashing, registry reads and
 * the production checkout URLs. Services come either from ServiceLocator or from direct
 * construction. A credential written through one instance is read back through another, so the
 * stored value does not live only in one object. The registry test writes a value under the
 * current user's key before reading it.
 */
using Microsoft.Win32;
using PaddleSDK.Security;
using PaddleSDK.Util;
using PaddleSDK.Util.ServiceLocator;
using System.Security.Cryptography;
using Xunit;

namespace PaddleSDK.Tests
{
    public class LocalServicesTests
    {
        [Fact]
        public void CredentialIsReadBackUntilRemoved()
        {
            // Removing first clears any credential left by an earlier run, so SetCredential starts
            // from nothing.
            new CredentialManager().RemoveCredential("credential-test");
            Assert.True(ServiceLocator.Locator.GetInstance<ICredentialManager>().SetCredential("credential-test", "2026-12-13"));

            CredentialManager second = new CredentialManager();
            Assert.Equal("2026-12-13", second.GetCredential("credential-test"));
            Assert.True(second.RemoveCredential("credential-test"));
            // The second removal returns false, and a missing credential reads back as an empty
            // string, not null.
            Assert.False(second.RemoveCredential("credential-test"));
            Assert.Equal(string.Empty, second.GetCredential("credential-test"));
        }

        [Fact]
        public void EncryptedTextComesBackOnlyWithItsKeyAndHashesAreMd5Hex()
        {
            // The text includes a non-ASCII character, so the round trip also checks the text
            // encoding.
            byte[] encrypted = Cryptography.EncryptData("licence ✓ data", "key-one");
            Assert.Equal("licence ✓ data", Cryptography.DecryptData(encrypted, "key-one"));

            string wrong = null;
            // A wrong key may either throw CryptographicException or decrypt to other text; both
            // outcomes are accepted, as long as the original text does not come back.
            try
            {
                wrong = Cryptography.DecryptData(encrypted, "key-two");
            }
            catch (CryptographicException)
            {
            }
            Assert.NotEqual("licence ✓ data", wrong);

            // The expected hash is an exact value of 32 lowercase hex digits, which fixes both the
            // format and the letter case.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Cryptography.HashString("abc"));
        }

        [Fact]
        public void RegistryValueIsReadOrTheDefaultGiven()
        {
            const string key = @"HKEY_CURRENT_USER\Software\PaddleSDK.Tests";
            Registry.SetValue(key, "Stored", "value");
            IRegistryHelper registry = ServiceLocator.Locator.GetInstance<IRegistryHelper>();

            Assert.Equal("value", registry.GetValue(key, "Stored", "default"));
            // A name that is missing under an existing key yields the default given.
            Assert.Equal("default", registry.GetValue(key, "Missing", "default"));
        }

        [Fact]
        public void ProductionCheckoutUrls()
        {
            // Each URL is built from a fixed production address with the arguments appended; the
            // initial page URL also adds sdk_platform and passthrough_base64 itself.
            Assert.Equal("https://pay.paddle.com/checkout/500000", UrlManager.Instance.GetCheckoutPageUrl("500000"));
            Assert.Equal("https://checkout.paddle.com/api/1.0/order?checkout_id=abc", UrlManager.Instance.GetCheckoutCompleterPollUrl("abc"));
            Assert.Equal(
                "https://cdn.paddle.com/sdk/checkout.html?vendor_id=1000&application_name=App&bundle_identifier=App.Bundle&application_version=1.2&sdk_version=3.0&sdk_platform=windows&passthrough_base64=true",
                UrlManager.Instance.GetPaddleSdkInitialPageUrl("1000", "App", "App.Bundle", "1.2", "3.0"));
        }
    }
}
