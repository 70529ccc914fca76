/*
 * A label that paints a solid border in ColorBoder, 2 px wide on all four sides, over its normal
 * rendering.
 */
using System.Windows.Forms.VisualStyles;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public class MIVENORLabel : System.Windows.Forms.Label
    {
        private const int BORDER_WIDTH = 2;
        public Color ColorBoder { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first so the border is drawn on top of the background and text.
            base.OnPaint(e);

            // The border lies inside ClientRectangle, so text touching the edges can be overdrawn.
            ControlPaint.DrawBorder(
                e.Graphics,
                this.ClientRectangle,
                ColorBoder,
                BORDER_WIDTH,
                ButtonBorderStyle.Solid,
                ColorBoder,
                BORDER_WIDTH,
                ButtonBorderStyle.Solid,
                ColorBoder,
                BORDER_WIDTH,
                ButtonBorderStyle.Solid,
                ColorBoder,
                BORDER_WIDTH,
                ButtonBorderStyle.Solid
            );
        }
    }
}
