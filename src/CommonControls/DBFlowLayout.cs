/*
 * A FlowLayoutPanel with the same paint styles as DBTableLayout, set once in the constructor, to
 * cut flicker when it is redrawn or resized. Unlike DBTableLayout, it keeps the default
 * scroll-to-focused-child behaviour.
 */
using System.Windows.Forms;

namespace ScopePanel.CommonControls
{
	public class DBFlowLayout : FlowLayoutPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DBFlowLayout()
		{
			// Required designer method.
			InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true.
			if (disposing)
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
