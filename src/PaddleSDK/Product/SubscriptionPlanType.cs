namespace PaddleSDK.Product
{
    // Match the API string that indicates renewal frequency.
    public enum SubscriptionPlanType
    {
        /// <summary>
        /// Year is first, so an unset value reads as Year.
        /// </summary>
        Year,
        Month,
        Week,
        Day
    }
}
