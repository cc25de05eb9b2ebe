/*
 * Maps API error names to explicit numeric codes; the values are sparse, so casting an unlisted
 * code gives a value with no name.
 */
namespace PaddleSDK.Api
{
    enum ApiErrorCode
    {
        BadLicense = 100,
        BadAPIKey = 102,
        LicenseCodeUtilized = 104,
        LicenseNotActive = 105,
        BadActivation = 106,
        AccessDenied = 107,
        BadProduct = 108,
        BadCurrency = 109,
        LicenseDoesNotMatchProduct = 138,
        LicenseExpired = 140
    }
}
