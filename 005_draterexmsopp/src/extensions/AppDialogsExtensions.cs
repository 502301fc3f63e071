/*
 * Opens Office file dialogs through the PowerPoint application object and returns the single
 * chosen path, or an empty string when the user cancels. Each call takes a dialog from the host,
 * sets its title and start location, shows it and reads the first selected item.
 */
using System;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{
	public static class AppDialogsExtensions
	{
		public static string ShowSaveAs(
			this Application host, string initialFileName,
			string filterDecr, string filterExts, string title)
		{
			FileDialog dialog = null; 
			string fileName = string.Empty;

			dialog = host.FileDialog[MsoFileDialogType.msoFileDialogSaveAs];
			dialog.Title = title;
			dialog.InitialFileName = initialFileName;

			dialog.AllowMultiSelect = false;

			// Show returns -1 when the user presses the action button; any other value counts as a
			// cancel and leaves fileName empty.
			if (dialog.Show() == -1)
			{
				// SelectedItems is 1-based, so Item(1) is the first and, with multi-select off,
				// the only pick.
				fileName = dialog.SelectedItems.Item(1);
			}
			else
			{
				// cancelled by user
			}

			dialog = null;
			return fileName;
		}

		public static string ShowFilePicker(
			this Application host,
			string filterDecr, string filterExts, string title,
			string iniFilePath = "")
		{
			var fileName = string.Empty;
			var dialog = host.FileDialog[MsoFileDialogType.msoFileDialogFilePicker];
			dialog.Title = title;

			if (!string.IsNullOrEmpty(iniFilePath))
			{
					// Cuts the file name off so the picker opens in the file's folder:
					// C:\docs\a.pptx becomes C:\docs\.
					iniFilePath = iniFilePath.Remove(iniFilePath.LastIndexOf(Path.GetFileName(iniFilePath)));

				dialog.InitialFileName = iniFilePath;
			}

			// Clearing first leaves the given description and extensions as the only filter.
			dialog.Filters.Clear();
			dialog.Filters.Add(filterDecr, filterExts, Type.Missing);

			if (dialog.Show() == -1)
			{
				fileName = dialog.SelectedItems.Item(1);
			}
			else
			{
				// cancelled by user
			}

			dialog = null;
			return fileName;
		}
	}
}
