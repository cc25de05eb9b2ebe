// Stand-in for a command option of Internet Explorer's automation (SHDocVw), which is not on this
// machine; only the value that the SDK passes.
namespace SHDocVw
{
    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DODEFAULT = 0
    }
}
