/*
 * Label control that starts with a single-space label instead of a null one.
 */
namespace draterex.mso.ui.file
{
    public class BsLabelControlEmpty : BsLabelControl
    {
        public BsLabelControlEmpty()
        {
            Label = " ";
        }
    }
}
