/*
 * An MEF-exported contract that receives the current book count as an int.
 */
using System.ComponentModel.Composition;

namespace draterex.mso.xl.events
{
    [InheritedExport]
    public interface IRunOnBooksCountChange
    {
        void RunOnBooksCountChange(int booksCount);
    }
}
