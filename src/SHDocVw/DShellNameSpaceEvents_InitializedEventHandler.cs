using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Event handler for the initialized event.
    /// </summary>
    /// <remarks>
    /// fires on initialization.
    /// </remarks>
    [ComVisible(false)]
    public delegate void DShellNameSpaceEvents_InitializedEventHandler();
}
