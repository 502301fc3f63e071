/*
 * Reads and writes a Word document's built-in and custom properties through the Office
 * DocumentProperties collections. Custom properties are looked up by scanning all of them for an
 * exact name match. Setting a custom property updates an existing one or adds a new one, with a
 * type derived from the value. Built-in properties are indexed by EnumPropBuiltIn. GetTemplateName
 * cuts the template path down to a bare file name.
 */
using Microsoft.Office.Core;
using draterex.mso.host;
using draterex.mso.host.extensions;
using System;
using System.Linq;
using draterex.utils.text;
using System.IO;

namespace draterex.mso.wd.extensions
{
	// Declared inside the namespace: at file level the name mso binds to the namespace draterex.mso.
	using mso = Microsoft.Office.Interop.Word;
	public static class DocMetaExtensions
	{
		public static string GetTemplateName(this mso.Document doc)
		{
			try
			{
				if (doc.BuiltInDocumentProperties is DocumentProperties DocProps)
				{
					var vstr = GetBuiltInProperty<string>(doc, EnumPropBuiltIn.Template);
					if (vstr.HasValue())
					{
						// For example, a template value of Templates\Report.dotx gives Report.
						return Path.GetFileNameWithoutExtension(vstr);
					}
				}
				return null;
			}
			catch (Exception)
			{
				// Any failure while reading the property gives null instead of an exception.
				return null;
			}
		}

		public static T GetPropertyCustomValue<T> (this mso.Document doc, string propName)
		{
			var ps = GetPropertyCustom(doc, propName);
			return ps == null
					? default(T)
					: ps.GetPropertyCustomValue<T>();
		}

		public static DocumentProperty GetPropertyCustom(this mso.Document doc, string propName)
		{
			// SingleOrDefault throws if two custom properties share the name and returns null if
			// none matches.
			return GetPropertiesCustom(doc).SingleOrDefault(p => p.Name == propName);
		}

		public static DocumentProperty[] GetPropertiesCustom(this mso.Document doc)
		{
			if (doc.CustomDocumentProperties is DocumentProperties Props)
			{
				return Props.Cast<DocumentProperty>().ToArray();
			}
			return Enumerable.Empty<DocumentProperty>().ToArray();
		}

		public static void SetPropertyCustom<T>(this mso.Document doc, string propName, T propValue)
		{
			var mtype = propValue.GetMsoPropertyType();

			var prop = GetPropertyCustom(doc, propName);
			if (prop != null)
			{
				prop.Value = propValue;
			}
			else
			{
				dynamic cp = doc.CustomDocumentProperties;
				cp.Add(Name: propName, 
					LinkToContent: false, 
					Type: mtype, 
					Value: propValue);
			}

		}

		public static DocumentProperties GetBuiltInProperties(this mso.Document doc)
		{
			return doc.BuiltInDocumentProperties;
		}

		public static DocumentProperty GetBuiltInPropertyObject(this mso.Document doc, EnumPropBuiltIn propId)
		{
			return doc.GetBuiltInProperties()[propId];
		}

		public static R GetBuiltInProperty<R>(this mso.Document doc, EnumPropBuiltIn propId)
		{
			var prop = doc.GetBuiltInPropertyObject(propId);
			// A missing property gives default(R). Otherwise the value is cast directly, so a
			// value of another type throws InvalidCastException.
			return prop == null
					? default(R)
					: (R)prop.Value;
		}

		public static void SetBuiltInProperty<V>(this mso.Document doc, EnumPropBuiltIn propId, V value)
		{
			var mtype = value.GetMsoPropertyType();

			var prop = doc.GetBuiltInPropertyObject(propId);
			prop.Value = value;
		}
	}
}
