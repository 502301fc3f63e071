/*
 * Lets a UserControl reach its hosting form through IForm, so it can swap itself for another
 * control or close the form.
 */
using System.Windows.Forms;

namespace draterex.utils.forms {
    public static class FormExtensions {

        public static IForm GetForm(this UserControl control) {
            return control.FindForm() as IForm;
        }

        public static void CloseForm(this UserControl control) {
            control.FindForm().Close();
        }

        public static void SetFormControl(this UserControl control, UserControl controlNext) {
            // Throws when the control has no form or its form does not implement IForm, because
            // GetForm then returns null.
            control.GetForm().SetControl(controlNext);
        }
    }
}
