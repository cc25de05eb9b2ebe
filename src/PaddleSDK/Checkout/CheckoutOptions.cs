/*
 * A public checkout options type that declares no members.
 */
namespace PaddleSDK.Checkout
{
    public class CheckoutOptions
    {
    }
}
