/*
 * Gives temporary access to a workbook file by path: it reuses the book if Excel already has it
 * open, otherwise opens it with screen updating and alerts turned off. Dispose closes only a book
 * this object opened, without saving, and turns screen updating and alerts back on in either case.
 */
using draterex.mso.host.extensions;
using Microsoft.Office.Interop.Excel;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using System;
using System.IO;
using System.Linq;

namespace draterex.mso.xl.models
{
    public class BookConnector : IDisposable
    {
        /// <summary>
        /// Set when the book was already open beforehand, which stops Dispose from closing it.
        /// </summary>
        bool wasOpen = false;
        readonly Boolean visible;
        readonly Application host;
        public Workbook Book { get; private set; }


        public BookConnector(Application host, String path, bool visible = false)
        {
            if (File.Exists(path) == false)
                throw new AppException("invalid file path: " + path);

            this.host = host;
            this.visible = visible;
            
            try
            {
                GetBook(path);
            }
            catch (Exception)
            {
                // If opening fails, Dispose restores the host flags before the exception is
                // rethrown.
                Dispose();
                throw;
            }            
        }

        private void GetBook(String path)
        {
            var opBooks = host.Workbooks.Cast<Workbook>().ToList();
            var pathes = opBooks.Select(w => w.FullName).ToList();

            // Matching is by exact FullName string, so the path must be given in the same form
            // Excel reports.
            if (pathes.Any(b => b == path))
            {
                this.wasOpen = true;
                Book = opBooks.Single(b => b.FullName == path);
            }
            else
            {
                host.ScreenUpdating = false;
                host.DisplayAlerts = false;

                // The third argument, ReadOnly, is derived from !visible, so a hidden book is
                // opened read-only.
                Book = host.Workbooks.Open
                (
                    path, Type.Missing,
                    (!visible).ToTri(),
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                );

                // Marking it saved means Close(false) and any later close meet no unsaved-changes
                // state.
                Book.Saved = true;

                if(!visible)
                {
                    // The book just opened has the active window, so hiding ActiveWindow hides
                    // this book.
                    Book.Application.ActiveWindow.Visible = false;
                }
            }
        }

        public void Dispose()
        {
            if (Book != null && wasOpen == false)
            {
                try
                {
                    try
                    {
                        Book.Close(false);
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    Book = null;
                    // Collecting then waiting for finalizers releases COM references to the closed
                    // workbook.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            if (host.ScreenUpdating == false) host.ScreenUpdating = true;
            host.DisplayAlerts = true;

            Log.Debug("Book was successfully finalised");
        }
    }
}
