/*
 * Defines a flat secondary button with a light grey background, a grey border and dark bold text,
 * anchored to the bottom-right of its parent. The constructor also gives it a default location,
 * name and caption, which callers can overwrite.
 */
using System.Drawing;
using System.Windows.Forms;

namespace draterex.core.controls
{
    public class DpButtonSecondary : Button
    {
        public DpButtonSecondary()
        {
            this.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // AutoSize is off, so the button keeps the size it is given, but no smaller than the
            // 85×30 minimum.
            this.AutoSize = false;
            this.BackColor = Color.WhiteSmoke;
            // With CausesValidation off, clicking this button does not trigger validation of the
            // control that loses focus.
            this.CausesValidation = false;
            this.Cursor = Cursors.Hand;
            this.FlatAppearance.BorderColor = Color.FromArgb(138, 136, 134);
            this.FlatAppearance.MouseDownBackColor = Color.FromArgb(237, 235, 233);
            this.FlatAppearance.MouseOverBackColor = Color.FromArgb(243, 242, 241);
            this.FlatStyle = FlatStyle.Flat;
            this.Font = new Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = Color.FromArgb(50, 49, 48);
            this.Location = new System.Drawing.Point(162, 109);
            this.Name = "Button";
            this.MinimumSize = new System.Drawing.Size(85, 30);
            this.Text = "Button";
            this.UseVisualStyleBackColor = false;
        }
    }
}
