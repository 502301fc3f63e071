/*
 * Typed access to a workbook's built-in and custom document properties through the Office
 * DocumentProperties objects. Values pass through dynamic, so a wrong T fails at runtime, not at
 * compile time. Custom properties are found by exact name and are created on first set. The
 * package subject is read from the saved file on disk, not from the open workbook.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

using draterex.infra.services.logging;
using draterex.mso.host.extensions;
using draterex.mso.host;



namespace draterex.mso.xl.extensions
{
    public static class BookPropsExtensions
    {
        // built-in props
        public static DocumentProperties GetBuiltInProperties(this Workbook book)
        {
            dynamic props = book.BuiltinDocumentProperties;
            return (DocumentProperties)props;
        }

        public static DocumentProperty GetBuiltInPropertyObject(this Workbook book, EnumPropBuiltIn propId)
        {
            return book.GetBuiltInProperties()[propId];
        }

        /// <summary>
        /// The value goes through dynamic before the cast to T, so the conversion is resolved at
        /// runtime and throws if the value cannot become T.
        /// </summary>
        public static T GetBuiltInProperty<T>(this Workbook book, EnumPropBuiltIn propId)
        {
            DocumentProperty prop = book.GetBuiltInPropertyObject(propId);
            dynamic value = prop.Value;
            return (T)value;
        }


        public static void SetBuiltInProperty<T>(this Workbook book, EnumPropBuiltIn propId, T value)
        {
            MsoDocProperties msoType = value.GetMsoPropertyType<T>();
            DocumentProperty prop = book.GetBuiltInPropertyObject(propId);
            prop.Value = value;
        }


        // custom props
        public static DocumentProperties GetPropertiesCustom(this Workbook book)
        {
            dynamic props = book.CustomDocumentProperties;
            return (DocumentProperties)props;
        }


        public static DocumentProperty GetPropertyCustom(this Workbook book, string propName)
        {
            // Matching is case-sensitive. SingleOrDefault gives null when no property matches and
            // throws if more than one does.
            return book.GetPropertiesCustom().Cast<DocumentProperty>().SingleOrDefault(p => p.Name == propName);
        }

        public static bool PropertyCustomExists(this Workbook book, string propName)
        {
            return book.GetPropertyCustom(propName) != null;
        }

        public static void DeletePropertyCustom(this Workbook book, string propName)
        {
            // Does nothing when the property does not exist.
            book.GetPropertyCustom(propName)?.Delete();
        }

        public static T GetPropertyCustomValue<T>(this Workbook book, string propName)
        {
            DocumentProperty prop = book.GetPropertyCustom(propName);
            return prop.GetPropertyCustomValue<T>();
        }

        public static void SetPropertyCustomValue<T>(this Workbook book, string propName, T propValue)
        {
            MsoDocProperties msoType = propValue.GetMsoPropertyType<T>();
            DocumentProperty prop = book.GetPropertyCustom(propName);
            // An existing property only gets a new Value. A missing one is added unlinked, with
            // the Office type taken from T.
            if (prop != null)
            {
                prop.Value = propValue;
            }
            else
            {
                book.GetPropertiesCustom().Add(propName, LinkToContent: false, Type: msoType, Value: propValue);
            }
        }

        public static string GetPackagePropertySubject(this Workbook book)
        {
            string result = "";
            // Opens the file at FullName read-only as an Open Packaging Conventions package.
            // Changes not yet saved are not seen, and a file that is not such a package makes
            // Package.Open throw.
            using (Package pkg = Package.Open(book.FullName, FileMode.Open, FileAccess.Read))
            {
                result = pkg.PackageProperties.Subject;
            }
            return result;
        }
    }
}
