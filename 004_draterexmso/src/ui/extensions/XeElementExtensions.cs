/*
 * Extension helpers for custom UI XML: attribute reads with an empty-string fallback, validation
 * against an XSD string, chained content adds and pruning of childless elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using draterex.mso.ui.constants;
using System.Xml.Schema;
using System.Xml;
using System.IO;
using draterex.infra.exceptions;

namespace draterex.mso.ui.extensions {
  public static class XeElementExtensions {
    public static string AttributeValue(this XElement e, string attrName) {
      var attr = e.Attribute(attrName);
      return attr != null ? attr.Value : string.Empty;
    }
    public static void ValidateDocument(this XDocument doc, string xsd, string ns) { 
      var schemas = new XmlSchemaSet();      
      using(XmlReader xr = XmlReader.Create(new StringReader(xsd))) {
        schemas.Add(ns, xr);
        // Any reported problem, warnings included, throws on the first call, since the severity is
        // never checked.
        doc.Validate(schemas, (o, e) => {
          throw new AppException("document validation error: "+e.Message);
        });
      }
    }

    public static void ValidateElement(this XElement ui, string schema) {
      if(schema == null)
        throw new AppException("schema is null");

      var doc = new XDocument(ui);
      doc.ValidateDocument(schema, ConstantsNs.CUI_NS.ToString());
    }
    public static XElement Content(this XElement element, params object[] content) {
      element.Add(content);
      return element;
    }

    public static void RemoveEmptyElements(this XElement root, string elName) {
      // Elements() counts only child elements, so text or attributes alone don't keep an element.
      // The query is evaluated once: a group holding only an empty group loses the inner one, but
      // the outer one stays because it still had a child when selected.
      var emptyElems = root.Descendants(ConstantsNs.CUI_NS + elName)
        .Where(g => !g.Elements().Any());
      if(emptyElems.Any())
        emptyElems.Remove();
    }

  }
}
