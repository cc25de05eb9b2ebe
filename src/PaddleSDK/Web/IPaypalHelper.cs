/*
 * Declares a PayPal helper with an external window flag and calls to register and stop a listener.
 */
namespace PaddleSDK.Web
{
    interface IPaypalHelper
    {
        bool ExternalWindowOpen { get; set; }
        void RegisterListener();
        void StopListener();
    }
}
