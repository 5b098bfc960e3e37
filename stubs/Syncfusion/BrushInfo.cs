// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Drawing.BrushInfo and GradientStyle,
// the background fill of GradientPanel and GradientLabel.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Drawing
{
    /// <summary>
    /// Direction of a two-colour gradient fill.
    /// </summary>
    public enum GradientStyle
    {
        /// <summary>No gradient: a solid fill with the first colour.</summary>
        None,

        /// <summary>From the upper right corner to the lower left corner.</summary>
        BackwardDiagonal
    }

    /// <summary>
    /// Describes how a background is filled: nothing (the control's BackColor shows), a solid colour, or a
    /// two-colour gradient.
    /// </summary>
    public class BrushInfo
    {
        private readonly GradientStyle style;
        private readonly Color startColor;
        private readonly Color endColor;

        /// <summary>
        /// An empty brush: the owner control paints its own BackColor.
        /// </summary>
        public BrushInfo()
        {
        }

        /// <summary>
        /// A solid fill.
        /// </summary>
        public BrushInfo(Color color)
        {
            startColor = color;
            endColor = color;
        }

        /// <summary>
        /// A gradient from startColor to endColor in the given direction.
        /// </summary>
        public BrushInfo(GradientStyle style, Color startColor, Color endColor)
        {
            this.style = style;
            this.startColor = startColor;
            this.endColor = endColor;
        }

        /// <summary>
        /// Fills bounds with this brush. Returns false (and paints nothing) when the brush is empty.
        /// </summary>
        internal bool Fill(Graphics graphics, Rectangle bounds)
        {
            if (startColor.IsEmpty || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return false;
            }

            if (style == GradientStyle.None || startColor == endColor)
            {
                using (SolidBrush brush = new SolidBrush(startColor))
                {
                    graphics.FillRectangle(brush, bounds);
                }
                return true;
            }

            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, startColor, endColor, LinearGradientMode.BackwardDiagonal))
            {
                graphics.FillRectangle(brush, bounds);
            }
            return true;
        }
    }
}
