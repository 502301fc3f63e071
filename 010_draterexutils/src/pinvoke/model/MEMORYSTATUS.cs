namespace draterex.utils.pinvoke.model {
    /// <summary>
    /// Interop layout for memory status. dwLength must be set to the struct size before a native
    /// call, and the field order must not change.
    /// </summary>
    public struct MEMORYSTATUS {

        /// DWORD->unsigned int
        internal uint dwLength;

        /// DWORD->unsigned int
        internal uint dwMemoryLoad;

        /// DWORD->unsigned int
        internal uint dwTotalPhys;

        /// DWORD->unsigned int
        internal uint dwAvailPhys;

        /// DWORD->unsigned int
        internal uint dwTotalPageFile;

        /// DWORD->unsigned int
        internal uint dwAvailPageFile;

        /// DWORD->unsigned int
        internal uint dwTotalVirtual;

        /// DWORD->unsigned int
        internal uint dwAvailVirtual;
    }
}
