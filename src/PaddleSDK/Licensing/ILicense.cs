/*
 * Declares events for licensing completion and failure; both argument classes are empty, so
 * handlers get no details beyond the sender and which event fired.
 */
using System;

namespace PaddleSDK.Licensing
{
    public interface ILicense
    {
        event LicensingCompleteEventHandler LicensingCompleteEvent;
        event LicensingErrorEventHandler LicensingErrorEvent;
    }

    public delegate void LicensingCompleteEventHandler(object sender, LicensingCompleteEventArgs e);
    public delegate void LicensingErrorEventHandler(object sender, LicensingErrorEventArgs e);

    public class LicensingCompleteEventArgs : EventArgs
    {
    }

    public class LicensingErrorEventArgs : EventArgs
    {
    }
}
