/*
 * Declares getting, setting and removing a credential per product ID; setting and removing report
 * success as a bool.
 */
namespace PaddleSDK.Util
{
	interface ICredentialManager
	{
		string GetCredential(string productId);
		bool SetCredential(string productId, string password);
		bool RemoveCredential(string productId);
    }
}
