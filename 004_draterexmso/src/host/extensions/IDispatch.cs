using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace draterex.mso.host.extensions
{
    /// <summary>
    /// The COM IDispatch interface, through which ComExtensions asks an Office object for its type
    /// info. Methods follow the vtable order; GetIDsOfNames and Invoke are not called and are left out.
    /// </summary>
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDispatch
    {
        int GetTypeInfoCount();
        void GetTypeInfo(int iTInfo, int lcid, out ITypeInfo typeInfo);
    }
}
