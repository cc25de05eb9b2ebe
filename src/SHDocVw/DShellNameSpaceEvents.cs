using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// Provides events specific to a DShellNameSpace object.
    /// </summary>
    [ComVisible(true)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("55136806-B2DE-11D1-B9F2-00A0C98BC547")]
    [ComImport]
    public interface DShellNameSpaceEvents
    {
        /// <summary>
        /// Fires when the selection changes.
        /// </summary>
        [PreserveSig]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FavoritesSelectionChange([In] int cItems, [In] int hItem, [In][MarshalAs(UnmanagedType.BStr)] string strName, [In][MarshalAs(UnmanagedType.BStr)] string strUrl, [In] int cVisits, [In][MarshalAs(UnmanagedType.BStr)] string strDate, [In] int fAvailableOffline);

        /// <summary>
        /// Fires when the selection changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig]
        [DispId(2)]
        void SelectionChange();

        /// <summary>
        /// Used to indicate the Enter or double-click event.
        /// </summary>
        [PreserveSig]
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoubleClick();

        /// <summary>
        /// Fires on initialization.
        /// </summary>
        [PreserveSig]
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Initialized();
    }
}
