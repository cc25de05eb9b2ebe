/*
 * Declares the checkout contract: options set by property or method, a submitted email, and five
 * events that span a checkout and the start of licensing. Each event has its own delegate and an
 * empty EventArgs subclass, so handlers learn only the sender and which event fired.
 */
using System;

namespace PaddleSDK.Checkout
{
    interface ICheckout
    {
        CheckoutOptions CheckoutOptions { get; set; }
        /// <summary>
        /// The email is write-only, so callers can supply it but cannot read it back through this
        /// interface.
        /// </summary>
        string UserSubmittedEmail { set; }
        void SetCheckoutOptions(CheckoutOptions options);

        event TransactionCompleteEventHandler TransactionCompleteEvent;
        event TransactionBeginEventHandler TransactionBeginEvent;
        event TransactionErrorEventHandler TransactionErrorEvent;
        event PageSumbittedEventHandler PageSubmitted;
        event LicensingStartingEventHandler LicensingStarting;
    }

    public delegate void LicensingStartingEventHandler(object sender, LicensingStartingEventArgs e);
    public delegate void PageSumbittedEventHandler(object sender, PageSubmittedEventArgs e);
    public delegate void TransactionBeginEventHandler(object sender, TransactionBeginEventArgs e);
    public delegate void TransactionCompleteEventHandler(object sender, TransactionCompleteEventArgs e);
    public delegate void TransactionErrorEventHandler(object sender, TransactionErrorEventArgs e);

    public class LicensingStartingEventArgs : EventArgs
    {
    }

    public class PageSubmittedEventArgs : EventArgs
    {
    }

    public class TransactionBeginEventArgs : EventArgs
    {
    }

    public class TransactionCompleteEventArgs : EventArgs
    {
    }

    public class TransactionErrorEventArgs : EventArgs
    {
    }
}
