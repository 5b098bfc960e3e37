// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Windows.Forms.ButtonAdv and
// ButtonAppearance.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    /// <summary>
    /// Visual style of a ButtonAdv.
    /// </summary>
    public enum ButtonAppearance
    {
        /// <summary>The standard system button.</summary>
        Classic,

        /// <summary>A flat, borderless button with a blue face and white text.</summary>
        Metro
    }

    /// <summary>
    /// A push button with a choice of Appearance.
    /// </summary>
    public class ButtonAdv : Button
    {
        private ButtonAppearance appearance;

        /// <summary>
        /// The button's look; Metro makes it flat and blue.
        /// </summary>
        public ButtonAppearance Appearance
        {
            get { return appearance; }
            set
            {
                appearance = value;
                if (value == ButtonAppearance.Metro)
                {
                    FlatStyle = FlatStyle.Flat;
                    FlatAppearance.BorderSize = 0;
                    BackColor = Color.FromArgb(22, 165, 220);
                    ForeColor = Color.White;
                }
                else
                {
                    FlatStyle = FlatStyle.Standard;
                    ResetBackColor();
                    ResetForeColor();
                    UseVisualStyleBackColor = true;
                }
            }
        }
    }
}
