/*
 * Reflection and resource helpers for callbacks and embedded custom UI XML.
 */
using draterex.mso.ui.constants;
using draterex.utils.dynamic;
using System;
using System.Linq;
using System.Xml.Linq;

namespace draterex.mso.ui.extensions {
  public static class DynamicExtensions {
    public static bool IsCallbackMethodFrom(this EnumCallbacks callback, Type baseType) {
      var mi = baseType.GetMethod(callback.ToString());
      // True only when baseType itself declares the method; an inherited one gives false.
      return mi.DeclaringType == baseType;
    }

    public static XElement GetXmlNodeFromFile(this Type type, string fileName, string nodeName) {
      XNamespace ns = ConstantsNs.CUI_NS;
      var content = type.GetAsmEmbeddedRes(fileName);
      var doc = XElement.Parse(content);
      // Descendants skips the root, so a root element named nodeName is never returned; no match
      // yields null.
      var node = doc.Descendants(ns+nodeName).FirstOrDefault();
      return node!=null ? node.ExpandIds() : null;
    }
  }
}
