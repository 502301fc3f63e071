using System.Drawing;
using System.Windows.Forms;

namespace draterex.pm.package.package_submit
{
    partial class PackageSubmitForm
    {
        private System.Windows.Forms.PictureBox PicLogo;
        private System.Windows.Forms.Label LabelPath;
        private System.Windows.Forms.TextBox TextBoxPath;
        private System.Windows.Forms.Button ButtonBrowse;
        private System.Windows.Forms.TextBox TextBoxMetadata;
        private System.Windows.Forms.Label LabelResult;
        private System.Windows.Forms.PictureBox PicLoader;
        private System.Windows.Forms.Button ButtonSubmit;
        private System.Windows.Forms.Button ButtonClose;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            PicLogo = new PictureBox();
            LabelPath = new Label();
            TextBoxPath = new TextBox();
            ButtonBrowse = new Button();
            TextBoxMetadata = new TextBox();
            LabelResult = new Label();
            PicLoader = new PictureBox();
            ButtonSubmit = new Button();
            ButtonClose = new Button();
            ((System.ComponentModel.ISupportInitialize)PicLogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PicLoader).BeginInit();
            SuspendLayout();
            // 
            // PicLogo
            // 
            PicLogo.Image = Properties.Resources.logo;
            PicLogo.Location = new Point(16, 16);
            PicLogo.Name = "PicLogo";
            PicLogo.Size = new Size(32, 32);
            PicLogo.TabStop = false;
            // 
            // LabelPath
            // 
            LabelPath.AutoSize = true;
            LabelPath.ForeColor = SystemColors.ButtonShadow;
            LabelPath.Location = new Point(60, 24);
            LabelPath.Name = "LabelPath";
            LabelPath.Text = "Add-in main file (.dll)";
            // 
            // TextBoxPath
            // 
            TextBoxPath.Location = new Point(16, 60);
            TextBoxPath.Name = "TextBoxPath";
            TextBoxPath.ReadOnly = true;
            TextBoxPath.Size = new Size(300, 23);
            TextBoxPath.TabIndex = 0;
            TextBoxPath.TextChanged += TextBoxPath_TextChanged;
            // 
            // ButtonBrowse
            // 
            ButtonBrowse.Location = new Point(324, 59);
            ButtonBrowse.Name = "ButtonBrowse";
            ButtonBrowse.Size = new Size(80, 25);
            ButtonBrowse.TabIndex = 1;
            ButtonBrowse.Text = "Browse...";
            ButtonBrowse.Click += ButtonBrowse_Click;
            // 
            // TextBoxMetadata
            // 
            TextBoxMetadata.BorderStyle = BorderStyle.None;
            TextBoxMetadata.BackColor = SystemColors.ControlLightLight;
            TextBoxMetadata.Location = new Point(16, 94);
            TextBoxMetadata.Multiline = true;
            TextBoxMetadata.Name = "TextBoxMetadata";
            TextBoxMetadata.ReadOnly = true;
            TextBoxMetadata.Size = new Size(388, 128);
            TextBoxMetadata.TabStop = false;
            // 
            // LabelResult
            // 
            LabelResult.Location = new Point(16, 226);
            LabelResult.Name = "LabelResult";
            LabelResult.Size = new Size(388, 54);
            LabelResult.Visible = false;
            // 
            // PicLoader
            // 
            PicLoader.Image = Properties.Resources.Rolling_1s_48px;
            PicLoader.Location = new Point(16, 286);
            PicLoader.Name = "PicLoader";
            PicLoader.Size = new Size(32, 32);
            PicLoader.TabStop = false;
            PicLoader.Visible = false;
            // 
            // ButtonSubmit
            // 
            ButtonSubmit.Enabled = false;
            ButtonSubmit.Location = new Point(236, 288);
            ButtonSubmit.Name = "ButtonSubmit";
            ButtonSubmit.Size = new Size(80, 27);
            ButtonSubmit.TabIndex = 2;
            ButtonSubmit.Text = "Submit";
            ButtonSubmit.Click += ButtonSubmit_Click;
            // 
            // ButtonClose
            // 
            ButtonClose.Location = new Point(324, 288);
            ButtonClose.Name = "ButtonClose";
            ButtonClose.Size = new Size(80, 27);
            ButtonClose.TabIndex = 3;
            ButtonClose.Text = "Close";
            ButtonClose.Click += ButtonClose_Click;
            // 
            // PackageSubmitForm
            // 
            CancelButton = ButtonClose;
            BackColor = SystemColors.ControlLightLight;
            ClientSize = new Size(420, 330);
            Controls.Add(PicLogo);
            Controls.Add(LabelPath);
            Controls.Add(TextBoxPath);
            Controls.Add(ButtonBrowse);
            Controls.Add(TextBoxMetadata);
            Controls.Add(LabelResult);
            Controls.Add(PicLoader);
            Controls.Add(ButtonSubmit);
            Controls.Add(ButtonClose);
            Font = new Font("Calibri", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PackageSubmitForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Submit local package";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)PicLogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)PicLoader).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
