using System.Drawing;
using System.Windows.Forms;

namespace draterex.core.account.login
{
    partial class LoginControl
    {
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TextBoxLogin;
        private System.Windows.Forms.TextBox TextBoxPassword;
        private System.Windows.Forms.Panel NameBorder;
        private System.Windows.Forms.Panel Line2;
        private System.Windows.Forms.Label LabelError;
        private System.Windows.Forms.Button ButtonLogin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox PicLoader;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelDivider1;
        private System.Windows.Forms.Panel panel1;

        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            lbLogin = new Label();
            label2 = new Label();
            TextBoxLogin = new TextBox();
            TextBoxPassword = new TextBox();
            NameBorder = new Panel();
            Line2 = new Panel();
            LabelError = new Label();
            ButtonLogin = new Button();
            label3 = new Label();
            label4 = new Label();
            pictureBox1 = new PictureBox();
            PicLoader = new PictureBox();
            panelDivider1 = new Panel();
            panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PicLoader).BeginInit();
            SuspendLayout();
            //
            // LbLogin
            // 
            lbLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbLogin.AutoSize = true;
            lbLogin.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbLogin.ForeColor = SystemColors.ButtonShadow;
            lbLogin.Location = new Point(26, 220);
            lbLogin.Margin = new Padding(4, 0, 4, 0);
            lbLogin.Name = "lbLogin";
            lbLogin.Size = new Size(38, 15);
            lbLogin.TabIndex = 6;
            lbLogin.Text = "Email";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.ButtonShadow;
            label2.Location = new Point(26, 298);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(61, 15);
            label2.TabIndex = 7;
            label2.Text = "Password";
            // 
            // TextBoxLogin
            // 
            TextBoxLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TextBoxLogin.BackColor = SystemColors.ControlLightLight;
            TextBoxLogin.BorderStyle = BorderStyle.None;
            TextBoxLogin.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TextBoxLogin.Location = new Point(29, 245);
            TextBoxLogin.Margin = new Padding(4, 3, 4, 3);
            TextBoxLogin.Name = "TextBoxLogin";
            TextBoxLogin.Size = new Size(255, 19);
            TextBoxLogin.TabIndex = 8;
            TextBoxLogin.TextChanged += TextBoxEmail_TextChanged;
            TextBoxLogin.KeyDown += TextBox_KeyDown;
            // 
            // TextBoxPassword
            // 
            TextBoxPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TextBoxPassword.BackColor = SystemColors.ControlLightLight;
            TextBoxPassword.BorderStyle = BorderStyle.None;
            TextBoxPassword.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TextBoxPassword.Location = new Point(29, 321);
            TextBoxPassword.Margin = new Padding(4, 3, 4, 3);
            TextBoxPassword.Name = "TextBoxPassword";
            TextBoxPassword.PasswordChar = '*';
            TextBoxPassword.Size = new Size(255, 19);
            TextBoxPassword.TabIndex = 9;
            TextBoxPassword.TextChanged += TextBoxPassword_TextChanged;
            TextBoxPassword.KeyDown += TextBox_KeyDown;
            // 
            // NameBorder
            // 
            NameBorder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            NameBorder.BackColor = SystemColors.AppWorkspace;
            NameBorder.Location = new Point(30, 269);
            NameBorder.Margin = new Padding(4, 3, 4, 3);
            NameBorder.Name = "NameBorder";
            NameBorder.Size = new Size(254, 1);
            NameBorder.TabIndex = 10;
            // 
            // Line2    разделительная линия для пароля
            // 
            Line2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Line2.BackColor = SystemColors.AppWorkspace;
            Line2.Location = new Point(30, 345);
            Line2.Margin = new Padding(4, 3, 4, 3);
            Line2.Name = "Line2";
            Line2.Size = new Size(254, 1);
            Line2.TabIndex = 11;
            // 
            // LabelError
            // 
            LabelError.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            LabelError.ForeColor = Color.Red;
            LabelError.Location = new Point(27, 368);
            LabelError.Margin = new Padding(4, 0, 4, 0);
            LabelError.Name = "LabelError";
            LabelError.Size = new Size(257, 30);
            LabelError.TabIndex = 12;
            LabelError.Text = "label3";
            LabelError.Visible = false;
            // 
            // ButtonLogin
            // 
            ButtonLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ButtonLogin.BackColor = SystemColors.ControlLightLight;
            ButtonLogin.Cursor = Cursors.Hand;
            ButtonLogin.DialogResult = DialogResult.None;
            ButtonLogin.Enabled = false;
            ButtonLogin.FlatAppearance.BorderSize = 0;
            ButtonLogin.FlatAppearance.MouseOverBackColor = Color.LightBlue;
            ButtonLogin.FlatStyle = FlatStyle.System;
            ButtonLogin.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ButtonLogin.ForeColor = SystemColors.ActiveCaptionText;
            ButtonLogin.Location = new Point(30, 428);
            ButtonLogin.Margin = new Padding(4, 3, 4, 3);
            ButtonLogin.Name = "ButtonLogin";
            ButtonLogin.Size = new Size(254, 37);
            ButtonLogin.TabIndex = 13;
            ButtonLogin.Text = "Login";
            ButtonLogin.UseVisualStyleBackColor = false;
            ButtonLogin.EnabledChanged += ButtonLogin_EnabledChanged;
            ButtonLogin.Click += ButtonLogin_Click;
            ButtonLogin.Paint += ButtonLogin_Paint;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Calibri", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            label3.ForeColor = SystemColors.GrayText;
            label3.Location = new Point(25, 114);
            label3.Name = "label3";
            label3.Size = new Size(182, 26);
            label3.TabIndex = 15;
            label3.Text = "Welcome to LandeRa";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            label4.ForeColor = SystemColors.GrayText;
            label4.Location = new Point(26, 150);
            label4.Name = "label4";
            label4.Size = new Size(262, 19);
            label4.TabIndex = 16;
            label4.Text = "Login to install or manage your add-ins";
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = SystemColors.GradientInactiveCaption;
            pictureBox1.Cursor = Cursors.Hand;
            pictureBox1.Image = Properties.Resources.logo;
            pictureBox1.Location = new Point(10, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(127, 38);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 18;
            pictureBox1.TabStop = false;
            // 
            // PicLoader
            // 
            PicLoader.BackColor = Color.Transparent;
            PicLoader.Image = Properties.Resources.Rolling_1s_48px;
            PicLoader.Location = new Point(136, 368);
            PicLoader.Name = "PicLoader";
            PicLoader.Size = new Size(40, 37);
            PicLoader.SizeMode = PictureBoxSizeMode.Zoom;
            PicLoader.TabIndex = 17;
            PicLoader.TabStop = false;
            PicLoader.Visible = false;
            // 
            // panelDivider1
            // 
            panelDivider1.BackColor = SystemColors.ControlLight;
            panelDivider1.Location = new Point(0, 53);
            panelDivider1.Name = "panelDivider1";
            panelDivider1.Size = new Size(342, 1);
            panelDivider1.TabIndex = 19;

            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.GradientInactiveCaption;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(316, 54);
            panel1.TabIndex = 20;

            // 
            // LoginControl
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ControlLightLight;
            Controls.Add(PicLoader);
            Controls.Add(panelDivider1);
            Controls.Add(pictureBox1);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(ButtonLogin);
            Controls.Add(LabelError);
            Controls.Add(Line2);
            Controls.Add(NameBorder);
            Controls.Add(TextBoxPassword);
            Controls.Add(TextBoxLogin);
            Controls.Add(label2);
            Controls.Add(lbLogin);
            Controls.Add(panel1);
            Font = new Font("Calibri", 9.75F);
            Margin = new Padding(4, 3, 4, 3);
            Name = "LoginControl";
            Size = new System.Drawing.Size(316, 533);
            Load += LoginControl_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)PicLoader).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
