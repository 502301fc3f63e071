/*
 * Reflection helpers over an assembly. They read its name and folder, its manifest resources as
 * text or bitmaps, its Properties.Resources images through a ResourceManager, and its
 * assembly-level attributes. Most lookups build a resource name from the assembly or type name
 * plus a suffix, so the resource must be embedded under exactly that name. Failure handling
 * differs by method: some return null or an empty string, the bitmap loaders swallow every
 * exception and return null, and GetAsmEmbeddedRes throws.
 */
using draterex.utils.fs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;


namespace draterex.utils.dynamic {
    public static class AssemblyExtensions {
        /// <summary>
        /// Uses the runtime type, so an object whose class is defined in another assembly reports
        /// that assembly's simple name.
        /// </summary>
        public static string GetAssemblyName(this object obj) {
            return obj.GetType().Assembly.GetName().Name;
        }

        public static string GetAssemblyDir(this Assembly asm) {
            // CodeBase is a file URI, and converting it to LocalPath before taking the directory
            // gives an ordinary file-system path.
            return Path.GetDirectoryName(new Uri(asm.CodeBase).LocalPath);
        }

        public static string GetAssemblyName(this Assembly asm) {
            return asm.ManifestModule.Name.GetFileNameWithoutExtension();
        }

        public static System.Resources.ResourceManager GetResourceManager(this Assembly asm) {
            // For an assembly named Foo the base name is Foo.Properties.Resources. The manager is
            // built without checking that this resource exists, so a missing one only shows up
            // when a value is looked up.
            var resMgrName = asm.GetName().Name + ".Properties.Resources";
            return new System.Resources.ResourceManager(resMgrName, asm);
        }

        /// <summary>
        /// Compares manifest resource names without regard to case and reads the first match to the
        /// end as text. Returns null when no name matches.
        /// </summary>
        public static string GetAsmTextResource(this Assembly asm, string resourceName) {
            var names = asm.GetManifestResourceNames();
            for (int i = 0; i <= names.Length - 1; i++) {
                if (string.Compare(resourceName, names[i], StringComparison.OrdinalIgnoreCase) == 0) {
                    using (StreamReader reader = new StreamReader(asm.GetManifestResourceStream(names[i]))) { 
                        return reader?.ReadToEnd();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reads from the assembly that contains this method, not the caller's, and needs the exact
        /// resource name. If the resource is absent, GetManifestResourceStream yields null and the
        /// StreamReader constructor throws.
        /// </summary>
        public static string GetAsmTextResource(string resName) {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (Stream stream = assembly.GetManifestResourceStream(resName)) {
                using (StreamReader reader = new StreamReader(stream)) {
                    return reader.ReadToEnd();
                }
            }
        }
        
        /// <summary>
        /// The resource name is the assembly's simple name, a dot and the given name; for example
        /// Foo and "icons.add.png" give Foo.icons.add.png. Any failure yields null, including a
        /// missing resource or data that is not an image.
        /// </summary>
        public static Bitmap GetEmbeddedBitmap(this Assembly asm, string bitmapNameWithoutAsmName) {
            Bitmap bmp = null;
            try {
                var resName = asm.GetName().Name + "." + bitmapNameWithoutAsmName;
                var resStr = asm.GetManifestResourceStream(resName);
                if (resStr == null) { throw new Exception("Unable to get embbeded resource: " + resName); }
                bmp = new Bitmap(resStr);
            }catch(Exception) {

            }
            return bmp;
        }

        /// <summary>
        /// Looks for a PNG named after the type's full name; for example type App.Views.Editor
        /// needs App.Views.Editor.png. Returns null on any failure.
        /// </summary>
        public static Bitmap GetEmbeddedBitmap(this Type type) {
            var asm= type.Assembly;
            Bitmap bmp = null;
            var resName = type.FullName + ".png";
            try {
                var resStr = asm.GetManifestResourceStream(resName);
                if (resStr == null) { throw new Exception("Unable to get embbeded resource: " + resName); }
                bmp = new Bitmap(resStr);
            } catch (Exception) {

            }
            return bmp;
        }

        /// <summary>
        /// A missing key gives null. A resource that is not a Bitmap makes the cast throw, and that
        /// exception is passed on.
        /// </summary>
        public static Bitmap GetAsmImageResource(this Assembly asm, string imageName) {
            Bitmap imageRet = null;
            var resMgr = asm.GetResourceManager();
            try {
                imageRet = (Bitmap)resMgr.GetObject(imageName);
            } catch (Exception) {
                throw;
            }
            return imageRet;
        }

        public static Dictionary<string, Image> GetImages(this Assembly asm) {
            var resourceManager = asm.GetResourceManager();
            var dicImages = new Dictionary<string, Image>();
            if (resourceManager != null) {                
                // Asks for the en-US set, and tryParents lets the lookup fall back through parent
                // cultures to the neutral resources. Only entries whose value is an Image are
                // kept, keyed by resource name; with no set the dictionary stays empty.
                var set = resourceManager.GetResourceSet(new CultureInfo("en-US"), createIfNotExists: true, tryParents: true);
                if (set != null) {
                    dicImages = set.Cast<DictionaryEntry>()
                    .Where(i => i.Value is Image)
                    .ToDictionary(k => 
                    (string)k.Key,
                    v => v.Value as Image);
                }
            }
            return dicImages;
        }
        public static string GetAsmGuid(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(GuidAttribute), false);
            // Both zero and several GuidAttribute instances give null.
            if (attributes.Length != 1) return null;
            GuidAttribute attribute = (GuidAttribute)attributes[0];
            return attribute.Value;
        }

        public static string GetAsmTitle(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length != 0) {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                if (titleAttribute.Title != "") {
                    return titleAttribute.Title;
                }
            }
            // When the title attribute is absent or its title is empty, falls back to the CodeBase
            // file name without its extension.
            return Path.GetFileNameWithoutExtension(asm.CodeBase);
        }

        public static Version GetAsmVersion(this Assembly asm) {
            return asm.GetName().Version;
        }
        public static string GetAsmDescription(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyDescriptionAttribute)attributes[0]).Description;
        }

        public static string GetAsmProduct(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyProductAttribute)attributes[0]).Product;
        }

        public static string GetAsmCopyright(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }

        public static string GetAsmCompany(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }

        public static string GetAsmTrademark(this Assembly asm) {
            object[] attributes = asm.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyTrademarkAttribute)attributes[0]).Trademark;
        }

        /// <summary>
        /// Gets an embedded xml resource from the namespace of the type
        /// </summary>
        /// <param name="fileName">The name of the xml file without extension.</param>
        /// <returns>The text of the xml resource</returns>
        public static string GetAsmEmbeddedRes(this Type type, string fileName = "Mockup") {
            var ns = type.Namespace;
            // For a type in namespace App.Views with the default name this is
            // App.Views.Mockup.xml. The match ignores case through GetAsmTextResource, and a
            // missing resource raises an exception instead of returning null.
            string resName = ns + "." + fileName + ".xml";
            return type.Assembly.GetAsmTextResource(resName) ?? throw new Exception("Resource " + resName + " not found");
        }
    }
}
