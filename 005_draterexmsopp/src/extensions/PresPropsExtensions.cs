/*
 * Reads and writes presentation document properties: the built-in set, the custom set, and the
 * Subject stored in the saved file's package. Custom property lookups go through a scan of the
 * custom collection by exact name. The custom setter either updates a found property or adds one
 * typed through MsoPropsExtensions. The package read opens the file on disk, apart from the live
 * presentation object.
 */
using draterex.mso.host;
using draterex.mso.host.extensions;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.IO.Packaging;
using System.Linq;

namespace draterex.mso.pp.extensions
{
    public static class PresPropsExtensions
    {
        #region builtin props

        public static DocumentProperties GetBuiltInProperties(this Presentation pres)
        {
            return (DocumentProperties)pres.BuiltInDocumentProperties;
        }

        public static DocumentProperty GetBuiltInPropertyObject(this Presentation pres, EnumPropBuiltIn propId)
        {
            return pres.GetBuiltInProperties()[propId];
        }

        public static T GetBuiltInProperty<T>(this Presentation pres, EnumPropBuiltIn propId)
        {
            var prop = pres.GetBuiltInPropertyObject(propId);
            // A null property object gives default(T). Otherwise the value is cast directly, so a
            // mismatched T throws InvalidCastException.
            return prop == null ? default(T) : (T)prop.Value;
        }

        public static void SetBuiltInProperty<T>(this Presentation pres, EnumPropBuiltIn propId, T value)
        {
            var msoType = MsoPropsExtensions.GetMsoPropertyType(value);
            var prop = pres.GetBuiltInPropertyObject(propId);
            prop.Value = value;
        }

        #endregion builtin props

        #region custom metadata

        public static DocumentProperties GetCustomProperties(this Presentation pres)
        {
            return (DocumentProperties)pres.CustomDocumentProperties;
        }

        public static DocumentProperty GetCustomPropertyObject(this Presentation pres, string propName)
        {
            // Linear scan with an exact, case-sensitive match. SingleOrDefault returns null when
            // the property is absent and throws if two properties share the name.
            return pres.GetCustomProperties().Cast<DocumentProperty>().SingleOrDefault(p => p.Name == propName);
        }

        public static bool CustomPropertyExists(this Presentation pres, string propName)
        {
            return pres.GetCustomPropertyObject(propName) != null;
        }

        public static void DeleteCustomProperty(this Presentation pres, string propName)
        {
            // Does nothing when the property is absent.
            pres.GetCustomPropertyObject(propName)?.Delete();
        }

        public static T GetPropertyCustomValue<T>(this Presentation pres, string propName)
        {
            var prop = pres.GetCustomPropertyObject(propName);
            return prop.GetPropertyCustomValue<T>();
        }

        public static void SetCustomProperty<T>(this Presentation pres, string propName, T propValue)
        {
            var msoType = MsoPropsExtensions.GetMsoPropertyType(propValue);
            var prop = pres.GetCustomPropertyObject(propName);
            // An existing property keeps its stored type and only gets the new value. A new one is
            // added unlinked (false), with its type derived from propValue.
            if (prop != null)
            {
                prop.Value = propValue;
            }
            else
            {
                pres.GetCustomProperties().Add(propName, false, msoType, propValue);
            }
        }

        #endregion custom metadata

        #region Package properties

        /// <summary>
        /// Is working only on closed presentations
        /// </summary>
        /// <param name="pres"></param>
        /// <returns></returns>
        public static string GetPackageSubjectProperty(this Presentation pres)
        {
            string resProp = "";
            // Opens the saved file on disk, so it reflects the last save, not unsaved edits. It
            // fails for unsaved presentations, which have no file, and may fail while the file is
            // held open.
            using (Package package = Package.Open(pres.FullName, FileMode.Open, FileAccess.Read))
            {
                // Subject is read inside the using block, so the package is closed before
                // returning.
                resProp = package.PackageProperties.Subject;
            }
            return resProp;
        }

        #endregion Package properties
    }
}
