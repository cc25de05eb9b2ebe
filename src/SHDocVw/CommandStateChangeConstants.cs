using System;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Specifies the current command state.
    /// </summary>
    [Guid("34A226E0-DF30-11CF-89A9-00A0C9054129")]
    [ComVisible(true)]
    public enum CommandStateChangeConstants
    {
        /// <summary>
        /// -1 has every bit set, so test with equality; a bitwise check for 1 or 2 would also match
        /// it.
        /// </summary>
        CSC_UPDATECOMMANDS = -1,
        CSC_NAVIGATEFORWARD = 1,  // Indicates the state of the navigation "forward" command.
        CSC_NAVIGATEBACK = 2  // Indicates the state of the navigation "back" command.
    }
}
