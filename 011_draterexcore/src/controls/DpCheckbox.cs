/*
 * Defines a checkbox with a fixed 106×19 size, a 9-point Segoe UI font, dark grey text, a default
 * location and the placeholder text "Label".
 */
using System.Drawing;
using System.Windows.Forms;

namespace draterex.core.controls
{
    public class DpCheckbox : CheckBox
    {
        public DpCheckbox()
        {
            this.AutoSize = false;
            this.Font = new Font("Segoe UI", 9F);
            this.ForeColor = Color.FromArgb(64, 64, 64);
            this.Location = new Point(13, 115);
            this.Size = new Size(106, 19);
            this.Text = "Label";
            this.UseVisualStyleBackColor = true;
        }
    }
}
