/*
 * Contract for a form that can replace its hosted user control and close itself.
 */
using System.Windows.Forms;

namespace draterex.utils.forms {
    public interface IForm {
        System.Windows.Forms.Form SetControl(System.Windows.Forms.UserControl control);
        void Close();
    }
}
