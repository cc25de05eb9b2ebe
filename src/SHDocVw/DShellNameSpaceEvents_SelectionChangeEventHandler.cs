using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Event handler for the selection change event.
    /// </summary>
    [ComVisible(false)]
    public delegate void DShellNameSpaceEvents_SelectionChangeEventHandler();
}
