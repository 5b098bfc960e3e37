// Stand-in for the Syncfusion control library (a paid library): Syncfusion.Windows.Forms.Tools.ToolStripCheckBox.
using System;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>
    /// A tool strip item that hosts a check box (its Text is the check box caption).
    /// </summary>
    public class ToolStripCheckBox : ToolStripControlHost
    {
        /// <summary>
        /// Creates the item with an unchecked, auto-sized check box.
        /// </summary>
        public ToolStripCheckBox()
            : base(new CheckBox())
        {
            CheckBox.AutoSize = true;
            CheckBox.CheckedChanged += (sender, e) => CheckedChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised when the check box is checked or unchecked (by a click or by Checked).
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Whether the check box is checked.
        /// </summary>
        public bool Checked
        {
            get { return CheckBox.Checked; }
            set { CheckBox.Checked = value; }
        }

        private CheckBox CheckBox
        {
            get { return (CheckBox)Control; }
        }
    }
}
