/*
 * Saves, reads and deletes one string per product in the Windows credential store. Each entry is
 * keyed by the entry assembly name and the product id, so different host applications keep
 * separate values.
 */
using CredentialManagement;

namespace PaddleSDK.Util
{
    internal class CredentialManager : ICredentialManager
    {
        private static readonly string TARGET = "Paddle-{0}-{1}";
        private static readonly string KEY_TRIAL_START_DATE = "Paddle-{0}-{1}-SD";

        public string GetCredential(string productId)
        {
            // All three methods build Target from the same format, so Get and Remove find what Set
            // saved; a missing entry yields an empty string, not null.
            var credential = new Credential { Target = string.Format(TARGET, AssemblyHelper.GetEntryAssemblyName(), productId) };
            var found = credential.Load();
            if (!found)
            {
                return string.Empty;
            }
            return credential.Password;
        }

        public bool RemoveCredential(string productId)
        {
            var credential = new Credential { Target = string.Format(TARGET, AssemblyHelper.GetEntryAssemblyName(), productId) };
            return credential.Delete();
        }

        public bool SetCredential(string productId, string value)
        {
            // LocalComputer persistence keeps the entry across logon sessions on this machine
            // only.
            var credential = new Credential
            {
                Username = string.Format(KEY_TRIAL_START_DATE, AssemblyHelper.GetEntryAssemblyName(), productId),
                Password = value,
                Target = string.Format(TARGET, AssemblyHelper.GetEntryAssemblyName(), productId),
                PersistanceType = PersistanceType.LocalComputer
            };
            return credential.Save();
        }
    }

}
