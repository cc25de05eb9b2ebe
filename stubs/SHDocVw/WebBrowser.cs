// Stand-in for the automation object of an embedded Internet Explorer (SHDocVw.WebBrowser), which
// is not on this machine; the SDK only passes it on.
namespace SHDocVw
{
    public interface WebBrowser
    {
    }
}
