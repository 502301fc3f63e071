/*
 * "Submit local package" dialog. The user picks the add-in's main library; its metadata
 * (PackageLocalMetadata) or the validation error is shown at once. Submit packs, uploads and
 * describes the package through the imported PackageSubmitService, then shows the version the
 * server gave or the error.
 */
using draterex.infra;
using draterex.infra.forms.dialogs;
using draterex.infra.services.logging;
using draterex.pm.package.package_metadata;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;

namespace draterex.pm.package.package_submit
{
    public partial class PackageSubmitForm : Form
    {
        [Import] PackageSubmitService submitService { get; set; }

        /// <summary>
        /// Metadata of the picked library; null while nothing valid is picked, which keeps Submit
        /// disabled.
        /// </summary>
        private PackageLocalMetadata packageMetadata;

        public PackageSubmitForm()
        {
            InitializeComponent();
            AppContainer.SatisfyImports(this);
        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            var path = DialogUtils.ShowFilePickerDialog("Select the add-in main file", "All files (*.*)|*.*|Add-in (*.dll)|*.dll");
            // Cancelling the picker keeps the current package.
            if (path != null)
                TextBoxPath.Text = path;
        }

        private void TextBoxPath_TextChanged(object sender, EventArgs e)
        {
            packageMetadata = null;
            TextBoxMetadata.Text = "";
            LabelResult.Visible = false;
            try
            {
                packageMetadata = new PackageLocalMetadata(TextBoxPath.Text);
                TextBoxMetadata.Text = string.Join(Environment.NewLine,
                    "Id: " + packageMetadata.Id,
                    "Title: " + packageMetadata.Title,
                    "Description: " + packageMetadata.Description,
                    "Slug: " + packageMetadata.Slug,
                    "Host: " + packageMetadata.Host,
                    "Type: " + packageMetadata.Type,
                    "Main file: " + packageMetadata.MainFileName);
            }
            catch (Exception exception)
            {
                Log.Error(exception);
                ShowResult(exception.GetBaseException().Message, true);
            }
            ButtonSubmit.Enabled = packageMetadata != null;
        }

        private async void ButtonSubmit_Click(object sender, EventArgs e)
        {
            // Disabled while the request runs, so one click gives one version.
            ButtonSubmit.Enabled = false;
            ButtonBrowse.Enabled = false;
            LabelResult.Visible = false;
            PicLoader.Visible = true;
            try
            {
                var version = await submitService.SubmitPackage(packageMetadata);
                ShowResult($"Package \"{packageMetadata.Title}\" published, version {version}.", false);
            }
            catch (Exception exception)
            {
                Log.Error(exception);
                ShowResult(exception.GetBaseException().Message, true);
            }
            finally
            {
                PicLoader.Visible = false;
                ButtonSubmit.Enabled = true;
                ButtonBrowse.Enabled = true;
            }
        }

        private void ShowResult(string text, bool isError)
        {
            LabelResult.ForeColor = isError ? Color.Red : Color.Green;
            LabelResult.Text = text;
            LabelResult.Visible = true;
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
