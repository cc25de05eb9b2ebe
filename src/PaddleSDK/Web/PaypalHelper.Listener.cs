/*
 * Watches shell windows while listening. Each newly registered Internet Explorer window is
 * recorded once with its cookie, gets the navigation handlers, and sets ExternalWindowOpen.
 */
using SHDocVw;
using System.Collections.Generic;
using System.Linq;

namespace PaddleSDK.Web
{
    internal partial class PaypalHelper
    {
        public void RegisterListener()
        {
            // Starts a fresh list, so windows tracked before are dropped from it; StopListener
            // needs this method to have run first.
            this.currentIEHandles = new List<IEContainer>();
            this.shellWindows = new ShellWindowsClass();
            this.shellWindows.WindowRegistered += this.WindowRegistered;
            this.shellWindows.WindowRevoked += this.WindowRevoked;
        }

        /// <summary>
        /// Stops tracking new windows; windows already tracked keep their handlers.
        /// </summary>
        public void StopListener()
        {
            this.shellWindows.WindowRegistered -= this.WindowRegistered;
        }

        private void WindowRegistered(int lCookie)
        {
            // The window just registered is the last one in the collection.
            InternetExplorer ie = this.shellWindows.Item(this.shellWindows.Count - 1) as InternetExplorer;
            // Windows that are not InternetExplorer, and windows already tracked, are skipped, so
            // each window gets its handlers once.
            if (ie == null || this.currentIEHandles.Any(i => i.IE == ie))
            {
                return;
            }

            this.currentIEHandles.Add(new IEContainer { Cookie = lCookie, IE = ie });
            ie.BeforeNavigate2 += this.BeforeNavigate;
            ie.NavigateComplete2 += this.NavigateComplete;
            this.ExternalWindowOpen = true;
        }
    }
}
