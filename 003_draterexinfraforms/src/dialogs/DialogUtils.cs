/*
 * Wraps the standard Windows Forms save, folder and open dialogs in static helpers that each show
 * a modal dialog and return the chosen path as a string. On cancel the helpers differ: the save
 * helper returns an empty string, while the folder and open helpers return null. The folder helper
 * also reports the selection through Msg.Info.
 */
using draterex.infra.services.Message;
using System.Windows.Forms;

namespace draterex.infra.forms.dialogs {
    public static class DialogUtils {
        public static string ShowFileSaveDialog(string title, string filter, string fileName, string iniDir = null) {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Title = title;
            saveFileDialog.Filter = filter;
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.FileName = fileName;
            saveFileDialog.RestoreDirectory = true;
            // A null or empty iniDir leaves the dialog's default starting folder in place.
            if (!string.IsNullOrEmpty(iniDir))
                saveFileDialog.InitialDirectory = iniDir;

            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                return saveFileDialog.FileName;
            }
            // Cancel gives an empty string rather than null, so callers should check with
            // string.IsNullOrEmpty.
            return string.Empty;
        }

        public static string ShowDialogFolderPath() {
            string selectedPath = null;
            using (var folderDialog = new FolderBrowserDialog()) {
                DialogResult result = folderDialog.ShowDialog();
                // A blank or whitespace-only path counts as no selection and leaves the result
                // null.
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderDialog.SelectedPath)) {
                    Msg.Info($"folder selected {folderDialog.SelectedPath}");
                    selectedPath = folderDialog.SelectedPath;
                }
            }
            return selectedPath;
        }

        public static string ShowFilePickerDialog(string title= "Select file to open", string filter = "All files (*.*)|*.*|All files (*.*)|*.*") {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = title;
            openFileDialog.Filter = filter;
            // FilterIndex is one-based, so 2 picks the second filter pair; in the default filter
            // both pairs are "All files".
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                //Get the path of specified file
                return openFileDialog.FileName;
            }
            return null;
        }
    }
}
