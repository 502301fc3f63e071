/*
 * Bit flags for a move-file call. Each member is a separate bit, so they combine with OR; for
 * example REPLACE_EXISTING | WRITE_THROUGH is 0x9.
 */
using System;

namespace draterex.utils.pinvoke.model {
    [Flags]
    public enum MoveFileExFlags {
        MOVEFILE_REPLACE_EXISTING = 0x00000001, 
        MOVEFILE_COPY_ALLOWED = 0x00000002, 
        MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004, 
        MOVEFILE_WRITE_THROUGH = 0x00000008
    }
}
