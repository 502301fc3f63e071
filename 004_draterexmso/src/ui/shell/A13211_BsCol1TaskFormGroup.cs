/*
 * Declares a backstage task form group attached under A1321_BsTabDpCol1, allowing only
 * medium-sized tasks.
 */
using draterex.mso.ui.@file;
using draterex.mso.ui.constants;
using draterex.mso.host;

namespace draterex.mso.ui.shell
{
  [Parent(typeof(A1321_BsTabDpCol1), false)]
  public class A13211_BsCol1TaskFormGroup : BsTaskFormGroup
  {
    internal A13211_BsCol1TaskFormGroup()
    {
      AllowedTaskSizes = EnumTaskSize.medium;
    }
  }
}
