/*
 * Declares the first backstage column, attached under A132_BsTabDp, with no settings of its own.
 */
using draterex.mso.ui.file;
 
namespace draterex.mso.ui.shell
{
  [Parent(typeof(A132_BsTabDp), false)]
  public class A1321_BsTabDpCol1 : BsColumnFirst
  {
    public A1321_BsTabDpCol1()
    {
    }
  }
}
