/*
 * Defines a package part that records Word selection changes and tests the Word host with it. The
 * ribbon and event tests compose the server through HostStart.Compose with HostWd, then check the
 * tab's id, label and visibility. They also check that document activation invalidates the tab and
 * that selection events reach the part. The rest run extension methods on ComFake objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using draterex.infra;
using draterex.mso;
using draterex.mso.host;
using draterex.mso.wd;
using draterex.mso.wd.events;
using draterex.mso.wd.extensions;
using draterex.mso.wd.ui;
using draterex.tests.mso;
using draterex.tests.pp;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace draterex.tests.xlwd
{
    /// <summary>A package's listener of Word selection changes.</summary>
    public class SelectionRecorder : IRunOnSelectionChange
    {
        /// <summary>
        /// The selections are kept in the order they arrive.
        /// </summary>
        public List<Selection> Seen { get; } = new List<Selection>();
        public void RunOnSelectionChange(Selection sel) => Seen.Add(sel);
    }

    public class WordTests : HostStart
    {
        static readonly XNamespace Cui = "http://schemas.microsoft.com/office/2009/07/customui";

        [Fact]
        public void RibbonHoldsTheWordTabAndAnswersItsLabel()
        {
            var server = Compose(typeof(HostWd));

            // "Microsoft.Word.Document" is the ribbon id asked for.
            var tab = XElement.Parse(server.GetCustomUI("Microsoft.Word.Document")).Descendants(Cui + "tab").First();
            var control = new FakeRibbonControl((string)tab.Attribute("id"));

            // The tab's id is the Id of the RibbonWd part, which is found among the
            // IRunOnDocActivate parts.
            Assert.Equal(AppContainer.GetAll<IRunOnDocActivate>().OfType<RibbonWd>().Single().Id, control.Id);
            Assert.Equal(MsoHost.RibbonName, server.GetLabel(control), true);
            Assert.True(server.GetVisible(control));
        }

        [Fact]
        public void DocumentActivationInvalidatesTheTabAndSelectionReachesTheParts()
        {
            Compose(typeof(HostWd), typeof(SelectionRecorder));
            var documents = ComFake.Of<Documents>();
            // Build is given as a string here.
            var app = ComFake.Of<Application>(("Build", "16.0.4266"), ("Documents", documents));
            var a = ComFake.Of<Document>(("FullName", "/docs/a.docx"));
            var b = ComFake.Of<Document>(("FullName", "/docs/b.docx"));
            var sel = ComFake.Of<Selection>();

            // Each IRunOnStartedWd part gets the application and subscribes to its events.
            foreach (var part in AppContainer.GetAll<IRunOnStartedWd>()) part.RunOnStartedWd(app);
            ComFake.Raise(app, "WindowActivate", a, null);
            ComFake.Raise(app, "WindowActivate", a, null); // same document again: nothing to redraw
            ComFake.Raise(app, "WindowActivate", b, null);
            ComFake.Raise(app, "WindowSelectionChange", sel);

            var tabId = AppContainer.GetAll<IRunOnDocActivate>().OfType<RibbonWd>().Single().Id;
            Assert.Equal(new[] { tabId, tabId, tabId }, Ribbon.Invalidated); // start, a, b
            // Single means exactly one selection change was delivered.
            Assert.Same(sel, AppContainer.GetAll<IRunOnSelectionChange>().OfType<SelectionRecorder>().Single().Seen.Single());

            // Word started with no document; the host sees the one opened since.
            Assert.False(HostBase.HasOpenDocs());
            // Word now has one document open.
            ComFake.Get(documents).Values["Count"] = 1;
            ComFake.Get(app).Values["ActiveDocument"] = ComFake.Of<Document>(("ActiveWindow", ComFake.Of<Window>(("Hwnd", 42))));
            Assert.True(HostBase.HasOpenDocs());
            // The handle comes from the active document's window Hwnd.
            Assert.Equal((IntPtr)42, HostBase.GetWindowHandle());
        }

        [Fact]
        public void LineHelpersWorkOnTheLineOutsideTables()
        {
            var calls = new List<string>();
            var sel = ComFake.Of<Selection>(("Paragraphs", ComFake.Of<Paragraphs>()),
                ("Expand", (Func<object, int>)(unit => { calls.Add($"Expand {unit}"); return 1; })),
                ("HomeKey", (Func<object, object, int>)((unit, extend) => { calls.Add($"HomeKey {unit}"); return 1; })),
                ("InsertAfter", (Action<string>)(text => calls.Add($"InsertAfter {text}"))));
            var app = ComFake.Of<Application>(("Selection", sel));
            // Application returns the application itself.
            ComFake.Get(app).Values["Application"] = app;

            app.SelectSelectionLine();
            app.InsertAtStartOfLine();

            // SelectSelectionLine expands the selection by wdLine. InsertAtStartOfLine then moves
            // home by wdLine and inserts "Test".
            Assert.Equal(new[] { "Expand wdLine", "HomeKey wdLine", "InsertAfter Test" }, calls);
        }

        [Fact]
        public void TemplateNameComesFromTheBuiltInTemplateProperty()
        {
            var template = ComFake.Of<DocumentProperty>(("Value", "/templates/Corporate.dotx"));
            var doc = ComFake.Of<Document>(("BuiltInDocumentProperties", ComFake.Of<DocumentProperties>(("Item", template))));

            // The name is the template path's file name, without folder or extension.
            Assert.Equal("Corporate", doc.GetTemplateName());
        }
    }
}
