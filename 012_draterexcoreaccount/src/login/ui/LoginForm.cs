/*
 * A fixed-size, always-on-top dialog that hosts the login control and exposes its Close through
 * IForm.
 */
using draterex.utils.forms;
using System.Windows.Forms;

namespace draterex.core.account.login.ui
{
    public partial class LoginForm : Form, IForm
    {
        public LoginForm()
        {
            InitializeComponent();
        }

        public Form SetControl(UserControl control)
        {
            return this;
        }

        void IForm.Close() => Close();
    }
}
