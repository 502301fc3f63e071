/*
 * Forwards undo registrations for ranges and charts to an optional imported IUndo service; with
 * AllowDefault, no such export leaves undo null and both calls do nothing. UndoEntry is the
 * abstract base for a recorded step, naming its book and sheet and undoing itself against a
 * HostXl.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel.Composition;

namespace draterex.mso.xl.services
{
    [Export()]
    public class UndoProxy
    {
        [Import(AllowDefault = true)]
        IUndo undo { get; set; }

        public void AddUndoEntry(string title, Range rng)
        {
            undo?.AddUndoEntry(title, rng);
        }

        public void AddUndoEntry(string title, Chart chart)
        {
            undo?.AddUndoEntry(title, chart);
        }
    }

    public abstract class UndoEntry
    {
        public abstract void Undo(HostXl context);

        public String Title { get; set; }

        public String BookName { get; set; }

        public String SheetName { get; set; }
    }
}
