using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using draterex.infra.services.logging;
using System.Linq;
using draterex.mso.host;
using System.ComponentModel.Composition;

namespace draterex.mso.xl.events.handlersCustom
{
    [Export]
    public class RunOnBooksCountChange : IRunOnBookNew, IRunOnBookOpen, IRunOnBookClose, IRunOnStartedXl
    {
        [ImportMany]
        IEnumerable<IRunOnBooksCountChange> BooksCountSubs { get; set; }

        int count = 0;

        public void RunOnBookNew(Workbook book)
        {
            FireEvent(book.Application.Workbooks.Count);
        }

        public void RunOnBookOpen(Workbook book)
        {
            FireEvent(book.Application.Workbooks.Count);
        }

        public void RunOnBookClose(Workbook book, ref bool Cancel)
        {
            // Excel still counts the closing book. A close already cancelled sends nothing; one
            // cancelled later (by a later task or at the save prompt) leaves the book open, and
            // the next event takes Excel's count again, so the count does not stay low.
            if (!Cancel)
                FireEvent(book.Application.Workbooks.Count - 1);
        }

        /// <summary>
        /// Sends Excel's actual count, so workbooks already open before the add-in loaded are
        /// included. With zero workbooks no event fires.
        /// </summary>
        public void RunOnStartedXl(Application app)
        {
            count = app.Workbooks.Count;

            if (count > 0)
                FireEvent(count);
        }

        private void FireEvent(int booksCount)
        {
            // With no listeners composed the list may be null or empty, and nothing is sent.
            if (BooksCountSubs != null && BooksCountSubs.Any())
            {
                foreach (IRunOnBooksCountChange s in BooksCountSubs)
                {
                    try
                    {
                        s.RunOnBooksCountChange(booksCount);
                    }
                    catch (Exception ex)
                    {
                        // A throwing listener is logged and skipped, so the remaining listeners
                        // still receive the count.
                        Log.Error(ex);
                    }
                }
            }
        }
    }
}
