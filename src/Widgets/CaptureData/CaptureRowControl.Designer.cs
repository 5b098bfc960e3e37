namespace ScopePanel.Widgets.CaptureData
{
	partial class CaptureRowControl
	{
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The tooltip is created outside components.
			if (disposing)
			{
				tooltip.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.glParameterValue = new Syncfusion.Windows.Forms.Tools.GradientLabel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// glParameterValue
			// 
			this.glParameterValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.glParameterValue.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
			this.glParameterValue.BorderSides = ((System.Windows.Forms.Border3DSide)(((((System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top) 
            | System.Windows.Forms.Border3DSide.Right) 
            | System.Windows.Forms.Border3DSide.Bottom))));
			this.glParameterValue.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
			this.glParameterValue.Location = new System.Drawing.Point(198, 3);
			this.glParameterValue.Name = "glParameterValue";
			this.glParameterValue.Size = new System.Drawing.Size(76, 22);
			this.glParameterValue.TabIndex = 2;
			this.glParameterValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.glParameterValue.Click += new System.EventHandler(this.alParameterValue_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.lblTitle.AutoSize = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Location = new System.Drawing.Point(3, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(23, 14);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "title";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.Click += new System.EventHandler(this.lblShortName_Click);
			// 
			// CaptureRowControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.glParameterValue);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "CaptureRowControl";
			this.Size = new System.Drawing.Size(279, 28);
			this.Click += new System.EventHandler(this.CaptureRowUserControl_Click);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        private Syncfusion.Windows.Forms.Tools.GradientLabel glParameterValue;
        private System.Windows.Forms.Label lblTitle;
	}
}
