/*
 * Interop layouts of the shell file-operation structure, plus the operation codes for its wFunc
 * field. The two structs hold the same fields and differ only in packing, so their field offsets
 * differ.
 */
using System;
using System.Runtime.InteropServices;

namespace draterex.utils.pinvoke.model {
    /// <summary>
    /// Pack = 1 removes padding. In a 64-bit process, pFrom follows the 8-byte hwnd and 4-byte
    /// wFunc at offset 12, where default alignment puts it at 16. In a 32-bit process both layouts
    /// put it at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
    public struct SHFILEOPSTRUCT {
        /// HWND->HWND__*
        internal System.IntPtr hwnd;

        /// UINT->unsigned int
        internal uint wFunc;

        /// LPCSTR->CHAR*
        [MarshalAs(UnmanagedType.LPTStr)]
        internal string pFrom;

        /// LPCSTR->CHAR*
        [MarshalAs(UnmanagedType.LPTStr)]
        internal string pTo;

        /// FILEOP_FLAGS->WORD
        internal ushort fFlags;

        /// BOOL->int
        internal bool fAnyOperationsAborted;

        /// LPVOID->void*
        internal System.IntPtr hNameMappings;

        /// LPCSTR->CHAR*
        [MarshalAs(UnmanagedType.LPTStr)]
        internal string lpszProgressTitle;
    }

    /// <summary>
    /// Uses default alignment, so padding is inserted wherever a field needs a larger boundary.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEOPSTRUCT64 {
        /// HWND->HWND__*
        internal System.IntPtr hwnd;

        /// UINT->unsigned int
        internal uint wFunc;

        /// LPCSTR->CHAR*
        [MarshalAs(UnmanagedType.LPTStr)]
        internal string pFrom;

        /// LPCSTR->CHAR*
        [MarshalAs(UnmanagedType.LPTStr)]
        internal string pTo;

        /// FILEOP_FLAGS->WORD
        internal ushort fFlags;

        /// BOOL->int
        internal bool fAnyOperationsAborted;

        /// LPVOID->void*
        internal System.IntPtr hNameMappings;

        /// LPCSTR->CHAR*
        [MarshalAs(UnmanagedType.LPTStr)]
        internal string lpszProgressTitle;
    }

    /// <summary>
    /// Has a uint base type so its values match the type of the wFunc field.
    /// </summary>
    public enum SHFileOperationType : uint {
        FO_MOVE = 0x0001,
        FO_COPY = 0x0002,
        FO_DELETE = 0x0003,
        FO_RENAME = 0x0004,
    }
}
