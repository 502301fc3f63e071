#pragma warning disable CS1591

namespace Microsoft.Office.Interop.Word 
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Word application interface declared for type equivalence; the GUID must equal the COM
    /// interface identifier.
    /// </summary>
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("00020970-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface _Application
    {
        /// <summary>
        /// DispId 0 marks Name as the default member that late-bound callers reach.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
