/*
 * Declares the COM picture interface locally, with its own interop attributes, so picture objects
 * can be passed around without referencing the full stdole assembly.
 */
#pragma warning disable CS0108 // Член скрывает наследуемый член: отсутствует ключевое слово new
#pragma warning disable CS1591 // Отсутствует комментарий XML для открытого видимого типа или члена

namespace stdole
{
    /// <summary>
    /// Handle is the default member because it has DispId 0, the IDispatch default-value slot.
    /// </summary>
    [System.Reflection.DefaultMember("Handle")]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface IPictureDisp
    {
        [System.Runtime.InteropServices.DispId(0)]
        int Handle
        {
            // InternalCall means the accessors have no managed body, so every call is dispatched
            // to the COM object.
            [System.Runtime.InteropServices.DispId(0), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        [System.Runtime.InteropServices.DispId(2)]
        int hPal
        {
            [System.Runtime.InteropServices.DispId(2), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // hPal is the only property here that can be written as well as read.
            [System.Runtime.InteropServices.DispId(2), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        [System.Runtime.InteropServices.DispId(3)]
        short Type
        {
            [System.Runtime.InteropServices.DispId(3), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
