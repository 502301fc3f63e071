/*
 * Defines two package parts, a button that its Parent attribute places in the Sheets group and a
 * listener of the workbook count, and tests the Excel host with them. The ribbon and event tests
 * compose a CustomUiServer through HostStart.Compose with HostXl and these parts. The other tests
 * build COM interface fakes with ComFake.Of from name and value pairs, where a delegate value
 * answers a method call, and run the Excel extension methods on them. Walk gives a fake collection
 * its enumerator, and Value reads back what the code under test set on a fake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using draterex.infra;
using draterex.infra.exceptions;
using draterex.mso;
using draterex.mso.host;
using draterex.mso.ui;
using draterex.mso.ui.ribbon;
using draterex.mso.xl;
using draterex.mso.xl.events;
using draterex.mso.xl.extensions;
using draterex.mso.xl.ui;
using draterex.tests.mso;
using draterex.tests.pp;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace draterex.tests.xlwd
{
    // A package's parts: a button in the Sheets group and a listener of the workbook count.
    [Parent(typeof(X1_GroupSheets), 1)]
    public class SheetsButton : UxControlButton
    {
        /// <summary>
        /// The ribbon test reads this label back from the generated button.
        /// </summary>
        public SheetsButton() { Label = "Sheets button"; }
    }

    public class BooksCounter : IRunOnBooksCountChange
    {
        /// <summary>
        /// Counts are stored in the order the host reports them.
        /// </summary>
        public List<int> Counts { get; } = new List<int>();
        public void RunOnBooksCountChange(int booksCount) => Counts.Add(booksCount);
    }

    public class ExcelTests : HostStart
    {
        /// <summary>
        /// Elements in the custom UI XML are in this namespace, so names must be qualified with it
        /// to be found.
        /// </summary>
        static readonly XNamespace Cui = "http://schemas.microsoft.com/office/2009/07/customui";

        /// <summary>A collection's GetEnumerator answer: walks the list by index, as Excel's live collections do.</summary>
        static Func<IEnumerator> Walk(IList items) => () => Enumerable.Range(0, int.MaxValue).TakeWhile(i => i < items.Count).Select(i => items[i]).GetEnumerator();

        /// <summary>
        /// Gives null for a member that was never set on the fake.
        /// </summary>
        static object Value(object fake, string name) => ComFake.Get(fake).Values.TryGetValue(name, out var value) ? value : null;

        [Fact]
        public void RibbonHoldsTheExcelTabAndAnswersItsLabel()
        {
            var server = Compose(typeof(HostXl), typeof(SheetsButton));

            // "Microsoft.Excel.Workbook" is the ribbon id asked for, and the first tab in the
            // answer is the Excel tab.
            var tab = XElement.Parse(server.GetCustomUI("Microsoft.Excel.Workbook")).Descendants(Cui + "tab").First();

            Assert.Equal(new[] { "Sheets" }, tab.Elements(Cui + "group").Select(g => (string)g.Attribute("label")));
            Assert.Equal("Sheets button", (string)tab.Element(Cui + "group").Element(Cui + "button").Attribute("label"));
            // The last argument makes the label comparison ignore case.
            Assert.Equal(MsoHost.RibbonName, server.GetLabel(new FakeRibbonControl((string)tab.Attribute("id"))), true);
        }

        [Fact]
        public void WorkbookEventsReachThePartsFromStart()
        {
            Compose(typeof(HostXl), typeof(BooksCounter));
            var workbooks = ComFake.Of<Workbooks>(("Count", 1));
            var app = ComFake.Of<Application>(("Version", "16.0"), ("Build", 4266), ("Workbooks", workbooks));
            var book = ComFake.Of<Workbook>(("Name", "Book2"), ("Application", app));
            // Sets the workbook count before each event, as Excel would already show it.
            void Open(int count) => ComFake.Get(workbooks).Values["Count"] = count;

            // As at start-up, each IRunOnStartedXl part gets the application and can subscribe to
            // its events.
            foreach (var part in AppContainer.GetAll<IRunOnStartedXl>()) part.RunOnStartedXl(app);
            Open(2);
            ComFake.Raise(app, "WorkbookOpen", book);
            Open(3);
            ComFake.Raise(app, "NewWorkbook", book);
            // Raise returns the event's arguments after the handlers ran, so index 1 is the Cancel
            // value.
            var cancel = ComFake.Raise(app, "WorkbookBeforeClose", book, false)[1];
            // The user cancels at the save prompt, so Excel keeps the book; the next one makes four.
            Open(4);
            ComFake.Raise(app, "WorkbookOpen", book);

            // The counts are 1 at start, 2 on open and 3 on new. Before close it reports 2, one
            // less than the live count of 3 because that book is about to close, and the next open
            // makes 4.
            Assert.Equal(new[] { 1, 2, 3, 2, 4 }, AppContainer.GetAll<IRunOnBooksCountChange>().OfType<BooksCounter>().Single().Counts);
            // No handler set Cancel, so the close is not blocked.
            Assert.Equal(false, cancel);
        }

        [Fact]
        public void BookExtensionsFindTheActiveAndTheUnsavedWorkbook()
        {
            // An empty Path means the workbook has never been saved.
            var book = ComFake.Of<Workbook>(("Path", ""));
            var app = ComFake.Of<Application>(("ActiveWorkbook", book), ("Workbooks", ComFake.Of<Workbooks>(("Count", 1))));

            Assert.Same(book, app.GetWorkbookActive());
            // With no Count set on Workbooks, no active workbook is returned.
            Assert.Null(ComFake.Of<Application>(("Workbooks", ComFake.Of<Workbooks>())).GetWorkbookActive());
            Assert.False(book.IsWorkbookSaved(@throw: false));
            // Without @throw: false, an unsaved book raises AppExceptionWarning instead of
            // returning false.
            Assert.Throws<AppExceptionWarning>(() => book.IsWorkbookSaved());
        }

        [Fact]
        public void ChartSheetsAreLeftOutOfTheWorksheetHelpers()
        {
            var activated = new List<string>();
            var fonts = new List<Font>();
            // Each sheet gets its own Font fake in fonts, and Activate records the sheet's name.
            Worksheet Sheet(string name, XlSheetVisibility visible)
            {
                fonts.Add(ComFake.Of<Font>());
                return ComFake.Of<Worksheet>(("Name", name), ("Visible", visible), ("Activate", (Action)(() => activated.Add(name))),
                    ("UsedRange", ComFake.Of<Range>(("Cells", ComFake.Of<Range>(("Font", fonts.Last()))))));
            }
            var data = Sheet("Data", XlSheetVisibility.xlSheetVisible);
            var notes = Sheet("Notes", XlSheetVisibility.xlSheetHidden);
            var minor = ComFake.Of<ThemeFonts>(("Item", ComFake.Of<ThemeFont>(("Name", "Calibri"))));
            // Sheets has a Chart first, while Worksheets holds only the two worksheets.
            var book = ComFake.Of<Workbook>(("Application", ComFake.Of<Application>()),
                ("Sheets", ComFake.Of<Sheets>(("GetEnumerator", Walk(new object[] { ComFake.Of<Chart>(), data, notes })))),
                ("Worksheets", ComFake.Of<Sheets>(("GetEnumerator", Walk(new object[] { data, notes })))),
                ("Theme", ComFake.Of<OfficeTheme>(("ThemeFontScheme", ComFake.Of<ThemeFontScheme>(("MinorFont", minor))))));

            // Only Data comes back: the Chart and the hidden Notes are both left out.
            Assert.Same(data, book.GetSheets().Single());
            book.ActivateSheet("Notes");
            // The minor theme font is Calibri, so the fix should set that name on each sheet's
            // used cells.
            book.LoadFontsThemeAndFixFonts("/themes/fonts.xml");

            Assert.Equal(new[] { "Notes" }, activated);
            // Both sheets are changed, including the hidden Notes.
            Assert.Equal(new object[] { "Calibri", "Calibri" }, fonts.Select(f => Value(f, "Name")));
        }

        [Fact]
        public void StylesAreReplacedByNameAndEveryInvalidOneIsDeleted()
        {
            var styles = new List<Style>();
            foreach (var name in new[] { "Normal", "Old 1", "Old 2", "Good" })
                styles.Add(ComFake.Of<Style>(("Name", name)));
            // The list is copied first because each Delete removes its own style object from
            // styles.
            foreach (var style in styles.ToList())
                ComFake.Get(style).Values["Delete"] = (Func<object>)(() => styles.RemoveAll(s => ReferenceEquals(s, style)));
            var cell = ComFake.Of<Range>(("Style", styles[1]));
            var sheet = ComFake.Of<Worksheet>(("UsedRange", ComFake.Of<Range>(("Cells", ComFake.Of<Range>(("GetEnumerator", Walk(new[] { cell })))))));
            var book = ComFake.Of<Workbook>(("Application", ComFake.Of<Application>()),
                ("Styles", ComFake.Of<Styles>(("GetEnumerator", Walk(styles)))),
                ("Worksheets", ComFake.Of<Sheets>(("GetEnumerator", Walk(new[] { sheet })))));

            // The cell uses "Old 1", so the map should restyle it to "Good".
            book.ReplaceStyles(new Dictionary<string, string> { ["Old 1"] = "Good" });
            // Styles not on the list, "Old 1" and "Old 2", are deleted.
            book.RemoveInvalidStyles(new[] { "Normal", "Good" });

            Assert.Equal("Good", Value(cell, "Style"));
            Assert.Equal(new[] { "Normal", "Good" }, styles.Select(s => s.Name));
        }

        [Fact]
        public void TableNamesAreLookedUpInTheRangesBookAndOnlyBrokenOnesDeleted()
        {
            var deleted = new List<string>();
            // Reading RefersToRange throws a COMException, as Excel does for a name that does not
            // refer to a range; Delete records the name.
            Name NoRange(string name, string refersTo) => ComFake.Of<Name>(("Name", name), ("RefersTo", refersTo),
                ("RefersToRange", (Func<Range>)(() => throw new COMException("no range"))), ("Delete", (Action)(() => deleted.Add(name))));
            // The active workbook starts with no names, so a lookup through it finds nothing.
            var app = ComFake.Of<Application>(("Workbooks", ComFake.Of<Workbooks>(("Count", 2))),
                ("ActiveWorkbook", ComFake.Of<Workbook>(("Names", ComFake.Of<Names>(("GetEnumerator", Walk(new object[0])))))));
            var sheet = ComFake.Of<Worksheet>(("Name", "Data"));
            // The address and the sheet name match the RefersTo of table_sales.
            var table = ComFake.Of<Range>(("Application", app), ("Parent", sheet), ("Worksheet", sheet), ("Address", "$A$1:$B$3"),
                ("Areas", ComFake.Of<Areas>(("Count", 1))));
            var sales = ComFake.Of<Name>(("Name", "table_sales"), ("RefersTo", "=Data!$A$1:$B$3"), ("RefersToRange", table));
            var book = ComFake.Of<Workbook>(("Application", app),
                ("Names", ComFake.Of<Names>(("GetEnumerator", Walk(new[] { NoRange("table_rate", "=0.2"), NoRange("table_gone", "=#REF!"), sales })))));
            // This links the chain range, sheet, book, so the range's own workbook can be reached.
            ComFake.Get(sheet).Values["Parent"] = book;
            // Intersect always returns the table, so any range it is asked about counts as
            // overlapping.
            ComFake.Get(app).Values["Intersect"] = table;

            Assert.Equal("table_sales", table.ApplyTableRangeName());
            // table_rate refers to a constant and is kept, while table_gone refers to #REF! and is
            // deleted.
            Assert.Equal(new[] { "table_gone" }, deleted);
            ComFake.Get(app).Values["ActiveWorkbook"] = book;
            // Once the book is active, the lookup through the active workbook finds table_sales.
            Assert.Same(sales, table.GetTableNameFromRange_2());
        }

        [Fact]
        public void NumberPrecisionCountsTheDecimalsShown()
        {
            // The shown text "1,234.50 €" has two decimals after the "." separator.
            var number = ComFake.Of<Range>(("Text", "1,234.50 €"), ("NumberFormat", "#,##0.00"));
            var text = ComFake.Of<Range>(("Text", "n/a"));
            var app = ComFake.Of<Application>(("DecimalSeparator", "."), ("Version", "16.0"),
                ("WorksheetFunction", ComFake.Of<WorksheetFunction>(("IsNumber", (Func<object, bool>)(c => c == number)))));
            foreach (var cell in new[] { number, text }) ComFake.Get(cell).Values["Application"] = app;
            Range Of(params Range[] cells) => ComFake.Of<Range>(("Application", app), ("Cells", ComFake.Of<Range>(("GetEnumerator", Walk(cells)))));

            Assert.Equal(2, Of(number).GetRangeNumberPrecisionTable());
            // The text cell is skipped and the precision comes from the number cell: 2.
            Assert.Equal(2, Of(text, number).GetRangeNumberPrecision());
            // With no number cell, the format is returned unchanged.
            Assert.Equal("#,##0", Of(text).MergeDecimalPointsToFormat("#,##0"));
        }

        [Fact]
        public void RepaintRecoloursEveryDrawnBorder()
        {
            // xlContinuous, xlDash, xlDouble, xlLineStyleNone
            var edges = new[] { 1, -4115, -4119, -4142 }.Select(style => ComFake.Of<Border>(("LineStyle", style))).ToList();
            // Item maps xlEdgeLeft (7) through xlEdgeRight (10) onto edges[0] to edges[3].
            var borders = ComFake.Of<Borders>(("Count", 4), ("Item", (Func<XlBordersIndex, Border>)(i => edges[(int)i - 7])));
            var range = ComFake.Of<Range>(("Cells", ComFake.Of<Range>(("GetEnumerator", Walk(new[] { ComFake.Of<Range>(("Borders", borders)) })))));

            range.BordersRepaint(MsoThemeColorIndex.msoThemeColorAccent1);

            var accent = MsoThemeColorIndex.msoThemeColorAccent1;
            // The three drawn edges get the accent colour; the one with xlLineStyleNone keeps no
            // ThemeColor.
            Assert.Equal(new object[] { accent, accent, accent, null }, edges.Select(b => Value(b, "ThemeColor")));
        }

        [Fact]
        public void SpecialCellsWithNothingToFindGiveTheOtherCellsOrNull()
        {
            var constants = ComFake.Of<Range>();
            // Application.Cells has a whole-sheet address, so the selection can be told apart from
            // the full sheet.
            var app = ComFake.Of<Application>(("Cells", ComFake.Of<Range>(("Address", "$1:$1048576"))));
            Range Selection(Range constantCells)
            {
                var range = ComFake.Of<Range>(("Application", app), ("Address", "$A$1:$B$2"), ("Count", 4),
                    ("SpecialCells", (Func<XlCellType, object, Range>)((type, value) => type == XlCellType.xlCellTypeConstants && constantCells != null
                        ? constantCells : throw new COMException("No cells were found."))));
                // Cells returns the range itself.
                ComFake.Get(range).Values["Cells"] = range;
                return range;
            }

            Assert.Same(constants, Selection(constants).GetNonBlankCells());
            // When no constants are found, GetConstantsRange returns null rather than passing the
            // exception on.
            Assert.Null(Selection(null).GetConstantsRange());
        }

        [Fact]
        public void LocaleReadsBackTheLanguageSetOnTheBook()
        {
            // The locale is read from the custom property "Landera.LID".
            var lid = ComFake.Of<DocumentProperty>(("Name", "Landera.LID"), ("Value", 1033));
            var book = ComFake.Of<Workbook>(("Path", "/docs"), ("FullName", "/docs/locale.xlsx"),
                ("CustomDocumentProperties", ComFake.Of<DocumentProperties>(("GetEnumerator", Walk(new[] { lid })))));

            Assert.Equal(1033, book.Locale());
            // Setting 1049 and reading again shows that the value is written back to the book.
            book.Locale(1049);
            Assert.Equal(1049, book.Locale());
        }
    }
}
