/*
 * A TableLayoutPanel that paints itself with less flicker and keeps its scroll position when a
 * child gets focus. It does this by setting paint styles once in the constructor and overriding
 * ScrollToControl.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ScopePanel.CommonControls
{
    public class DBTableLayout : TableLayoutPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DBTableLayout()
        {
            // Required designer method.
            InitializeComponent();
            // AllPaintingInWmPaint skips the separate background erase, and UserPaint lets the
            // control paint itself. ResizeRedraw repaints the whole surface on every resize,
            // instead of only the newly exposed part.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// This function is used to prevent the adding of TableLayout in a "empty" TextBox (to insert an ActiveX).
        /// Why? The ActiveX (AcquisitionSDKInterface) is captured by the ScrollToControl event (it brings the TableLayout
        /// and the ActiveX visible in the display area) :(
        /// TableLayout replacement does not solve the problem :(
        /// Tuto : 305130 (it's a Microsoft bug even if the issue is implementing event ScrollToControl :D)
        /// </summary>
        /// <param name="activeControl"></param>
        /// <returns></returns>
        protected override Point ScrollToControl(Control activeControl)
        {
            // The base version returns the display location that would bring activeControl into
            // view. Returning the current DisplayRectangle.Location leaves the auto-scroll
            // position where it is, so focusing a child never scrolls the panel.
            return this.DisplayRectangle.Location;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
