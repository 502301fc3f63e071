/*
 * Defines a flat button with a blue background, white bold text and darker blue hover and pressed
 * shades, anchored to the bottom-right of its parent. The constructor sets the whole look. Two
 * private handlers keep a cached copy of the caption and draw it centred themselves.
 */
using System.Drawing;
using System.Windows.Forms;

namespace draterex.core.controls
{
    public class DpButtonPrimary : Button
    {
        /// <summary>
        /// Caption copied from Text the first time the enabled state changes. It stays null until
        /// then, and it is the text the paint handler draws.
        /// </summary>
        private string dpButtonPrimaryText;

        public DpButtonPrimary()
        {
            this.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(0, 120, 212);
            this.Cursor = Cursors.Hand;
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderColor = Color.FromArgb(0, 120, 212);
            this.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 90, 158);
            this.FlatAppearance.MouseOverBackColor = Color.FromArgb(16, 110, 190);
            this.Font = new Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = Color.White;
            // With AutoSize on, the button grows to fit its text but never shrinks below 85×30.
            this.MinimumSize = new System.Drawing.Size(85, 30);
            this.UseVisualStyleBackColor = false;
        }

        private void DpButtonPrimary_EnabledChanged(object sender, System.EventArgs e)
        {
            // A disabled button is shown by dimming the text colour, not the background. The
            // caption is captured only once, so later changes to Text are not picked up.
            this.ForeColor = this.Enabled ? Color.White : Color.LightSteelBlue;
            if (dpButtonPrimaryText == null) dpButtonPrimaryText = this.Text;
        }

        private void DpButtonPrimary_Paint(object sender, PaintEventArgs e)
        {
            var btn = (Button)sender;
            using (var sb = new SolidBrush(btn.ForeColor))
            {
                using (var format = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                {
                    // Text is emptied first, and then the cached caption is drawn centred in the
                    // clip rectangle with the current fore colour.
                    this.Text = string.Empty;
                    e.Graphics.DrawString(dpButtonPrimaryText, btn.Font, sb, e.ClipRectangle, format);
                }
            }
        }

    }
}
