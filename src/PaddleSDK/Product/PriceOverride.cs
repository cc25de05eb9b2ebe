namespace PaddleSDK.Product
{
    /// <summary>
    /// One price that overrides the product configuration; PaddlePrices refuses it without all three values.
    /// </summary>
    public struct PriceOverride
    {
        public string Price { get; set; }
        public string Currency { get; set; }
        public string Authorization { get; set; }
    }
}
