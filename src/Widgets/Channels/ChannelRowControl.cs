#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ScopePanel.CommonControls;
using ScopePanel.Properties;
using ScopeGUI;
using Syncfusion.Windows.Forms.Tools;
using GUILibraryInterfaces.Architecture;

#endregion

namespace ScopePanel.Widgets.Channels
{
	/// <summary>
	/// Description of ChannelRowControl.
	/// </summary>
	[ToolboxItem(false)]
	public sealed class ChannelRowControl : UserControl, IUICulture
	{
		private System.ComponentModel.IContainer components;
		private Label lblChannelText;
		private CheckBoxAdv cbChannelEnabled;
		private Panel pnlChannelColor;
		private string parameterID;
		private string parameterDeviceName;
		private string parameterPath;
		private ChannelParameterInfo channelParameter;
		private int channelNumber;
		private bool isSelected;
		private string traceComment;
		
		private ChannelWidget parent;

		private bool loading;

		private readonly ToolTip tooltip = new ToolTip();
		private Color color = Color.LightGray;
		
		/// <summary>
		/// Event for channel selection 
		/// </summary>
		public event EventHandler ChannelSelectChanged = delegate { };
		
		/// <summary>
		/// Event for Change Of Channel Color
		/// </summary>
		public event EventHandler ChangeChannelColor = delegate { };
		
		/// <summary>
		/// Event for Channel Enable Switch
		/// </summary>
		public event EventHandler<ChannelEnableEventArgs> ChannelEnableChanged = delegate { };
		
		/// <summary>
		/// Constructor 
		/// </summary>
		public ChannelRowControl(ChannelWidget parent ,ChannelParameterInfo parameter)
		{
			InitializeComponent();
			
			// While loading is true, the setters in LoadParameterInfo can change the checkbox
			// without raising ChannelEnableChanged or selecting the row.
			loading = true;
			
			this.parent = parent;
			channelParameter = parameter;
			LoadParameterInfo();	
			// Subscribe to the Disposing event.
			if (components == null)
              components = new System.ComponentModel.Container();
			// The Disposer is added to components so that Dispose(true) runs OnDispose and drops
			// the parent, the parameter and every event subscriber.
			components.Add(new ScopeGUI.Disposer(OnDispose));
			// The tooltip is disposed with the row as well.
			components.Add(tooltip);
			
			loading = false;
		}
		
		/// <summary>
		/// Loads the parameter info.
		/// </summary>
		void LoadParameterInfo()
		{
			parameterID = channelParameter.Id;
			parameterPath = channelParameter.Path;
			ChannelColor = channelParameter.ChannelColor;
			ChannelEnabled = channelParameter.ChannelEnabled;
			parameterDeviceName = channelParameter.DeviceName;
			
			SetLanguage();
		}

       	/// <summary>
       	/// Paints the selection background and the border of the control
       	/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// In the designer no background or border is drawn.
			if(DesignMode)
				return;

			base.OnPaint(e);
			
			Graphics g = e.Graphics;

