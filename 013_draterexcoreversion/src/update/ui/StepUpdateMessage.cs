/*
 * Shows a given message above a Close button. The label text is set only after InitializeComponent
 * has created the label.
 */
using draterex.utils.forms;
using System;
using System.Windows.Forms;

namespace draterex.core.version.update.ui
{
    public partial class StepUpdateMessage : UserControl
    {
        public StepUpdateMessage(string message)
        {
            InitializeComponent();
            labelMessage.Text = message;
        }

        private void BtnClose_Click( object sender, EventArgs e )
        {
            this.CloseForm();
        }
    }
}
