using System.Drawing;
using System.Windows.Forms;

namespace draterex.core.account.login.ui
{
    partial class LoginForm
    {
        private LoginControl loginControl1;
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
            loginControl1 = new LoginControl();
            SuspendLayout();
            // 
            // loginControl1
            // 
            loginControl1.BackColor = SystemColors.ControlLightLight;
            loginControl1.Dock = DockStyle.Fill;
            loginControl1.Font = new Font("Calibri", 9.75F);
            loginControl1.Location = new Point(0, 0);
            loginControl1.Margin = new Padding(0, 3, 4, 3);
            loginControl1.Name = "loginControl1";
            loginControl1.Size = new System.Drawing.Size(316, 533);
            loginControl1.TabIndex = 0;
            // 
            // LoginForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(316, 533);
            Controls.Add(loginControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LoginForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Landera Connect";
            TopMost = true;
            ResumeLayout(false);

        }

        #endregion
    }
}
