/*
 * Declares a license recovery window tied to a product that can be shown normally or as a dialog.
 * Its completion and error events use argument classes that carry no data, so handlers learn only
 * which one fired.
 */
using System;
using PaddleSDK.Product;

namespace PaddleSDK.Licensing
{
    public interface ILicenseRecoveryWindow
    {
        event LicensingRecoveryCompleteEventHandler RecoveryCompleteEvent;
        event LicensingRecoveryErrorEventHandler RecoveryErrorEvent;
        PaddleProduct Product { get; set; }
        void Show();
        void ShowDialog();
    }

    public delegate void LicensingRecoveryCompleteEventHandler(object sender, LicensingRecoveryCompleteEventArgs e);
    public delegate void LicensingRecoveryErrorEventHandler(object sender, LicensingRecoveryErrorEventArgs e);

    public class LicensingRecoveryCompleteEventArgs : EventArgs
    {
    }

    public class LicensingRecoveryErrorEventArgs : EventArgs
    {
    }
}
