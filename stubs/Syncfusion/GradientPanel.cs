// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Windows.Forms.Tools.GradientPanel.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>
    /// A panel whose background is painted with a BrushInfo (solid or gradient), with an optional border.
    /// </summary>
    public class GradientPanel : Panel, ISupportInitialize
    {
        private BrushInfo backgroundColor = new BrushInfo();
        private Border3DStyle border3DStyle = Border3DStyle.Sunken;
        private Color borderColor = SystemColors.ControlDark;
        private BorderStyle borderStyle = BorderStyle.Fixed3D;

        /// <summary>
        /// Creates the panel; it repaints itself whole on resize so the gradient follows the size.
        /// </summary>
        public GradientPanel()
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
        /// Look of the border when BorderStyle is Fixed3D.
        /// </summary>
        public Border3DStyle Border3DStyle
        {
            get { return border3DStyle; }
            set
            {
                border3DStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Colour of the border when BorderStyle is FixedSingle.
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// None, FixedSingle (a line of BorderColor) or Fixed3D (drawn with Border3DStyle).
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Starts a batch of property changes: layout waits until EndInit.
        /// </summary>
        public void BeginInit()
        {
            SuspendLayout();
        }

        /// <summary>
        /// Ends the batch begun by BeginInit.
        /// </summary>
        public void EndInit()
        {
            ResumeLayout(true);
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
            base.OnPaint(e);
            if (borderStyle == BorderStyle.FixedSingle)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, borderColor, ButtonBorderStyle.Solid);
            }
            else if (borderStyle == BorderStyle.Fixed3D)
            {
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, border3DStyle, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom);
            }
        }
    }
}
