// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Windows.Forms.Tools.GradientLabel.
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Shared;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>
    /// A label whose background is painted with a BrushInfo (solid or gradient) and that draws a 3D border on
    /// the chosen sides; the image (ImageAlign) and the text (TextAlign) are drawn inside Padding.
    /// </summary>
    public class GradientLabel : Label
    {
        private BrushInfo backgroundColor = new BrushInfo();
        private Border3DSide borderSides = Border3DSide.All;
        private Border3DStyle borderStyle = Border3DStyle.Sunken;

        /// <summary>
        /// Creates the label; it repaints itself whole on resize so the gradient follows the size.
        /// </summary>
        public GradientLabel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// The background fill; an empty BrushInfo shows BackColor.
        /// </summary>
        public BrushInfo BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                backgroundColor = value ?? new BrushInfo();
                Invalidate();
            }
        }

        /// <summary>
        /// The sides on which the border is drawn (Middle has no effect).
        /// </summary>
        public Border3DSide BorderSides
        {
            get { return borderSides; }
            set
            {
                borderSides = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Look of the border (hides Label.BorderStyle, which stays None).
        /// </summary>
        public new Border3DStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!backgroundColor.Fill(e.Graphics, ClientRectangle))
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            Rectangle content = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top,
                bounds.Width - Padding.Horizontal, bounds.Height - Padding.Vertical);
            if (Image != null)
            {
                Rectangle imageBounds = PaintUtils.Align(Image.Size, content, ImageAlign);
                if (Enabled)
                {
                    e.Graphics.DrawImage(Image, imageBounds);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(e.Graphics, Image, imageBounds.X, imageBounds.Y, BackColor);
                }
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, PaintUtils.TextFlags(TextAlign));
            // Middle is left out: DrawBorder3D would fill the inside and paint over the background and text.
            ControlPaint.DrawBorder3D(e.Graphics, bounds, borderStyle, borderSides & ~Border3DSide.Middle);
        }
    }
}
