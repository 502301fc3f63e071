/*
 * Shows WinForms message boxes under a fixed caption for errors, warnings, information and
 * OK/Cancel confirmations. Error, Warning, Info and InfoDelayedAsync all go through Show, which
 * picks the box icon from the message kind and formats the text only when arguments are given.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace draterex.infra.services.Message
{
    public static class Msg
    {
        /// <summary>
        /// Puts a blank line between the parts, e.g. Lines("a", "b") gives a, two line breaks, then
        /// b.
        /// </summary>
        public static string Lines(params string[] lines)
        {
            return string.Join("\r\n\r\n", lines);
        }
        public static void Error(string message, params object[] args) 
        {
            Show(MsgTypeEnum.Error, message, args);
        }
        public static void Warning(string message, params object[] args)
        {
            Show(MsgTypeEnum.Warning, message, args);
        }
        public static void Info(string message, params object[] args)
        {
            Show(MsgTypeEnum.Information, message, args);
        }
        public static async Task InfoDelayedAsync(string message, params object[] args)
        {
            await Task.Delay(300); // to let prev messages be closed
            Show(MsgTypeEnum.Information, message, args);
        }
        public static bool Confirm(string message)
        {
            return MessageBox.Show(message, TabName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
        public static bool Confirm(params string[] lines)
        {
            // The lines are joined with "\n\r", not the "\r\n\r\n" separator that Lines uses.
            string message = string.Join("\n\r", lines);
            return MessageBox.Show(message, TabName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
        private static string TabName { get; set; } = "LandeRa";

        private static void Show(MsgTypeEnum status, string message, params object[] args)
        {
            // The icon is found by name, so each MsgTypeEnum member passed here must share its
            // name with a MessageBoxIcon member; Enum.Parse throws otherwise.
            MessageBoxIcon msgIcon = (MessageBoxIcon)System.Enum.Parse(typeof(MessageBoxIcon), status.ToString());

            // With no arguments, text containing braces is shown as is; with arguments,
            // Error("File {0} missing", "a.txt") shows "File a.txt missing".
            if (args != null && args.Length > 0)
            {
                MessageBox.Show(string.Format(message, args), TabName, MessageBoxButtons.OK, msgIcon);
            }
            else
            {
                MessageBox.Show(message, TabName, MessageBoxButtons.OK, msgIcon);
            }
        }

        private static void ShowMessage(MsgTypeEnum status, string message)
        {
            MessageBoxIcon msgIcon = (MessageBoxIcon)System.Enum.Parse(typeof(MessageBoxIcon), status.ToString());
            MessageBox.Show(message, TabName, MessageBoxButtons.OK, msgIcon);
        }
    }
}
