using draterex.infra.services.Message;
using System.Windows.Forms;

namespace draterex.infra.forms.dialogs {
    public static class DialogUtils {
        public static string ShowFileSaveDialog(string title, string filter, string fileName, string iniDir = null) {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Title = title;
            saveFileDialog1.Filter = filter;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = fileName;
            saveFileDialog1.RestoreDirectory = true;
            // Without a directory, the dialog falls back to its own default location.
            if (!string.IsNullOrEmpty(iniDir))
                saveFileDialog1.InitialDirectory = iniDir;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                return saveFileDialog1.FileName;
            }
            // Cancelling returns an empty string, not null, so callers must test with
            // IsNullOrEmpty.
            return string.Empty;
        }

        public static string ShowDialogFolderPath() {
            string selectedPath = null;
            using (var folderDialog = new FolderBrowserDialog()) {
                DialogResult result = folderDialog.ShowDialog();
                // Null is returned when the dialog is cancelled or the selection is blank.
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderDialog.SelectedPath)) {
                    Msg.Info($"folder selected {folderDialog.SelectedPath}");
                    selectedPath = folderDialog.SelectedPath;
                }
            }
            return selectedPath;
        }

        public static string ShowFilePickerDialog(string title= "Select file to open", string filter = "All files (*.*)|*.*|All files (*.*)|*.*") {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Title = title;
            openFileDialog1.Filter = filter;
            // FilterIndex is 1-based, so 2 preselects the second filter pair; a filter with one
            // pair has no second entry.
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                //Get the path of specified file
                string filePath = openFileDialog1.FileName;
                return filePath;
            }
            // Cancelling returns null here, unlike the save dialog.
            return null;
        }
    }
}
