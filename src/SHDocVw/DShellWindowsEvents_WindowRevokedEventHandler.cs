using System;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Delegate for the WindowRevoked event.
    /// </summary>
    [ComVisible(false)]
    public delegate void DShellWindowsEvents_WindowRevokedEventHandler([In] int lCookie);
}
