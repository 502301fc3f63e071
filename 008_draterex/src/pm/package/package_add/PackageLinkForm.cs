/*
 * "Add local package" dialog. The user picks a package manifest (.xml) or an add-in library
 * (.dll); Add registers it for the signed-in user through the imported PackageDevService, and the
 * registered name or the error is shown under the path.
 */
using draterex.core.account;
using draterex.infra;
using draterex.infra.forms.dialogs;
using draterex.infra.services.logging;
using draterex.utils.text;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;

namespace draterex.pm.package.package_add
{
    public partial class PackageLinkForm : Form
    {
        [Import] PackageDevService devService { get; set; }
        [Import] IUserService userService { get; set; }

        public PackageLinkForm()
        {
            InitializeComponent();
            AppContainer.SatisfyImports(this);
        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            var path = DialogUtils.ShowFilePickerDialog("Select package manifest or add-in", "All files (*.*)|*.*|Package (*.xml;*.dll)|*.xml;*.dll");
            // Cancelling the picker keeps the current path.
            if (path != null)
                TextBoxPath.Text = path;
        }

        private void TextBoxPath_TextChanged(object sender, EventArgs e)
        {
            LabelResult.Visible = false;
            ButtonAdd.Enabled = TextBoxPath.Text.HasValue();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var name = devService.RegisterPackage(userService.User.Email, TextBoxPath.Text);
                ShowResult($"Package \"{name}\" added.", false);
            }
            catch (Exception exception)
            {
                Log.Error(exception);
                ShowResult(exception.GetBaseException().Message, true);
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
