/*
 * Lets the user type an email and password, checks the email format and calls the imported
 * ILoginService. On success the hosting form is closed; on failure a readable message appears
 * under the fields. The Login button is enabled only while both fields hold non-blank text, and
 * pressing Enter in either field runs the same click handler. The last signed-in email is
 * prefilled on load, so the user usually types only the password.
 */
using draterex.core.account.events;
using draterex.infra;
using draterex.utils.forms;
using draterex.utils.text;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace draterex.core.account.login
{
    public partial class LoginControl : UserControl
    {
        [Import] ILoginService authService { get; set; }

        public LoginControl()
        {
            InitializeComponent();
            // Fills the imported authService from the application container; ButtonLogin_Click
            // depends on it.
            AppContainer.SatisfyImports(this);
        }

        private void LoginControl_Load(object sender, EventArgs e)
        {
            // Without a container, nothing is prefilled.
            if (!AppContainer.HasContainer(this))
                return;
            TextBoxLogin.Text = RegLastLoginEmailService.LastLoginEmail ?? "";

            if (TextBoxLogin.Text.HasValue())
            {
                // Focus goes to the password field when an email was prefilled.
                TextBoxPassword.Select();
            }
        }

        private async void ButtonLogin_Click(object sender, EventArgs e)
        {

            // Disabled for the duration of the request. After that, only editing a field enables
            // it again.
            ButtonLogin.Enabled = false;
            LabelError.Visible = false;
            PicLoader.Visible = true;

            var loginText = TextBoxLogin.Text.Trim();
            var passwordText = TextBoxPassword.Text;

            try
            {
                var validator = new EmailAddressAttribute();

                // Checked locally so a malformed address never reaches the service. The user sees
                // the FormatException message.
                if (!validator.IsValid(loginText))
                    throw new FormatException("Invalid email format");

                await authService.LoginAsync(loginText, passwordText);

                this.CloseForm();

            }
            catch (Exception exception)
            {
                draterex.core.services.logging.Log.Error(exception, false);
                // By default, the innermost exception's message is shown.
                string msg = exception.GetBaseException().Message;
                // A network failure arrives as an HttpRequestException wrapping a WebException.
                // Its message is shown instead, and a DNS lookup failure is reported as no
                // internet connection.
                if (exception is HttpRequestException && exception.InnerException != null)
                    if (exception.InnerException is WebException we)
                    {
                        msg = we.Message;
                        if (we.Status == WebExceptionStatus.NameResolutionFailure)
                        {
                            msg = "No internet connection.";
                        }
                    }

                LabelError.Text = msg;
                LabelError.Visible = true;
                // The button stays disabled after an error until the user edits a field, which
                // hides the error and runs CheckForEmptyInputs.
                ButtonLogin.Enabled = false;
            }
            finally
            {
                PicLoader.Visible = false;
            }
        }

        private void TextBoxEmail_TextChanged(object sender, EventArgs e)
        {
            LabelError.Visible = false;
            CheckForEmptyInputs();
        }

        private void TextBoxPassword_TextChanged(object sender, EventArgs e)
        {
            LabelError.Visible = false;
            CheckForEmptyInputs();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Checks the fields directly rather than the button state, so Enter works even while
            // the button is disabled after an error, but not while a request runs (the loader
            // shows). The key press is suppressed so the text box does not also handle it.
            if (e.KeyData == Keys.Return && !PicLoader.Visible && !string.IsNullOrWhiteSpace(TextBoxLogin.Text) && !string.IsNullOrWhiteSpace(TextBoxPassword.Text))
            {
                e.SuppressKeyPress = true;
                this.ButtonLogin_Click(null, null);
            }
        }

        private void CheckForEmptyInputs()
        {
            if (!string.IsNullOrWhiteSpace(TextBoxLogin.Text) && !string.IsNullOrWhiteSpace(TextBoxPassword.Text))
            {
                ButtonLogin.Enabled = true;
            }
            else
            {
                ButtonLogin.Enabled = false;
            }
        }

        private void ButtonLogin_EnabledChanged(object sender, EventArgs e)
        {

        }

        private void ButtonLogin_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }
    }
}
