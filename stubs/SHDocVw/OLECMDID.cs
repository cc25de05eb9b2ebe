// Stand-in for a command id of Internet Explorer's automation (SHDocVw), which is not on this
// machine; only the value that the SDK passes.
namespace SHDocVw
{
    public enum OLECMDID
    {
        OLECMDID_OPTICAL_ZOOM = 63
    }
}
