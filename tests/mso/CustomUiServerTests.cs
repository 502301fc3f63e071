/*
 * Checks how CustomUiServer builds ribbon and backstage XML from the test parts, and how
 * Office-style callbacks reach those parts. Compose binds a server to a catalog made of the
 * server's own assembly plus the given part types. Demo composes the demo parts once, lazily, and
 * keeps the server and the parsed XML, so every test that uses it shares one server and one set of
 * part instances. Callback imitates Office: it looks up the server method named in an XML
 * attribute and invokes it with a fake control carrying the element's id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using draterex.infra;
using draterex.mso.constants;
using draterex.mso.host.models;
using draterex.mso.ui;
using draterex.mso.ui.file;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.server;
using draterex.tests.common;
using Microsoft.Office.Core;
using Xunit;

namespace draterex.tests.mso
{
    /// <summary>
    /// O1/O2: CustomUiServer composes a package's UxElement parts into customUI XML, and Office's
    /// callbacks, called by the names written in that XML, reach the parts' delegates.
    /// </summary>
    public class CustomUiServerTests
    {
        /// <summary>
        /// The namespace the queries below must qualify element names with.
        /// </summary>
        static readonly XNamespace Cui = "http://schemas.microsoft.com/office/2009/07/customui";

        static CustomUiServer Compose(params Type[] parts)
        {
            var server = new CustomUiServer();
            // The server's own assembly plus only the listed test types, so each Compose sees just
            // the parts it names.
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(CustomUiServer).Assembly), new TypeCatalog(parts));
            AppContainer.Bind(server, catalog);
            return server;
        }

        /// <summary>
        /// Lazy, so composition and GetCustomUI run once, on first use, and later tests read the
        /// same server, XML and part instances; a null XML is kept so the schema test can assert on
        /// it.
        /// </summary>
        static readonly Lazy<(CustomUiServer server, XElement ui)> Demo = new Lazy<(CustomUiServer, XElement)>(() =>
        {
            var server = Compose(typeof(DemoTab), typeof(DemoGroup), typeof(DemoEmptyGroup), typeof(DemoEmptyBox), typeof(DemoButton),
                typeof(DemoToggle), typeof(DemoGallery), typeof(DemoLast));
            // Asked for PowerPoint's presentation ribbon id, as Office does when it loads the
            // add-in.
            var xml = server.GetCustomUI("Microsoft.PowerPoint.Presentation");
            return (server, xml == null ? null : XElement.Parse(xml));
        });

        /// <summary>
        /// Finds the one element with that label anywhere in the tree; the demo parts' labels are
        /// all distinct.
        /// </summary>
        static XElement Control(string label) => Demo.Value.ui.Descendants().Single(e => (string)e.Attribute("label") == label);

        /// <summary>Calls the server method named by the XML attribute, as Office does through IDispatch.</summary>
        static object Callback(XElement control, string attribute, params object[] args)
        {
            // The attribute's value is the callback name, for example GetLabel for the tab's
            // getLabel.
            var name = (string)control.Attribute(attribute);
            // IgnoreCase lets the name in the XML match the method even if its casing differs.
            var method = typeof(CustomUiServer).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            // The fake control comes first, as Office passes the IRibbonControl, followed by the
            // callback's own arguments such as the pressed flag or the item index.
            return method.Invoke(Demo.Value.server, new object[] { new FakeRibbonControl((string)control.Attribute("id")) }.Concat(args).ToArray());
        }

        [Fact]
        public void PartsComposeIntoCustomUiThatPassesTheSchema()
        {
            var ui = Demo.Value.ui;

            Assert.NotNull(ui); // GetCustomUI returns null when the XML fails the embedded schema
            Assert.Equal("OnLoad", (string)ui.Attribute("onLoad"));
            var tab = ui.Element(Cui + "ribbon").Element(Cui + "tabs").Element(Cui + "tab");
            Assert.Equal("GetLabel", (string)tab.Attribute("getLabel"));
            Assert.Equal("Slides", (string)tab.Element(Cui + "group").Attribute("label"));
            // The backstage tab is placed before Office's built-in options entry.
            Assert.Equal("ApplicationOptionsDialog", (string)ui.Element(Cui + "backstage").Element(Cui + "tab").Attribute("insertBeforeMso"));
        }

        [Fact]
        public void CallbacksNamedInTheXmlReachThePartsDelegates()
        {
            var ui = Demo.Value.ui;
            var tab = ui.Descendants(Cui + "tab").First();
            var button = Control("Hello");
            var toggle = Control("Toggle");
            var gallery = Control("Gallery");
            var ribbon = new FakeRibbonUI();
            // OnLoad hands the server this ribbon object; the Invalidate at the end is recorded on
            // it.
            Demo.Value.server.OnLoad(ribbon);

            Assert.Equal("Demo tab", Callback(tab, "getLabel"));
            Callback(button, "onAction");
            // CustomUiRegistry returns the same instance the server called, so its counter shows
            // the one click.
            Assert.Equal(1, ((DemoButton)CustomUiRegistry.Get(typeof(DemoButton))).Clicks);
            Callback(toggle, "onAction", true);
            Assert.Equal(true, Callback(toggle, "getPressed"));
            Assert.Equal(true, Callback(gallery, "getEnabled")); // no GetEnabled delegate: enabled, with no error
            // No exception from the missing delegate was logged either.
            Assert.DoesNotContain("NullReferenceException", LogFile.Text());
            Assert.Equal("Pick one", (string)gallery.Attribute("supertip"));
            Assert.Equal("false", (string)gallery.Attribute("showItemLabel"));
            Assert.Equal(3, Callback(gallery, "getItemCount"));
            // The index reaches GetItemScreentip unchanged: 2 gives "item 2".
            Assert.Equal("item 2", Callback(gallery, "getItemScreentip", 2));
            // Gallery actions pass the item id and index, and the part stores them joined as
            // id@index.
            Callback(gallery, "onAction", "pick", 2);
            Assert.Equal("pick@2", ((DemoGallery)CustomUiRegistry.Get(typeof(DemoGallery))).Picked);

            CustomUiRegistry.Get(typeof(DemoButton)).Invalidate();
            // Invalidating the part invalidates only the button's control id on the ribbon given
            // to OnLoad.
            Assert.Equal(new[] { (string)button.Attribute("id") }, ribbon.Invalidated);
        }

        [Fact]
        public void ChildrenFollowSortIndexWithSeparatorBeforeBeginsGroupAndUnsortedLast()
        {
            var group = Control("Slides");

            // A separator has no label, so its element name stands in.
            var order = group.Elements().Select(e => (string)e.Attribute("label") ?? e.Name.LocalName);

            // Toggle (index 1) comes before Hello (index 2), whose begins-group flag adds a
            // separator before it; Gallery (3) follows, and Last, with no index, ends the group.
            Assert.Equal(new[] { "Toggle", "separator", "Hello", "Gallery", "Last" }, order);
        }

        [Fact]
        public void EmptyGroupsAndEmptySectionsArePruned()
        {
            var ui = Demo.Value.ui;

            // The empty box and the group holding only it are left out, and so are sections with
            // nothing in them.
            Assert.Empty(ui.Descendants(Cui + "box"));
            Assert.DoesNotContain(ui.Descendants(Cui + "group"), g => (string)g.Attribute("label") == "Empty");
            Assert.Null(ui.Element(Cui + "commands"));
            Assert.Null(ui.Element(Cui + "contextMenus"));
            Assert.Null(ui.Element(Cui + "ribbon").Element(Cui + "contextualTabs"));
        }

        [Fact]
        public void PartWhoseParentIsNotAPartIsLogged()
        {
            // OrphanButton names NotAPartGroup, which has no [Parent] and is not in the catalog,
            // so the server cannot place the button and logs its missing parent.
            Compose(typeof(OrphanButton)).GetCustomUI("Microsoft.PowerPoint.Presentation");

            Assert.Contains("missing parent type: " + typeof(NotAPartGroup).FullName, LogFile.Text());
        }

        [Fact]
        public void BackstageContextMenuAndDropDownItemWriteTheirIdMsoAndLabel()
        {
            // Built directly, with no server, to check each element's own XML.
            var menu = new BsContextMenu { IdMso = "ContextMenuText" }.GetXElement();
            var item = new BsDropDownItem { Label = "Blue" }.GetXElement();

            Assert.Equal("ContextMenuText", (string)menu.Attribute("idMso"));
            Assert.Equal("Blue", (string)item.Attribute("label"));
        }

        [Fact]
        public void ElementsWithOneIdAreOneInASet()
        {
            // The comparer counts elements with one Id as equal whatever their ParentId, so the
            // second add is ignored.
            var set = new HashSet<UxElement>(new UxElementComparer())
            {
                new UxElementBox { Id = "box", ParentId = "group1" },
                new UxElementBox { Id = "box", ParentId = "group2" }
            };

            Assert.Single(set);
        }

        [Fact]
        public void ColourStringKeepsItsTint()
        {
            // A scheme colour with a tint; ToString followed by Parse must keep the 0.25.
            var color = new FormatColor { Type = MsoColorType.msoColorTypeScheme, ObjectThemeColor = MsoThemeColorIndex.msoThemeColorDark1, TintAndShade = 0.25f };

            Assert.Equal(0.25f, FormatColor.Parse(color.ToString()).TintAndShade);
        }

        [Fact]
        public void TemplatesFolderIsUnderAppData()
        {
            // Set only when absent, since the expected value is built from the variable's value at
            // this point.
            if (Environment.GetEnvironmentVariable("APPDATA") == null) Environment.SetEnvironmentVariable("APPDATA", Path.GetTempPath());

            // Read by reflection, so the class is first loaded after APPDATA is set.
            var folder = typeof(ConstMsoFolders).GetField(nameof(ConstMsoFolders.MSFT_TEMPLATES_APPDATA)).GetValue(null);

            // The folder is APPDATA followed by \microsoft\templates, joined with a backslash.
            Assert.Equal(Environment.GetEnvironmentVariable("APPDATA") + @"\microsoft\templates", folder);
        }
    }
}
