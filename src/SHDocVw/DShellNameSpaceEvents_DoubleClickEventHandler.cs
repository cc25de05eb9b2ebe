using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Event handler for the Enter or double-click event.
    /// </summary>
    [ComVisible(false)]
    public delegate void DShellNameSpaceEvents_DoubleClickEventHandler();
}
