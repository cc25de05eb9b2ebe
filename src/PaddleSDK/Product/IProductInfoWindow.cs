/*
 * Declares a product info window that can be shown, shown as a dialog, or closed.
 */
namespace PaddleSDK.Product
{
    public interface IProductInfoWindow
    {
        PaddleProduct Product { get; set; }
        void Show();
        void ShowDialog();
        void Close();
    }
}
