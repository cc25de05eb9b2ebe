using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Provides events specific to the ShellWindows object.
    /// </summary>
    [ComVisible(true)]
    [Guid("FE4106E0-399A-11D0-A48C-00A0C90A8F39")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface DShellWindowsEvents
    {
        /// <summary>
        /// Occurs when ShellWindows instance has been registered.
        /// </summary>
        [PreserveSig]
        [DispId(200)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WindowRegistered([In] int lCookie);

        /// <summary>
        /// Occurs when ShellWindows instance has been revoked.
        /// </summary>
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(201)]
        void WindowRevoked([In] int lCookie);
    }
}
