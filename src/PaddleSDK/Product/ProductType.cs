/*
 * Lists product kinds: SDK product, child product, subscription plan, and plain product.
 */
namespace PaddleSDK.Product
{
    public enum ProductType
    {
        SDKProduct,
        ChildProduct,
        SubscriptionPlan,
        Product
    }
}
