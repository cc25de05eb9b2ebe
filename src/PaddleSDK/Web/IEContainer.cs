/*
 * Pairs an Internet Explorer window with the cookie that identifies it in shell-window events.
 */
using SHDocVw;

namespace PaddleSDK.Web
{
    internal class IEContainer
    {
        public int Cookie { get; set; }

        public InternetExplorer IE { get; set; }
    }
}
