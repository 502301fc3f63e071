using System.Collections.Generic;
using System.Linq;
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
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace draterex.tests.xlwd
{
    // A package's parts: a button in the Sheets group and a listener of the workbook count.
    [Parent(typeof(X1_GroupSheets), 1)]
    public class SheetsButton : UxControlButton
    {
        public SheetsButton() { Label = "Sheets button"; }
    }

    public class BooksCounter : IRunOnBooksCountChange
    {
        public List<int> Counts { get; } = new List<int>();
        public void RunOnBooksCountChange(int booksCount) => Counts.Add(booksCount);
    }

    public class ExcelTests : HostStart
    {
        static readonly XNamespace Cui = "http://schemas.microsoft.com/office/2009/07/customui";

        [Fact]
        public void RibbonHoldsTheExcelTabAndAnswersItsLabel()
        {
            var server = Compose(typeof(HostXl), typeof(SheetsButton));

            var tab = XElement.Parse(server.GetCustomUI("Microsoft.Excel.Workbook")).Descendants(Cui + "tab").First();

            Assert.Equal(new[] { "Sheets" }, tab.Elements(Cui + "group").Select(g => (string)g.Attribute("label")));
            Assert.Equal("Sheets button", (string)tab.Element(Cui + "group").Element(Cui + "button").Attribute("label"));
            Assert.Equal(MsoHost.RibbonName, server.GetLabel(new FakeRibbonControl((string)tab.Attribute("id"))), true);
        }

        [Fact]
        public void WorkbookEventsReachThePartsFromStart()
        {
            Compose(typeof(HostXl), typeof(BooksCounter));
            var book = ComFake.Of<Workbook>(("Name", "Book2"));
            var app = ComFake.Of<Application>(("Version", "16.0"), ("Build", 4266),
                ("Workbooks", ComFake.Of<Workbooks>(("Count", 1))));

            foreach (var part in AppContainer.GetAll<IRunOnStartedXl>()) part.RunOnStartedXl(app);
            ComFake.Raise(app, "WorkbookOpen", book);
            ComFake.Raise(app, "NewWorkbook", book);
            var cancel = ComFake.Raise(app, "WorkbookBeforeClose", book, false)[1];

            Assert.Equal(new[] { 1, 2, 3, 2 }, AppContainer.GetAll<IRunOnBooksCountChange>().OfType<BooksCounter>().Single().Counts);
            Assert.Equal(false, cancel);
        }

        [Fact]
        public void BookExtensionsFindTheActiveAndTheUnsavedWorkbook()
        {
            var book = ComFake.Of<Workbook>(("Path", ""));
            var app = ComFake.Of<Application>(("ActiveWorkbook", book), ("Workbooks", ComFake.Of<Workbooks>(("Count", 1))));

            Assert.Same(book, app.GetWorkbookActive());
            Assert.Null(ComFake.Of<Application>(("Workbooks", ComFake.Of<Workbooks>())).GetWorkbookActive());
            Assert.False(book.IsWorkbookSaved(@throw: false));
            Assert.Throws<AppExceptionWarning>(() => book.IsWorkbookSaved());
        }
    }
}
