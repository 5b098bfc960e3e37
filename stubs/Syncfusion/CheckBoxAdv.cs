// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Windows.Forms.Tools.CheckBoxAdv,
// CheckedChangedEventHandler and CheckedChangedEventArgs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syncfusion.Shared;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>
    /// Handler of CheckBoxAdv.CheckedChanged.
    /// </summary>
    public delegate void CheckedChangedEventHandler(object sender, CheckedChangedEventArgs e);

    /// <summary>
    /// Data of CheckBoxAdv.CheckedChanged (the new state is read from the check box).
    /// </summary>
    public class CheckedChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A check box that draws either its own gradient box (GradientStart/End, BorderColor, a ShadowColor shadow
    /// at ShadowOffset; the system look when ThemesEnabled) or, when ImageCheckBox is set, CheckedImage /
    /// UncheckedImage at ImageCheckBoxSize. A click toggles it and raises Click; every change of Checked raises
    /// CheckedChanged.
    /// </summary>
    public class CheckBoxAdv : CheckBox, ISupportInitialize
    {
        private const int BoxSize = 13;
        private const int TextGap = 3;

        private Color borderColor = SystemColors.ControlDark;
        private Color hotBorderColor = SystemColors.Highlight;
        private Color gradientStart = SystemColors.Window;
        private Color gradientEnd = SystemColors.Control;
        private Color shadowColor = SystemColors.ControlDark;
        private Point shadowOffset;
        private bool themesEnabled;
        private BorderStyle borderStyle = BorderStyle.None;
        private bool imageCheckBox;
        private Size imageCheckBoxSize = new Size(BoxSize, BoxSize);
        private Image checkedImage;
        private Image uncheckedImage;
        private bool hot;

        /// <summary>
        /// Raised after Checked (or CheckState) has changed.
        /// </summary>
        public new event CheckedChangedEventHandler CheckedChanged;

        /// <summary>
        /// Colour of the box border, and of the control border when BorderStyle is FixedSingle.
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Border colour used instead of BorderColor while the mouse is over the control.
        /// </summary>
        public Color HotBorderColor
        {
            get { return hotBorderColor; }
            set { hotBorderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Top colour of the box fill.
        /// </summary>
        public Color GradientStart
        {
            get { return gradientStart; }
            set { gradientStart = value; Invalidate(); }
        }

        /// <summary>
        /// Bottom colour of the box fill.
        /// </summary>
        public Color GradientEnd
        {
            get { return gradientEnd; }
            set { gradientEnd = value; Invalidate(); }
        }

        /// <summary>
        /// Colour of the shadow drawn behind the box.
        /// </summary>
        public Color ShadowColor
        {
            get { return shadowColor; }
            set { shadowColor = value; Invalidate(); }
        }

        /// <summary>
        /// Offset of the box shadow; (0, 0) draws none.
        /// </summary>
        public Point ShadowOffset
        {
            get { return shadowOffset; }
            set { shadowOffset = value; Invalidate(); }
        }

        /// <summary>
        /// True: the box is drawn in the system look instead of the gradient look.
        /// </summary>
        public bool ThemesEnabled
        {
            get { return themesEnabled; }
            set { themesEnabled = value; Invalidate(); }
        }

        /// <summary>
        /// None, FixedSingle (a BorderColor line round the control) or Fixed3D.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        /// <summary>
        /// True: CheckedImage / UncheckedImage are drawn instead of the box.
        /// </summary>
        public bool ImageCheckBox
        {
            get { return imageCheckBox; }
            set { imageCheckBox = value; Invalidate(); }
        }

        /// <summary>
        /// Size at which CheckedImage / UncheckedImage are drawn.
        /// </summary>
        public Size ImageCheckBoxSize
        {
            get { return imageCheckBoxSize; }
            set { imageCheckBoxSize = value; Invalidate(); }
        }

        /// <summary>
        /// Image shown when checked (ImageCheckBox).
        /// </summary>
        public Image CheckedImage
        {
            get { return checkedImage; }
            set { checkedImage = value; Invalidate(); }
        }

        /// <summary>
        /// Image shown when unchecked (ImageCheckBox).
        /// </summary>
        public Image UncheckedImage
        {
            get { return uncheckedImage; }
            set { uncheckedImage = value; Invalidate(); }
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

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            Invalidate();
            CheckedChanged?.Invoke(this, new CheckedChangedEventArgs());
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);
            hot = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            hot = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            Rectangle bounds = ClientRectangle;
            Rectangle content = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top,
                bounds.Width - Padding.Horizontal, bounds.Height - Padding.Vertical);
            Color border = hot ? hotBorderColor : borderColor;

            Size glyphSize = imageCheckBox ? imageCheckBoxSize : new Size(BoxSize, BoxSize);
            Rectangle glyph = PaintUtils.Align(glyphSize, content, CheckAlign);
            if (imageCheckBox)
            {
                Image image = Checked ? checkedImage : uncheckedImage;
                if (image != null)
                {
                    g.DrawImage(image, glyph);
                }
            }
            else if (themesEnabled)
            {
                ButtonState state = Checked ? ButtonState.Checked : ButtonState.Normal;
                ControlPaint.DrawCheckBox(g, glyph, Enabled ? state : state | ButtonState.Inactive);
            }
            else
            {
                DrawGradientBox(g, glyph, border);
            }

            Rectangle textBounds = PaintUtils.IsRight(CheckAlign)
                ? Rectangle.FromLTRB(content.Left, content.Top, glyph.Left - TextGap, content.Bottom)
                : Rectangle.FromLTRB(glyph.Right + TextGap, content.Top, content.Right, content.Bottom);
            TextRenderer.DrawText(g, Text, Font, textBounds, Enabled ? ForeColor : SystemColors.GrayText, PaintUtils.TextFlags(TextAlign));

            if (borderStyle == BorderStyle.FixedSingle)
            {
                ControlPaint.DrawBorder(g, bounds, border, ButtonBorderStyle.Solid);
            }
            else if (borderStyle == BorderStyle.Fixed3D)
            {
                ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Sunken, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom);
            }
        }

        private void DrawGradientBox(Graphics g, Rectangle box, Color border)
        {
            if (shadowOffset != Point.Empty)
            {
                using (SolidBrush shadow = new SolidBrush(shadowColor))
                {
                    g.FillRectangle(shadow, new Rectangle(box.X + shadowOffset.X, box.Y + shadowOffset.Y, box.Width, box.Height));
                }
            }
            using (LinearGradientBrush fill = new LinearGradientBrush(box, gradientStart, gradientEnd, LinearGradientMode.Vertical))
            {
                g.FillRectangle(fill, box);
            }
            using (Pen pen = new Pen(border))
            {
                g.DrawRectangle(pen, box.X, box.Y, box.Width - 1, box.Height - 1);
            }
            if (Checked)
            {
                ControlPaint.DrawMenuGlyph(g, box, MenuGlyph.Checkmark);
            }
        }
    }
}
