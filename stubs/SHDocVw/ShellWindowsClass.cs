// Stand-in for Internet Explorer's automation (SHDocVw.ShellWindows), which is not on this
// machine: it holds the stand-in browser windows open in this process and tells every listener
// when one is registered or revoked.
using System.Collections.Generic;

namespace SHDocVw
{
    public class ShellWindowsClass
    {
        private static readonly List<InternetExplorer> windows = new List<InternetExplorer>();
        private static int lastCookie;
        private static DShellWindowsEvents_WindowRegisteredEventHandler registered;
        private static DShellWindowsEvents_WindowRevokedEventHandler revoked;

        public event DShellWindowsEvents_WindowRegisteredEventHandler WindowRegistered
        {
            add { registered += value; }
            remove { registered -= value; }
        }

        public event DShellWindowsEvents_WindowRevokedEventHandler WindowRevoked
        {
            add { revoked += value; }
            remove { revoked -= value; }
        }

        public int Count
        {
            get { lock (windows) { return windows.Count; } }
        }

        public object Item(object index)
        {
            lock (windows)
            {
                return windows[(int)index];
            }
        }

        internal static int Register(InternetExplorer window)
        {
            int cookie;
            lock (windows)
            {
                windows.Add(window);
                cookie = ++lastCookie;
            }
            registered?.Invoke(cookie);
            return cookie;
        }

        internal static void Revoke(InternetExplorer window, int cookie)
        {
            lock (windows)
            {
                if (!windows.Remove(window))
                {
                    return;
                }
            }
            revoked?.Invoke(cookie);
        }
    }
}
