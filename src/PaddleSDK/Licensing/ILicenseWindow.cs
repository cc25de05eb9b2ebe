/*
 * Declares a product-bound license window, shown normally or as a dialog, that reuses the
 * completion and error event types of ILicense.
 */
using PaddleSDK.Product;

namespace PaddleSDK.Licensing
{
    public interface ILicenseWindow
    {
        event LicensingCompleteEventHandler LicensingCompleteEvent;
        event LicensingErrorEventHandler LicensingErrorEvent;
        PaddleProduct Product { get; set; }
        void Show();
        void ShowDialog();
    }
}
