/*
 * Draws a flat progress bar control with a light gray background, a filled bar sized by Value over
 * Maximum, and Value as centered text. Setting either property invalidates the control so OnPaint
 * redraws it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class MIVENORModernProgressBar : UserControl
{
    private float _maximum = 100f;
    private float _value;

    public float Maximum
    {
        get => _maximum;
        set
        {
            _maximum = value;
            Invalidate();
        }
    }

    public float Value
    {
        get => _value;
        set
        {
            // Value is clamped to the range 0 to the current Maximum, and lowering Maximum later
            // does not re-clamp it.
            _value = Math.Max(0f, Math.Min(_maximum, value));
            Invalidate();
        }
    }

    public MIVENORModernProgressBar()
    {
        DoubleBuffered = true;
        Size = new Size(300, 25);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        var clipRectangle = ClientRectangle;
        // For a 300-pixel-wide control with Value 50 and Maximum 100, the bar width is 150 minus
        // 4, which is 146.
        var processBarColor = ColorTranslator.FromHtml("#586785");

        // Calculate the progress width based on Value
        clipRectangle.Width = (int)(clipRectangle.Width * ((double)Value / Maximum)) - 4;

        // Draw the background
        e.Graphics.FillRectangle(Brushes.LightGray, 0, 0, Width, Height);

        // Draw the progress bar when the OS supports progress bar rendering
        if (ProgressBarRenderer.IsSupported)
        {
            // The bar is drawn only when ProgressBarRenderer.IsSupported is true. It is inset 2
            // pixels from the edges.
            using (var barBrush = new SolidBrush(processBarColor))
            {
                e.Graphics.FillRectangle(barBrush, 2, 2, clipRectangle.Width, Height - 4);
            }
        }

        // Draw the Value as text
        var valueText = $"{Value}%";
        var textSize = e.Graphics.MeasureString(valueText, Font);
        e.Graphics.DrawString(valueText, Font, Brushes.Black, (Width - textSize.Width) / 2,
            (Height - textSize.Height) / 2);
    }
}
