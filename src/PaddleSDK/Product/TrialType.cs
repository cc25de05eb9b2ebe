/*
 * Lists trial kinds: none, unlimited, or limited; None is the zero default.
 */
namespace PaddleSDK.Product
{
    public enum TrialType
    {
        None,
        Unlimited,
        Limited
    }
}
