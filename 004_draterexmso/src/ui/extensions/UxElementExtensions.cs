/*
 * Extension methods for building ribbon XML from UxElement objects and LINQ to XML elements.
 * AddElement and AddElements render UxElements with GetXElement and append them, then return the
 * parent XElement so calls can chain. WrapIn instead returns the wrapper. ExpandIds runs over a
 * finished tree to give unnamed elements generated ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using draterex.mso.ui.constants;


namespace draterex.mso.ui.extensions
{
  public static class UxElementExtensions
  {
    public static UxElement AddCallback(this UxElement el, Action<UxElement> action)
    {
      action(el);
      return el;
    }
    public static XElement AddElement(this XElement el, XElement el2)
    {
      el.Add(el2);
      return el;
    }
    /// <summary>
    /// Calls GetXElement once and returns that element, so the caller must keep the returned
    /// XElement; the shown overrides build a fresh element on every call.
    /// </summary>
    public static XElement AddElement(this UxElement el, XElement el2)
    {
      XElement xel = el.GetXElement();
      xel.Add(el2);
      return xel;
    }
    public static XElement AddElement(this XElement el, UxElement uxElement)
    {
      // A null uxElement gives null content, which XElement.Add ignores, so nothing is appended.
      el.Add(uxElement?.GetXElement());
      return el;
    }
    public static XElement AddElement(this UxElement el, UxElement uxElement)
    {
      XElement xel = el.GetXElement();
      xel.Add(uxElement?.GetXElement());
      return xel;
    }
    public static XElement AddElements(this UxElement el, IEnumerable<UxElement> uxElements)
    {
      XElement xel = el.GetXElement();
      xel.Add(uxElements.Select(x => x.GetXElement()));
      return xel;
    }
    public static XElement AddElements(this XElement el, IEnumerable<UxElement> uxElements)
    {
      el.Add(uxElements.Select(x => x.GetXElement()));
      return el;
    }

    /// <summary>
    /// Adds id "c_" plus 32 hex digits to the element and every descendant that has neither id nor
    /// idMso, skipping the container names in exclusions. For example, a button with only a label
    /// gets a new id, but a firstColumn element is left alone.
    /// </summary>
    public static XElement ExpandIds(this XElement xel)
    {
      string[] exclusions =
      {
        "backstage", "firstColumn", "secondColumn", "primaryItem", "topItems", "dialogBoxLauncher"
      };
      foreach (XElement el in xel.DescendantsAndSelf()
        .Where(d => d.Attribute("id") == null
          && d.Attribute("idMso") == null
          && !exclusions.Contains(d.Name.LocalName)))
      {
        el.Add(new XAttribute("id", "c_" + Guid.NewGuid().ToString("n")));
      }

      return xel;
    }

    public static XElement WrapIn(this UxElement target, UxElement wrapper)
    {
      XElement xWrapper = wrapper.GetXElement();
      xWrapper.Add(target.GetXElement());
      return xWrapper;
    }

    public static XElement WrapIn(this XElement target, UxElement wrapper)
    {
      XElement xWrapper = wrapper.GetXElement();
      xWrapper.Add(target);
      return xWrapper;
    }
  }
}
