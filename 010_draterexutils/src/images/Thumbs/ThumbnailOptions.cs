/*
 * Bit flags for thumbnail requests that combine with OR; for example BiggerSizeOk | InCacheOnly is
 * 0x11.
 */
using System;
using Microsoft.WindowsAPICodePack.Shell;



namespace draterex.utils.images.Thumbs {
    [Flags]
    public enum ThumbnailOptions {
        None = 0x000,
        BiggerSizeOk = 0x0001,
        InMemoryOnly = 0x0002,
        IconOnly = 0x0004,
        ThumbnailOnly = 0x0008,
        InCacheOnly = 0x0010,
    }
}
