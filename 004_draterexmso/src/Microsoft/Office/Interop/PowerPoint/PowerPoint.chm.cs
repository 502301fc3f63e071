#pragma warning disable CS0108 // Член скрывает наследуемый член: отсутствует ключевое слово new
#pragma warning disable CS1591 // Отсутствует комментарий XML для открытого видимого типа или члена

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Local type-equivalence copy of the PowerPoint Shape interface; the GUID must match the COM
    /// interface so the runtime treats it as the same type as the full interop assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("91493479-5A91-11CF-8700-00AA0060263B")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface Shape
    {
        /// <summary>
        /// Only members used here are declared; the DispId identifies the member to COM, so it must
        /// stay unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(107)]
        Microsoft.Office.Interop.PowerPoint.FillFormat Fill
        {
            [System.Runtime.InteropServices.DispId(107), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// DefaultMember names Name as the default property, matching the COM default dispatch member
    /// at DispId 0.
    /// </summary>
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("91493442-5A91-11CF-8700-00AA0060263B")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface _Application
    {
        /// <summary>
        /// DispId 0 is the default member; the string is marshalled back as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string Name
        {
            [System.Runtime.InteropServices.DispId(0), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