            if (isSelected)
            {
                // The selected row gets a white-to-khaki vertical gradient; an unselected row is
                // filled plain white.
                using (LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, Color.White, Color.Khaki, 90.0f, true))
                {
                    g.FillRectangle(b, ClientRectangle);
                }
            }
            else
            {
                using (LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, Color.White, Color.White, 90.0f, true))
                {
                    g.FillRectangle(b, ClientRectangle);
                }
            }

            // The border is drawn with the BorderColor value, which defaults to LightGray.
            using (Pen p = new Pen(color, .1f))
            {
                g.DrawLine(p, 1, 1, 1, Height - 1);
                g.DrawLine(p, Width - 1, 1, Width - 1, Height - 1);
                g.DrawLine(p, 1, 1, Width - 1, 1);
                g.DrawLine(p, 1, Height - 1, Width - 1, Height - 1);
            }
		}
		
		/// <summary>
		/// Event Handler for Selecting Channel
		/// </summary>
		void lblChannelText_Click(object sender, EventArgs e)
		{
			OnChannelSelect();
		}
		
		void OnChannelSelect()
		{
			if(loading)
				return;
			
			IsSelected = true;
		}

		/// <summary>
		/// Event Handler for clicking the Channel's Color
		/// </summary>
		void PnlChannelColor_Click(object sender, EventArgs e)
		{
			OnChannelSelect();
			// The colour change is reported after the row has become selected.
			if(ChangeChannelColor != null)
				ChangeChannelColor(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Event Handler for Channel Enabling 
		/// </summary>
		void cbChannelEnabled_CheckedChanged(object sender, CheckedChangedEventArgs e)
		{
			if(loading)
				return;
			
			int activeChannels = 0;

			// Unchecking counts the other rows that are still enabled; when there are none, the
			// box is re-checked and no event is raised, so the last active channel cannot be
			// switched off.
			if(!cbChannelEnabled.Checked)
  			{
  				foreach(var item in parent.ChannelRowControls)
  				{
  					// A row is matched to this one by ParameterPath, so a row sharing this path is
  					// never counted as another active channel.
  					if(item != null && !item.ParameterPath.Equals(parameterPath) && item.ChannelEnabled)
  					   activeChannels ++;
  				}
  				
  				// one channel should be always active
  				if(activeChannels <= 0)
  				{
  					// Setting Checked here raises CheckedChanged again; that nested call takes the
  					// enabled branch and raises ChannelEnableChanged with true.
  					cbChannelEnabled.Checked = true;
  				}
  				else if(ChannelEnableChanged != null)
  					ChannelEnableChanged.Invoke(this, new ChannelEnableEventArgs(parameterPath, parameterDeviceName, cbChannelEnabled.Checked));
  			}
  			else if(ChannelEnableChanged != null)
  				ChannelEnableChanged.Invoke(this, new ChannelEnableEventArgs(parameterPath, parameterDeviceName, cbChannelEnabled.Checked));
  			
  			// Any toggle also selects the row, even when the uncheck was refused.
  			OnChannelSelect();
		}
		
		#region Properities 
		
		public string ParameterID
		{
			get{return parameterID;}
		}
		
		public string ParameterPath
		{
			get{return parameterPath;}
		}
		
		
		public string ParameterDeviceName
		{
			get{return parameterDeviceName;}
		}
		
		public bool ChannelEnabled
		{
			get
			{
				return cbChannelEnabled.Checked;
			}
			set
			{
				cbChannelEnabled.Checked = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the channel number.
		/// </summary>
		/// <value>The channel number.</value>
		public int ChannelNumber {
			get { return channelNumber; }
			set { 
				channelNumber = value; 
				SetChannelText();
			}
		}
		
		/// <summary>
		/// Sets the tooltip for the control.
		/// </summary>
		public string Tooltip
		{
			set
			{
				// Old tips are cleared first, and the new text goes on the row and on each direct
				// child, so hovering anywhere on the row shows the same tip.
				tooltip.RemoveAll();
				tooltip.SetToolTip(this, value);
				
				foreach (Control control in Controls) {
					tooltip.SetToolTip(control, value);
				}
			}
		}
	
		/// <summary>
		/// Gets and Sets the Channel Color
		/// </summary>
		public Color ChannelColor
		{
			get{return pnlChannelColor.BackColor;}
			set{pnlChannelColor.BackColor = value;}
		}
		
		public bool IsSelected {
			get {return isSelected;}
			set {
				// ChannelSelectChanged is raised only when the row changes from unselected to
				// selected; deselecting just repaints.
				if(isSelected == value)
					return;
				
				isSelected = value;
				
				if(isSelected)
					ChannelSelectChanged(this, EventArgs.Empty);
				
				Invalidate();
			}
		}
		
		public string TraceComment {
			get { return traceComment; }
			set { 
				 traceComment = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the channel parameter.
		/// </summary>
		/// <value>The channel parameter.</value>
		public ChannelParameterInfo ChannelParameter {
			get { return channelParameter; }
			set { 
				channelParameter = value;
				// Reloading refreshes the id, path, colour, enabled state, device name, caption
				// and tooltip; as in the constructor, loading keeps the enabled state from raising
				// ChannelEnableChanged or selecting the row.
				loading = true;
				LoadParameterInfo();
				loading = false;
			}
		}
		
        /// <summary>
        /// Gets or sets the border color of this control
        /// </summary>
        [Browsable(true)]
        public Color BorderColor
        {
            get { return color; }
            set
            {
                color = value;
                Invalidate();
            }
        }
		#endregion
		
		#region Language
		
		/// <summary>
		/// Sets the channel text according to the channel number and parameter name
		/// </summary>
        void SetChannelText()
		{
			// Caption 1 is appended only when it is non-empty; for example channel 2 with captions
			// "Volt" and "" gives "Channel-2 : Volt".
			lblChannelText.Text = string.Format("Channel-{0} : {1}",channelNumber, channelParameter.ParameterCaption(0));
			lblChannelText.Text += string.IsNullOrEmpty(channelParameter.ParameterCaption(1)) ? "" : " : " + channelParameter.ParameterCaption(1); 
		}
		
		/// <summary>
		/// Set the language.
		/// </summary>
		void SetLanguage()
		{
			SetChannelText();
			Tooltip = channelParameter.GetTooltip();
		}
		
	
		/// <summary>
		/// Changes the resources to specified language
		/// </summary>
		public void ChangeUICulture(System.Globalization.CultureInfo newCulture)
		{
			// Caption and tooltip come from the parameter, so they are rebuilt before the resource
			// texts are applied.
			SetLanguage();
			
			var resources = new ComponentResourceManager(this.GetType());

			foreach (Control c in this.Controls) {
				// ApplyResources is called for direct children without a try block.
				resources.ApplyResources(c, c.Name, newCulture);
				
				if(c is IUICulture)
					((IUICulture)c).ChangeUICulture(newCulture);
				
				// Nested children are handled recursively by ChangeCulture.
				ChangeCulture(c,resources,newCulture);
			}
			
			// "$this" is the resource key for the row itself.
			resources.ApplyResources(this, "$this",newCulture);
		}
        
		/// <summary>
		/// Retrieves all the child controls of the given control and localizes them
		/// </summary>
		void ChangeCulture(Control parentControl, ComponentResourceManager resources,
		                   System.Globalization.CultureInfo newCulture)
		{
			foreach (Control control in parentControl.Controls) {
				// A child that implements IUICulture localizes itself; other nested children take
				// resources, and any exception from ApplyResources is ignored.
				if(control is IUICulture)
					((IUICulture)control).ChangeUICulture(newCulture);
				else
				{
					try{
						resources.ApplyResources(control, control.Name, newCulture);
					}
					catch
					{
					}
				}
				
				ChangeCulture(control, resources, newCulture);
			}
		}
		
		#endregion
		
		#region Dispose
		
		public void SuspendUI()
		{
			SuspendLayout();
		}
		
		
		public void ResumeUI()
		{
			ResumeLayout();
		}
		
		/// <summary>
		/// Setting the events to null drops every subscriber so the row holds no references after
		/// disposal.
		/// </summary>
		void OnDispose(bool disposing)
		{
			parent = null;
			channelParameter = null;
			ChannelSelectChanged = null;
			ChannelEnableChanged = null;
			ChangeChannelColor = null;
		}
		
		/// <summary>
		/// Don't forget to dispose if changing this.
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Forms Designer Code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblChannelText = new System.Windows.Forms.Label();
			this.cbChannelEnabled = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
			this.pnlChannelColor = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.cbChannelEnabled)).BeginInit();
			this.SuspendLayout();
			// 
			// lblChannelText
			// 
			this.lblChannelText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblChannelText.BackColor = System.Drawing.Color.Transparent;
			this.lblChannelText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblChannelText.Location = new System.Drawing.Point(29, 3);
			this.lblChannelText.Name = "lblChannelText";
			this.lblChannelText.Padding = new System.Windows.Forms.Padding(1);
			this.lblChannelText.Size = new System.Drawing.Size(284, 22);
			this.lblChannelText.TabIndex = 1;
			this.lblChannelText.Text = "label1";
			this.lblChannelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblChannelText.Click += new System.EventHandler(this.lblChannelText_Click);
			// 
			// cbChannelEnabled
			// 
			this.cbChannelEnabled.BackColor = System.Drawing.SystemColors.Control;
			this.cbChannelEnabled.BorderColor = System.Drawing.SystemColors.InactiveBorder;
			this.cbChannelEnabled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cbChannelEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbChannelEnabled.Checked = true;
			this.cbChannelEnabled.CheckedImage = global::ScopePanel.Properties.Resources.channel_enable;
			this.cbChannelEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbChannelEnabled.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cbChannelEnabled.ForeColor = System.Drawing.Color.Transparent;
			this.cbChannelEnabled.GradientEnd = System.Drawing.SystemColors.ControlDark;
			this.cbChannelEnabled.GradientStart = System.Drawing.SystemColors.Control;
			this.cbChannelEnabled.HotBorderColor = System.Drawing.Color.Transparent;
			this.cbChannelEnabled.ImageCheckBox = true;
			this.cbChannelEnabled.ImageCheckBoxSize = new System.Drawing.Size(16, 16);
			this.cbChannelEnabled.Location = new System.Drawing.Point(4, 5);
			this.cbChannelEnabled.Name = "cbChannelEnabled";
			this.cbChannelEnabled.Padding = new System.Windows.Forms.Padding(1);
			this.cbChannelEnabled.ShadowColor = System.Drawing.Color.Black;
			this.cbChannelEnabled.ShadowOffset = new System.Drawing.Point(2, 2);
			this.cbChannelEnabled.Size = new System.Drawing.Size(18, 18);
			this.cbChannelEnabled.TabIndex = 0;
			this.cbChannelEnabled.ThemesEnabled = false;
			this.cbChannelEnabled.UncheckedImage = global::ScopePanel.Properties.Resources.channel_disable;
			this.cbChannelEnabled.CheckedChanged += new Syncfusion.Windows.Forms.Tools.CheckedChangedEventHandler(this.cbChannelEnabled_CheckedChanged);
			// 
			// pnlChannelColor
			// 
			this.pnlChannelColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlChannelColor.BackColor = System.Drawing.SystemColors.Window;
			this.pnlChannelColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlChannelColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pnlChannelColor.Location = new System.Drawing.Point(318, 6);
			this.pnlChannelColor.Name = "pnlChannelColor";
			this.pnlChannelColor.Padding = new System.Windows.Forms.Padding(1);
			this.pnlChannelColor.Size = new System.Drawing.Size(16, 16);
			this.pnlChannelColor.TabIndex = 2;
			this.pnlChannelColor.Click += new System.EventHandler(this.PnlChannelColor_Click);
			// 
			// ChannelRowControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pnlChannelColor);
			this.Controls.Add(this.cbChannelEnabled);
			this.Controls.Add(this.lblChannelText);
			this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "ChannelRowControl";
			this.Size = new System.Drawing.Size(338, 28);
			((System.ComponentModel.ISupportInitialize)(this.cbChannelEnabled)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
