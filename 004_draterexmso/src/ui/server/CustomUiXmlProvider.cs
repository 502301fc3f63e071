/*
 * Builds the ribbon XML from every UX element that MEF composes in. When the element set is
 * assigned, each element without a parent id takes one from its Parent attribute. The first read
 * of ElementsParented then groups and sorts the elements by parent id, once. GetCustomUI starts
 * from the single root element, recursively appends children, and prunes empty containers. It then
 * validates against an embedded XSD and returns the text, or logs any error and returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using draterex.infra.constants;
using draterex.infra.services.logging;
using draterex.mso.ui.constants;
using draterex.mso.ui.extensions;
using draterex.mso.ui.shell;
using draterex.utils.dynamic;
using draterex.utils.objects;
using draterex.utils.text;

namespace draterex.mso.ui.server
{
    [Export]
    internal class CustomUiXmlProvider
    {
        private IEnumerable<UxElement> _elements;
        /// <summary>
        /// Filled on first read and never reset, so it reflects only the elements present at that
        /// moment.
        /// </summary>
        private Dictionary<string, List<UxElement>> _elementsParented;

        public string GetCustomUI(string ribbonID)
        {
            Log.Debug("ribbonID: " + ribbonID);

            try
            {
                // Single throws unless exactly one root element of this type was imported. The
                // outer catch logs that case and the method returns null.
                var cui = Elements.OfType<A1_CustomUi>().Single();
                var ribbon = BuildTree(cui.GetXElement(), cui.Id);
                try
                {
                    // The schema is an embedded resource named after this class's namespace plus
                    // the schema file name.
                    var xsdName = GetType().Namespace + ".CustomUiXmlSchema.xsd";
                    var xsd = Assembly.GetExecutingAssembly().GetAsmTextResource(xsdName);
                    // Validation runs after pruning, so containers that BuildTree emptied and
                    // removed are not checked against the schema.
                    ribbon.ValidateElement(xsd);
                    return ribbon.ToString();
                }
                catch
                {
                    // Dumps the built XML before rethrowing, so the outer handler logs the
                    // validation error and returns null.
                    logRibbon(ribbon.ToString());
                    throw;
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            return null;
        }

        [ImportMany]
        private IEnumerable<UxElement> Elements
        {
            get => _elements;
            set
            {
                try
                {
                    // Parents are resolved against the whole incoming set before it is stored. If
                    // any parent type cannot be resolved, the whole set is replaced by an empty
                    // list, and GetCustomUI then fails on the missing root.
                    value.ForEach(e => SetElementParent(e, value));
                    _elements = value;
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    _elements = new List<UxElement>();
                }
            }
        }

        private void SetElementParent(UxElement element, IEnumerable<UxElement> importedControls)
        {
            // A parent id already set on the element takes precedence over its attribute.
            if (element.ParentId.HasValue())
                return;

            var type = element.GetType();
            var atrib = Attribute.GetCustomAttribute(type, typeof(ParentAttribute));
            if (atrib == null)
                return;

            if (atrib is ParentAttribute parent)
            {
                if (parent.ParentType == null)
                    return;

                try
                {
                    // Single requires exactly one imported element of the parent type. Zero or
                    // several matches throw, which is logged and rethrown to the Elements setter.
                    var parentControl = importedControls.Single(c => c.GetType() == parent.ParentType);
                    element.ParentId = parentControl.Id;
                    // A SortIndex of 0 counts as unset and becomes 100000. For example, siblings
                    // with indexes 10, 20 and unset sort as 10, 20, 100000.
                    element.SortIndex = parent.SortIndex == 0 ? 100000 : parent.SortIndex;
                    element.BeginsGroup = parent.BeginsGroup;
                }
                catch (Exception)
                {
                    Log.Info($"missing parent type: {parent.ParentType}");
                    throw;
                }
            }
        }

        private Dictionary<string, List<UxElement>> ElementsParented
        {
            get
            {
                if (_elementsParented == null)
                {
                    var grouped = Elements.GroupBy(i => i.ParentId);
                    // Elements with a null parent id, such as the root, have no group key and are
                    // left out of the dictionary.
                    _elementsParented = grouped.Where(g => g.Key != null).ToDictionary(
                        g => g.Key,
                        g => g.OrderBy(e => e.SortIndex).ThenBy(e => e.GetType().Name).ToList());
                }

                return _elementsParented;
            }
        }

        private XElement BuildTree(XElement rootElement, string id)
        {
            BuildTreeInternal(rootElement, id);

            // Tabs, box and group are pruned only inside the ribbon element. Commands, context
            // menus and contextual tabs are pruned at the root.
            rootElement.Element(ConstantsNs.CUI_NS + "ribbon")?.RemoveEmptyElements("tabs");
            rootElement.Element(ConstantsNs.CUI_NS + "ribbon")?.RemoveEmptyElements("box");
            rootElement.Element(ConstantsNs.CUI_NS + "ribbon")?.RemoveEmptyElements("group");

            rootElement.RemoveEmptyElements("commands");
            rootElement.RemoveEmptyElements("contextMenus");
            rootElement.RemoveEmptyElements("contextualTabs");

            return rootElement;
        }

        private void BuildTreeInternal(
            XElement xparent,
            string xparentId)
        {
            // Only a menu parent gets the menu-specific separator; every other parent gets the
            // general one.
            var sepMenu = new[] { "menu" };
            if (!ElementsParented.ContainsKey(xparentId))
                return;

            var children = ElementsParented[xparentId];
            foreach (var item in children)
            {
                // A separator is inserted before an element flagged BeginsGroup, not after it.
                if (item.BeginsGroup)
                {
                    if (sepMenu.Contains(xparent.Name.LocalName))
                    {
                        xparent.Add(new UxElementMenuSeparator().GetXElement());
                    }
                    else
                    {
                        xparent.Add(new UxElementSeparator().GetXElement());
                    }
                }

                if (item is UxElementRepeater repeater)
                {
                    // A repeater adds its sibling elements directly and is not recursed into, so
                    // elements registered under its id are not added here.
                    xparent.Add(repeater.GetXElements());
                }
                else
                {
                    XElement xchild = item.GetXElement();
                    // A null element is skipped together with its whole subtree.
                    if (xchild != null)
                    {
                        xparent.Add(xchild);
                        BuildTreeInternal(xchild, item.Id);
                    }
                }
            }
        }

        /// <summary>
        /// This method is compiled out unless DEBUG is defined. Even then it writes only when
        /// running as the dev app, overwriting a fixed file on the desktop on each call.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void logRibbon(string ribbonXml)
        {
            if (ConstEnv.IsDevApp)
            {
                var fpath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "doxbot.xribbon.xml");
                System.IO.File.WriteAllText(fpath, ribbonXml);
            }
        }
    }
}
