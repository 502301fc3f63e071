using System.Drawing;
using System.Windows.Forms;

namespace draterex.pm.package.package_add
{
    partial class PackageLinkForm
    {
        private System.Windows.Forms.PictureBox PicLogo;
        private System.Windows.Forms.Label LabelPath;
        private System.Windows.Forms.TextBox TextBoxPath;
        private System.Windows.Forms.Button ButtonBrowse;
        private System.Windows.Forms.Label LabelResult;
        private System.Windows.Forms.Button ButtonAdd;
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
            LabelResult = new Label();
            ButtonAdd = new Button();
            ButtonClose = new Button();
            ((System.ComponentModel.ISupportInitialize)PicLogo).BeginInit();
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
            LabelPath.Text = "Package manifest (.xml) or add-in (.dll)";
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
            // LabelResult
            // 
            LabelResult.Location = new Point(16, 94);
            LabelResult.Name = "LabelResult";
            LabelResult.Size = new Size(388, 52);
            LabelResult.Visible = false;
            // 
            // ButtonAdd
            // 
            ButtonAdd.Enabled = false;
            ButtonAdd.Location = new Point(236, 152);
            ButtonAdd.Name = "ButtonAdd";
            ButtonAdd.Size = new Size(80, 27);
            ButtonAdd.TabIndex = 2;
            ButtonAdd.Text = "Add";
            ButtonAdd.Click += ButtonAdd_Click;
            // 
            // ButtonClose
            // 
            ButtonClose.Location = new Point(324, 152);
            ButtonClose.Name = "ButtonClose";
            ButtonClose.Size = new Size(80, 27);
            ButtonClose.TabIndex = 3;
            ButtonClose.Text = "Close";
            ButtonClose.Click += ButtonClose_Click;
            // 
            // PackageLinkForm
            // 
            AcceptButton = ButtonAdd;
            CancelButton = ButtonClose;
            BackColor = SystemColors.ControlLightLight;
            ClientSize = new Size(420, 194);
            Controls.Add(PicLogo);
            Controls.Add(LabelPath);
            Controls.Add(TextBoxPath);
            Controls.Add(ButtonBrowse);
            Controls.Add(LabelResult);
            Controls.Add(ButtonAdd);
            Controls.Add(ButtonClose);
            Font = new Font("Calibri", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PackageLinkForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Add local package";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)PicLogo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
