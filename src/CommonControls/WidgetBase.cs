using System;
using System.Drawing;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using ScopeGUI.IView;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;

namespace ScopePanel.CommonControls
{
    /// <summary>
    /// The frame of the Channels, Triggers, Settings and Capture Data widgets: a title bar with
    /// icon, title, Help and Close buttons, the Add, Edit and Delete buttons, and the workspace
    /// that holds the widget's rows.
    /// </summary>
    public class WidgetBase : UserControl, IWidgetBase
    {
        private const int HeaderHeight = 25;
        private const int ButtonSize = 24;

        private readonly IKernel kernel;
        private readonly Label lblTitle;
        private readonly PictureBox picIcon;
        private bool isVisible = true;
        private Color borderColor = SystemColors.ButtonShadow;

        protected Button btnAdd;
        protected Button btnDelete;
        protected Button btnEdit;
        protected Button btnHelp;
        protected Button btnCloseWindow;
        protected GradientPanel pnlHeader;
        protected Panel pnlButtonsContainer;
        protected Panel pnlParent;
        protected Panel pnlWidgetSpecificControls;
        protected Panel pnlflpWorkspaceContainer;
        protected DBFlowLayout flpWorkspace;

        /// <summary>
        /// Raised when the widget is shown; the sender is the widget.
        /// </summary>
        public event EventHandler ControlOpenEvent;

        /// <summary>
        /// Raised when the widget is hidden; the sender is the widget.
        /// </summary>
        public event EventHandler ControlClosedEvent;

        /// <summary>
        /// Raised by the Help button; the sender is the button, whose Tag holds the help id.
        /// </summary>
        public event EventHandler ShowHelpEvent;

        public WidgetBase(IKernel kernel)
        {
            this.kernel = kernel;

            lblTitle = new Label { AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, BackColor = Color.Transparent };
            picIcon = new PictureBox { Dock = DockStyle.Left, Width = HeaderHeight, SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.Transparent };
            btnCloseWindow = CreateButton(Properties.Resources.close_button);
            btnCloseWindow.Dock = DockStyle.Right;
            pnlHeader = new GradientPanel { BorderStyle = BorderStyle.None, Dock = DockStyle.Top, Height = HeaderHeight, BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.FromArgb(237, 240, 247), Color.White) };
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Controls.Add(picIcon);
            pnlHeader.Controls.Add(btnCloseWindow);

            btnHelp = CreateButton(Properties.Resources.help);
            btnEdit = CreateButton(Properties.Resources.modify);
            btnDelete = CreateButton(Properties.Resources.delete);
            btnAdd = CreateButton(Properties.Resources.add);
            pnlButtonsContainer = new Panel { Dock = DockStyle.Bottom, Height = ButtonSize + 2 };
            pnlButtonsContainer.Controls.AddRange(new Control[] { btnAdd, btnEdit, btnDelete, btnHelp });
            for (int i = 0; i < pnlButtonsContainer.Controls.Count; i++)
            {
                pnlButtonsContainer.Controls[i].Location = new Point(1 + i * (ButtonSize + 1), 1);
            }

            pnlWidgetSpecificControls = new Panel { Dock = DockStyle.Bottom, Height = 0 };
            flpWorkspace = new DBFlowLayout { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            pnlflpWorkspaceContainer = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            pnlflpWorkspaceContainer.Controls.Add(flpWorkspace);
            // Under Mono the container sets its scroll bar from the workspace's height only after docking it, so the
            // workspace takes its new height first; when its size changes, the widget fits its rows to it again.
            flpWorkspace.Layout += (sender, e) => flpWorkspace.Height = flpWorkspace.PreferredSize.Height;
            flpWorkspace.SizeChanged += (sender, e) => OnSizeChanged(e);

            pnlParent = new Panel { Dock = DockStyle.Fill };
            pnlParent.Controls.Add(pnlflpWorkspaceContainer);
            pnlParent.Controls.Add(pnlButtonsContainer);
            pnlParent.Controls.Add(pnlWidgetSpecificControls);
            pnlParent.Controls.Add(pnlHeader);
            Padding = new Padding(1);
            // The widget's designed size (a 378-pixel-wide inner frame), so the bars have their width before the
            // derived constructors place controls from it (the Settings widget's Apply button).
            Size = new Size(380, 175);
            Controls.Add(pnlParent);

            btnAdd.Click += (sender, e) => AddItem();
            btnDelete.Click += (sender, e) => DeleteItem();
            btnEdit.Click += (sender, e) => EditItem();
            btnHelp.Click += (sender, e) => ShowHelpEvent?.Invoke(btnHelp, EventArgs.Empty);
            btnCloseWindow.Click += (sender, e) => IsVisible = false;
        }

        /// <summary>
        /// The host kernel the widget was built with.
        /// </summary>
        public IKernel Kernel
        {
            get { return kernel; }
        }

        /// <summary>
        /// Shows or hides the widget and raises ControlOpenEvent or ControlClosedEvent.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                Visible = value;
                EventHandler handler = value ? ControlOpenEvent : ControlClosedEvent;
                handler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The caption of the title bar.
        /// </summary>
        public string TitleText
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// The icon of the title bar.
        /// </summary>
        public Image WidgetIcon
        {
            set { picIcon.Image = value; }
        }

        /// <summary>
        /// The colour of the frame.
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

        public virtual void AddItem()
        {
        }

        public virtual void DeleteItem()
        {
        }

        public virtual void EditItem()
        {
        }

        /// <summary>
        /// Moves the window to the bounds the new docking gave and lays the frame out again: under Mono a widget
        /// docked anew takes its last set bounds without moving its window or laying out its title bar, workspace
        /// and buttons, and the window, still as high as it was docked before (Fill), later brings that height back.
        /// </summary>
        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            Rectangle docked = Bounds;
            UpdateBounds();
            SetBoundsCore(docked.X, docked.Y, docked.Width, docked.Height, BoundsSpecified.None);
            PerformLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(borderColor))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        private static Button CreateButton(Image image)
        {
            Button button = new Button { FlatStyle = FlatStyle.Flat, Size = new Size(ButtonSize, ButtonSize), Image = image, BackColor = Color.Transparent };
            button.FlatAppearance.BorderSize = 0;
            return button;
        }
    }
}
