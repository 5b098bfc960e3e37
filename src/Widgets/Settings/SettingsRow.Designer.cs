namespace ScopePanel.Widgets.Settings
{
    partial class SettingsRow
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.dbTableLayout1 = new ScopePanel.CommonControls.DBTableLayout();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.lblKeepTrace = new Syncfusion.Windows.Forms.Tools.GradientLabel();
            this.dbTableLayout1.SuspendLayout();
            this.SuspendLayout();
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
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "title";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Click += new System.EventHandler(this.SettingsRowUserControl_Click);
            // 
            // dbTableLayout1
            // 
            this.dbTableLayout1.AutoSize = true;
            this.dbTableLayout1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dbTableLayout1.BackColor = System.Drawing.Color.Transparent;
            this.dbTableLayout1.ColumnCount = 2;
            this.dbTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.dbTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.dbTableLayout1.Controls.Add(this.txtValue, 0, 0);
            this.dbTableLayout1.Controls.Add(this.lblKeepTrace, 1, 0);
            this.dbTableLayout1.Location = new System.Drawing.Point(205, 0);
            this.dbTableLayout1.Name = "dbTableLayout1";
            this.dbTableLayout1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.dbTableLayout1.RowCount = 1;
            this.dbTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.dbTableLayout1.Size = new System.Drawing.Size(172, 29);
            this.dbTableLayout1.TabIndex = 6;
            // 
            // txtValue
            // 
            this.txtValue.BackColor = System.Drawing.SystemColors.Control;
            this.txtValue.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtValue.Location = new System.Drawing.Point(3, 6);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(80, 20);
            this.txtValue.TabIndex = 2;
            this.txtValue.Click += new System.EventHandler(this.SettingsRowUserControl_Click);
            this.txtValue.Enter += new System.EventHandler(this.SettingsRowUserControl_Click);
            // 
            // lblKeepTrace
            // 
            this.lblKeepTrace.AutoSize = true;
            this.lblKeepTrace.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.lblKeepTrace.BorderSides = ((System.Windows.Forms.Border3DSide)(((((System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top) 
            | System.Windows.Forms.Border3DSide.Right) 
            | System.Windows.Forms.Border3DSide.Bottom))));
            this.lblKeepTrace.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.lblKeepTrace.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblKeepTrace.Location = new System.Drawing.Point(89, 6);
            this.lblKeepTrace.Margin = new System.Windows.Forms.Padding(3);
            this.lblKeepTrace.MinimumSize = new System.Drawing.Size(80, 0);
            this.lblKeepTrace.Name = "lblKeepTrace";
            this.lblKeepTrace.Padding = new System.Windows.Forms.Padding(3);
            this.lblKeepTrace.Size = new System.Drawing.Size(80, 20);
            this.lblKeepTrace.TabIndex = 5;
            this.lblKeepTrace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblKeepTrace.Visible = false;
            // 
            // SettingsRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.dbTableLayout1);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.MinimumSize = new System.Drawing.Size(370, 0);
            this.Name = "SettingsRow";
            this.Size = new System.Drawing.Size(370, 28);
            this.Click += new System.EventHandler(this.SettingsRowUserControl_Click);
            this.dbTableLayout1.ResumeLayout(false);
            this.dbTableLayout1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Label lblTitle;
        private Syncfusion.Windows.Forms.Tools.GradientLabel lblKeepTrace;
        private CommonControls.DBTableLayout dbTableLayout1;



    }
}
