/*
 * Identifies COM objects by the type name they report through IDispatch type information.
 * GetComTypeName returns an empty string in several cases: the object is null, it is not a COM
 * object, it is not dispatchable, or a type-info call fails. It releases any type info it
 * obtained. GetComType maps that name to an enum value, so unrecognised names and the empty-string
 * cases all become UNKNOWN.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace draterex.mso.host.extensions
{
    public static class ComExtensions
    {
        public static string GetComTypeName(object comObj)
            {
                if (comObj == null)
                    return string.Empty;

                if (!Marshal.IsComObject(comObj))
                    return string.Empty;

                if (comObj is IDispatch == false)
                    return string.Empty;

                var dispatch = comObj as IDispatch;
                if (dispatch == null)
                    return string.Empty;

                ITypeInfo typeInfo = null;
                try
                {
                    // The call asks for type info with index 0 and locale 0. If it throws, no name
                    // can be read, so the method returns an empty string.
                    dispatch.GetTypeInfo(0, 0, out typeInfo);
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                try
                {
                    string name = "";
                    string docString;
                    string helpFile;
                    int helpContext = -1;
                    // An index of -1 requests documentation for the type itself rather than for
                    // one of its members, so name receives the type name.
                    typeInfo.GetDocumentation(
                        index: -1,
                        strName: out name,
                        strDocString: out docString,
                        dwHelpContext: out helpContext,
                        strHelpFile: out helpFile);

                    return name;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                finally
                {
                    if (typeInfo != null)
                        Marshal.ReleaseComObject(typeInfo);
                }
            }

        public static ComTypeEnum GetComType(this object comObj)
        {
            var comTypeName = GetComTypeName(comObj);
            // Matching is exact. "_Slide" gives SLIDE, but "Slide" gives UNKNOWN.
            switch (comTypeName)
            {
                case "_Slide":
                    return ComTypeEnum.SLIDE;

                case "Shape":
                    return ComTypeEnum.SHAPE;

                default:
                    return ComTypeEnum.UNKNOWN;
            }
        }
    }
}
