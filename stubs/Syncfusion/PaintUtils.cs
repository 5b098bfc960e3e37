// Stand-in for the Syncfusion control library (a paid library): a Syncfusion.Shared layout helper used by the
// painting code of the stand-in controls (GradientLabel, CheckBoxAdv).
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Shared
{
    /// <summary>
    /// Places images and text inside a rectangle according to a ContentAlignment.
    /// </summary>
    internal static class PaintUtils
    {
        private const ContentAlignment AnyLeft = ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;
        private const ContentAlignment AnyRight = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
        private const ContentAlignment AnyTop = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
        private const ContentAlignment AnyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;

        /// <summary>
        /// The rectangle of the given size aligned inside bounds.
        /// </summary>
        public static Rectangle Align(Size size, Rectangle bounds, ContentAlignment alignment)
        {
            int x = bounds.X + (bounds.Width - size.Width) / 2;
            int y = bounds.Y + (bounds.Height - size.Height) / 2;
            if ((alignment & AnyLeft) != 0)
            {
                x = bounds.X;
            }
            else if ((alignment & AnyRight) != 0)
            {
                x = bounds.Right - size.Width;
            }
            if ((alignment & AnyTop) != 0)
            {
                y = bounds.Y;
            }
            else if ((alignment & AnyBottom) != 0)
            {
                y = bounds.Bottom - size.Height;
            }
            return new Rectangle(new Point(x, y), size);
        }

        /// <summary>
        /// TextRenderer flags that draw text with the given alignment (word-wrapped, ellipsis when cut).
        /// </summary>
        public static TextFormatFlags TextFlags(ContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
            if ((alignment & AnyLeft) != 0)
            {
                flags |= TextFormatFlags.Left;
            }
            else if ((alignment & AnyRight) != 0)
            {
                flags |= TextFormatFlags.Right;
            }
            else
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            if ((alignment & AnyTop) != 0)
            {
                flags |= TextFormatFlags.Top;
            }
            else if ((alignment & AnyBottom) != 0)
            {
                flags |= TextFormatFlags.Bottom;
            }
            else
            {
                flags |= TextFormatFlags.VerticalCenter;
            }
            return flags;
        }

        /// <summary>
        /// Whether the alignment puts content at the right edge.
        /// </summary>
        public static bool IsRight(ContentAlignment alignment)
        {
            return (alignment & AnyRight) != 0;
        }
    }
}
