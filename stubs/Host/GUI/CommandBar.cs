// Stand-in for the host framework (GUI library): the OK/Cancel button bar of dialog panels.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUILibraryInterfaces.DialogBox
{
    /// <summary>
    /// Which buttons a command bar shows: both styles show OK and Cancel; OKCancel also makes Enter and Escape press them.
    /// </summary>
    public enum DialogBoxStyle
    {
        Normal,
        OKCancel
    }

    /// <summary>
    /// Handler of CommandBar.ButtonClickedEvent; result is 1 for OK and 0 for Cancel.
    /// </summary>
    public delegate void CommandBarButtonClickedHandler(object sender, int result);

    /// <summary>
    /// The button bar at the foot of a dialog panel.
    /// </summary>
    public class CommandBar : Panel
    {
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();
        private DialogBoxStyle dialogBoxStyle = DialogBoxStyle.Normal;

        public CommandBar()
        {
            Height = 36;
            Dock = DockStyle.Bottom;

            okButton.Text = "OK";
            okButton.Name = "btnOk";
            okButton.Size = new Size(75, 24);
            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            okButton.Click += (sender, e) => OnButtonClicked(1);

            cancelButton.Text = "Cancel";
            cancelButton.Name = "btnCancel";
            cancelButton.Size = new Size(75, 24);
            cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.Click += (sender, e) => OnButtonClicked(0);

            Controls.Add(okButton);
            Controls.Add(cancelButton);
            PlaceButtons();
        }

        /// <summary>
        /// Raised when a button is pressed: 1 = OK, 0 = Cancel.
        /// </summary>
        public event CommandBarButtonClickedHandler ButtonClickedEvent;

        public DialogBoxStyle DialogBoxStyle
        {
            get { return dialogBoxStyle; }
            set
            {
                dialogBoxStyle = value;
                UpdateFormButtons();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceButtons();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateFormButtons();
        }

        private void PlaceButtons()
        {
            int top = Math.Max(0, (ClientSize.Height - okButton.Height) / 2);
            cancelButton.Location = new Point(ClientSize.Width - cancelButton.Width - 8, top);
            okButton.Location = new Point(cancelButton.Left - okButton.Width - 6, top);
        }

        private void UpdateFormButtons()
        {
            Form form = FindForm();
            if (form != null && dialogBoxStyle == DialogBoxStyle.OKCancel)
            {
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;
            }
        }

        private void OnButtonClicked(int result)
        {
            CommandBarButtonClickedHandler handler = ButtonClickedEvent;
            if (handler != null)
            {
                handler(this, result);
            }
        }
    }
}
