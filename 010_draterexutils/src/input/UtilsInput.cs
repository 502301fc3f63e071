using System;
using System.Windows.Forms;

namespace draterex.utils.input {
    public static class UtilsInput {

        /// <summary>
        /// Shows the wait cursor over the whole application while true.
        /// </summary>
        public static bool WaitCursor {
            get => Application.UseWaitCursor;
            set {
                Application.UseWaitCursor = value;
                Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
            }
        }
    }

    public static class Keyboard {

        public static bool IsControlKeyPressed() {
            return (Control.ModifierKeys & Keys.Control) != 0;
        }
    }

    public class HookKeyDownEventArgs : EventArgs {
        public Keys KeyCode { get; set; }
        public bool Handled { get; set; }
    }
}
