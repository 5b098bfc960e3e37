/*
 * One row control for a capture parameter, showing a title and the captured value.
 * LoadParameterInfo copies path and device name from the parameter info, clears the value and
 * builds the title and tooltip. The path and device name stay null until LoadParameterInfo or the
 * CaptureParameterInfo setter runs. Clicking the row, its title or its value raises
 * ParameterSelectionChanged. IsSelected repaints the row as a khaki gradient when true and plain
 * white when false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GUILibraryInterfaces.Architecture;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;
using ScopeGUI;

namespace ScopePanel.Widgets.CaptureData
{
	[ToolboxItem(false)]
	public sealed partial class CaptureRowControl : UserControl, IUICulture
	{
		/// <summary>
		/// The empty delegate lets OnParameterSelect raise the event without a null check when
		/// nobody is subscribed.
		/// </summary>
		public event EventHandler ParameterSelectionChanged = delegate {};
		/// <summary>
		/// Not owned by the components container; Dispose in the designer part disposes it
		/// directly.
		/// </summary>
		private readonly ToolTip tooltip = new ToolTip();
		private CaptureDataParameterInfo captureParameterInfo;
		private readonly Color color = Color.LightGray;
		private bool isSelected;
		private string parameterDeviceName;
		private string parameterPath;
		private string captureValue;

		public CaptureRowControl(CaptureDataParameterInfo parameter)
		{
			InitializeComponent();

			captureParameterInfo = parameter;
		}

		public CaptureDataParameterInfo CaptureParameterInfo
		{
			get { return captureParameterInfo; }
			set
			{
				captureParameterInfo = value;
				LoadParameterInfo();
			}
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				Invalidate();
			}
		}

		public string ParameterDeviceName
		{
			get { return parameterDeviceName; }
		}

		public string ParameterPath
		{
			get { return parameterPath; }
		}

		public string CaptureValue
		{
			// Write-only. An unchanged value is skipped so the label is not reassigned.
			set
			{
				if (captureValue != value)
				{
					captureValue = value;
					glParameterValue.Text = value;
				}
			}
		}

		public string Tooltip
		{
			set
			{
				// RemoveAll drops older tips before the new text goes on the row and on each
				// direct child, so it shows over any part of the row.
				tooltip.RemoveAll();
				tooltip.SetToolTip(this, value);
				foreach (Control control in Controls) 
				{
					tooltip.SetToolTip(control,value);
				}
			}
		}

		/// <summary>
		/// SetLanguage rebuilds the title and tooltip before the child controls' resources are
		/// applied.
		/// </summary>
		public void ChangeUICulture(System.Globalization.CultureInfo newCulture)
		{
			SetLanguage();
			var resources = new System.ComponentModel.ComponentResourceManager(GetType());
			foreach (Control control in Controls)
			{
				resources.ApplyResources(control, control.Name, newCulture);
				if (control is IUICulture)
				{
					(control as IUICulture).ChangeUICulture(newCulture);
				}
			}
		}

        public void ResumeUI()
        {
            ResumeLayout();
        }

        public void SuspendUI()
        {
            SuspendLayout();
        }

		internal void LoadParameterInfo()
		{
			// Copied once, so later changes to the parameter info are not seen until this runs
			// again.
			parameterPath = captureParameterInfo.Path;
			parameterDeviceName = captureParameterInfo.DeviceName;
			CaptureValue = string.Empty;
			SetLanguage();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			if (isSelected)
			{
				// A 90-degree angle gives a top-to-bottom white-to-khaki gradient for a selected
				// row.
				using (var brush = new LinearGradientBrush(ClientRectangle, Color.White, Color.Khaki, 90, true))
				{
					g.FillRectangle(brush, ClientRectangle);
				}
			}
			else
			{
				using (var brush = new LinearGradientBrush(ClientRectangle, Color.White, Color.White, 90, true))
				{
					g.FillRectangle(brush, ClientRectangle);
				}
			}

			// Draws a light-gray one-pixel-inset border on all four sides.
			using (var pen = new Pen(color, 0.1f))
			{
				g.DrawLine(pen, 1, 1, 1, Height - 1);
				g.DrawLine(pen, Width - 1, 1, Width - 1, Height - 1);
				g.DrawLine(pen, 1, 1, Width - 1, 1);
				g.DrawLine(pen, 1, Height - 1, Width - 1, Height - 1);
			}
		}

		private void OnParameterSelect()
		{
			ParameterSelectionChanged(this,EventArgs.Empty);
		}

		private void SetLanguage()
		{
			// The title is the Id, with " : " and the long label added when there is one; for
			// example, Id "P1" and long label "Speed" give "P1 : Speed", while an empty long label
			// gives "P1".
			lblTitle.Text = captureParameterInfo.Id
					+ (string.IsNullOrEmpty(captureParameterInfo.LongLabel) ? "" : " : " + captureParameterInfo.LongLabel);
			Tooltip = captureParameterInfo.GetTooltip();
		}

		/// <summary>
		/// All three click handlers raise the same selection event, so a click anywhere on the row
		/// selects it.
		/// </summary>
		private void alParameterValue_Click(object sender, EventArgs e)
		{
			OnParameterSelect();
		}

		private void CaptureRowUserControl_Click(object sender, EventArgs e)
		{
			OnParameterSelect();
		}

		private void lblShortName_Click(object sender, EventArgs e)
		{
			OnParameterSelect();
		}
	}
}
