/*
 * Lists verification outcomes; Unverified is the zero default and is distinct from UnableToVerify.
 */
namespace PaddleSDK.Product
{   
    public enum VerificationState
    {
        Unverified,
        Verified,
        UnableToVerify
    }
}
