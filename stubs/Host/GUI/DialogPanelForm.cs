// Stand-in for the host framework (extended GUI library): the window that shows a dialog panel.
using System.Drawing;
using System.Windows.Forms;
using GUILibraryInterfaces.DialogBox;

namespace ExtGUILibrary.Core
{
    /// <summary>
    /// A fixed dialog window holding one dialog panel; it closes when the panel calls CloseDialogBox.
    /// </summary>
    public class DialogPanelForm : Form
    {
        public DialogPanelForm(PSDialogBoxGeneric panel)
        {
            Text = panel.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(System.Math.Max(panel.Width, 200), System.Math.Max(panel.Height, 100));
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
        }
    }
}
