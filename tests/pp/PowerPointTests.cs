/*
 * Checks PowerPoint host behaviour without PowerPoint running. Compose builds the container from
 * the given part types. ComFake proxies stand for the application, windows, selections, shapes and
 * text ranges, and ComFake.Raise fires the events the host subscribed to in Start. Tests then read
 * back the generated ribbon XML, the ribbon callbacks' answers, the ids recorded in
 * Ribbon.Invalidated and what listener parts received.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using draterex.infra;
using draterex.infra.exceptions;
using draterex.mso;
using draterex.mso.host;
using draterex.mso.pp;
using draterex.mso.pp.events;
using draterex.mso.pp.extensions;
using draterex.mso.pp.ui;
using draterex.mso.ui;
using draterex.mso.ui.ribbon;
using draterex.tests.mso;
using draterex.tests.xlwd;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;
using Core = Microsoft.Office.Core;

namespace draterex.tests.pp
{
    // A package's parts: a button in the Library group and a listener of PowerPoint events.
    [Parent(typeof(P20_GroupLibs))]
    public class LibraryButton : UxControlButton
    {
        /// <summary>
        /// Raised by the OnAction delegate, so a test can see the ribbon callback reached this
        /// button.
        /// </summary>
        public int Clicks;
        /// <summary>
        /// As a child of P20_GroupLibs, this button is what makes that group non-empty in the
        /// ribbon.
        /// </summary>
        public LibraryButton() { Label = "Hello"; OnAction = () => Clicks++; }
    }

    public class PpListener : IRunOnSelectionTypeChanged, IRunOnPresClose
    {
        /// <summary>
        /// The selection types the host forwarded, in arrival order.
        /// </summary>
        public List<PpSelectionType> SelTypes { get; } = new List<PpSelectionType>();
        public void RunOnSelTypeChanged(PpSelectionType selectionType) => SelTypes.Add(selectionType);
        /// <summary>
        /// Raise hands back the ref arguments, so the test reads this true value as args[1].
        /// </summary>
        public void RunOnPresClose(Presentation pres, ref bool cancel) => cancel = true;
    }

    /// <summary>A presentation's built-in document properties, at the indexes Office gives them.</summary>
    class BuiltInProps : Core.DocumentProperties
    {
        /// <summary>
        /// 34 names, one-based in Office's numbering, so index n maps to Names[n - 1].
        /// </summary>
        static readonly string[] Names = ("Title,Subject,Author,Keywords,Comments,Template,Last author,Revision number,"
            + "Application name,Last print date,Creation date,Last save time,Total editing time,Number of pages,Number of words,"
            + "Number of characters,Security,Category,Format,Manager,Company,Number of bytes,Number of lines,Number of paragraphs,"
            + "Number of slides,Number of notes,Number of hidden Slides,Number of multimedia clips,Hyperlink base,"
            + "Number of characters (with spaces),Content type,Content status,Language,Document version").Split(',');
        /// <summary>
        /// Each fake property only answers Name; index 1 gives "Title", and an index above 34
        /// throws.
        /// </summary>
        public Core.DocumentProperty this[object index] => ComFake.Of<Core.DocumentProperty>(("Name", Names[(int)index - 1]));
        public Core.DocumentProperty Add(string name, bool link, object type, object value, object source) => throw new NotSupportedException();
        public IEnumerator GetEnumerator() => Names.GetEnumerator();
    }

    public class PowerPointTests : HostStart
    {
        static readonly XNamespace Cui = "http://schemas.microsoft.com/office/2009/07/customui";

        /// <summary>
        /// Single fails when the container holds zero or several parts of the type.
        /// </summary>
        static T Part<T>() => AppContainer.GetAll<UxElement>().OfType<T>().Single();
        /// <summary>
        /// The control carries the part's Id, as Office would pass it to a callback.
        /// </summary>
        static FakeRibbonControl Control<T>() where T : UxElement => new FakeRibbonControl(Part<T>().Id);

        static Application Start()
        {
            // Every IRunOnStartedPp part receives the app; that is where the host subscribes to
            // the events the tests raise later.
            var app = ComFake.Of<Application>(("Version", "16.0"), ("Build", "4266"));
            foreach (var part in AppContainer.GetAll<IRunOnStartedPp>()) part.RunOnStartedPp(app);
            return app;
        }

        /// <summary>
        /// A window whose active pane reports the given view type.
        /// </summary>
        static DocumentWindow Window(PpViewType view) => ComFake.Of<DocumentWindow>(("ActivePane", ComFake.Of<Pane>(("ViewType", view))));

        [Fact]
        public void RibbonHoldsThePowerPointTabWithItsGroupsThatHaveContent()
        {
            var server = Compose(typeof(HostPp), typeof(LibraryButton));

            // The presentation ribbon must contain exactly one tab.
            var tab = XElement.Parse(server.GetCustomUI("Microsoft.PowerPoint.Presentation")).Element(Cui + "ribbon").Descendants(Cui + "tab").Single();

            Assert.Equal(Part<P_TabRibbon>().Id, (string)tab.Attribute("id"));
            // P20 holds the package's button; the empty groups, and P10 with only its empty box, are left out.
            Assert.Equal(new[] { "Library" }, tab.Elements(Cui + "group").Select(g => (string)g.Attribute("label")));
            // The true argument makes the comparison ignore case.
            Assert.Equal(MsoHost.RibbonName, server.GetLabel(Control<P_TabRibbon>()), true);
            Assert.True(server.GetVisible(Control<P20_GroupLibs>()));
            server.OnAction(Control<LibraryButton>());
            Assert.Equal(1, Part<LibraryButton>().Clicks);
        }

        [Fact]
        public void OneGroupPerLabelHangsOnTheTab()
        {
            Compose(typeof(HostPp));

            var labels = AppContainer.GetAll<UxElement>().OfType<UxControlGroup>()
                .Where(g => g.ParentId == Part<P_TabRibbon>().Id).Select(g => g.Label).ToList();

            // Twelve groups hang on the tab, and no two share a label.
            Assert.Equal(12, labels.Count);
            Assert.Equal(labels.Count, labels.Distinct().Count());
        }

        [Fact]
        public void WindowActivateWithAnotherPresInSlideMasterReachesTabAndGroups()
        {
            var server = Compose(typeof(HostPp));
            var app = Start();

            // The Slide Master view must invalidate the tab and hide the library group; the normal
            // view shows the group again.
            ComFake.Raise(app, "WindowActivate", ComFake.Of<Presentation>(("FullName", "/tmp/b.pptx")), Window(PpViewType.ppViewSlideMaster));

            Assert.Contains(Part<P_TabRibbon>().Id, Ribbon.Invalidated);
            Assert.False(server.GetVisible(Control<P20_GroupLibs>()));
            ComFake.Raise(app, "WindowActivate", ComFake.Of<Presentation>(("FullName", "/tmp/b.pptx")), Window(PpViewType.ppViewNormal));
            Assert.True(server.GetVisible(Control<P20_GroupLibs>()));
        }

        [Fact]
        public void SelectionTypeAndCloseEventsFollowTheirRules()
        {
            Compose(typeof(HostPp), typeof(PpListener));
            var app = Start();
            Selection Shapes(int count) => ComFake.Of<Selection>(("Type", PpSelectionType.ppSelectionShapes), ("ShapeRange", ComFake.Of<ShapeRange>(("Count", count))));

            // A type change, the same selection again (nothing), then another shape count.
            foreach (var count in new[] { 1, 1, 3 }) ComFake.Raise(app, "WindowSelectionChange", Shapes(count));
            // The cancel flag starts as false in args[1]; the listener sets it to true.
            var cancel = ComFake.Raise(app, "PresentationBeforeClose", ComFake.Of<Presentation>(), false)[1];

            var listener = AppContainer.GetAll<IRunOnSelectionTypeChanged>().OfType<PpListener>().Single();
            // Counts 1, 1, 3 give two entries: the repeated single-shape selection is dropped,
            // while the change to three shapes is forwarded.
            Assert.Equal("ppSelectionShapes,ppSelectionShapes", string.Join(",", listener.SelTypes));
            Assert.Equal(true, cancel);
        }

        [Fact]
        public void BuiltInPropertiesAreReadAtOfficesIndexes()
        {
            var pres = ComFake.Of<Presentation>(("BuiltInDocumentProperties", new BuiltInProps()));
            // Keeps letters only and lowercases, so "Number of characters (with spaces)" becomes
            // "numberofcharacterswithspaces", matching the enum name written without spaces.
            string Plain(string name) => new string(name.Where(char.IsLetter).ToArray()).ToLowerInvariant();

            foreach (EnumPropBuiltIn id in Enum.GetValues(typeof(EnumPropBuiltIn)))
                Assert.Equal(Plain(id.ToString()), Plain(pres.GetBuiltInPropertyObject(id).Name));
        }

        [Fact]
        public void ProtectPlaceholdersPassesOverAPlaceholderHoldingAPicture()
        {
            var range = ComFake.Of<Core.TextRange2>();
            var picture = ComFake.Of<Shape>(("Type", Core.MsoShapeType.msoPlaceholder), ("HasTextFrame", Core.MsoTriState.msoFalse));
            var empty = ComFake.Of<Shape>(("Type", Core.MsoShapeType.msoPlaceholder), ("HasTextFrame", Core.MsoTriState.msoTrue),
                ("TextFrame", ComFake.Of<TextFrame>(("HasText", Core.MsoTriState.msoFalse))), ("TextFrame2", ComFake.Of<TextFrame2>(("TextRange", range))));
            // Answering GetEnumerator from Values lets a foreach over Shapes walk the array.
            var slide = ComFake.Of<Slide>(("Shapes", ComFake.Of<Shapes>(("GetEnumerator", new[] { picture, empty }.GetEnumerator()))));
            string during = null;

            // The picture placeholder has no text frame and is passed over; the empty one must
            // hold the temporary text while the action runs.
            slide.ProtectPlaceholders(() => during = range.Text);

            Assert.Equal("[temp text, please remove]", during);
        }

        [Fact]
        public void CaretInAnEmptyTextShapeAsksForText()
        {
            // A one-paragraph range of length 0 over empty text, as when the caret sits in an
            // empty shape.
            var paragraph = ComFake.Of<Core.TextRange2>(("Count", 1), ("Start", 1), ("Length", 0));
            var text = ComFake.Of<Core.TextRange2>(("Paragraphs", paragraph), ("Text", ""));

            Assert.Throws<AppExceptionWarning>(() => text.GetSelectionStartParIndex(1));
        }
    }
}
