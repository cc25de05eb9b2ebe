using System;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Delegate for the WindowRegistered event.
    /// </summary>
    [ComVisible(false)]
    public delegate void DShellWindowsEvents_WindowRegisteredEventHandler([In] int lCookie);
}
