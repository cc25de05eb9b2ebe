/*
 * Identifies a product by id; analytics write keys are looked up by this id.
 */
namespace PaddleSDK.Product
{
    public class PaddleProduct
    {
        public string ProductId { get; set; }
    }
}
