namespace ScopePanel.Widgets.Trigger
{
    partial class TriggerWidget
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbTriggerView = new System.Windows.Forms.ComboBox();
            this.pnlButtonsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtonsContainer
            // 
            this.pnlButtonsContainer.Location = new System.Drawing.Point(0, 335);
            // 
            // btnHelp
            // 
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnHelp.Location = new System.Drawing.Point(228, 1);
            this.btnHelp.Tag = "HHID=DTMHelp::IDH_TRIGGER_WINDOW;";
            // 
            // btnAdd
            // 
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.Location = new System.Drawing.Point(253, 1);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.Location = new System.Drawing.Point(303, 1);
            // 
            // btnEdit
            // 
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.Location = new System.Drawing.Point(278, 1);
            // 
            // pnlWidgetSpecificControls
            // 
            this.pnlWidgetSpecificControls.Location = new System.Drawing.Point(0, 361);
            // 
            // pnlflpWorkspaceContainer
            // 
            this.pnlflpWorkspaceContainer.Margin = new System.Windows.Forms.Padding(1);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.cmbTriggerView);
            this.pnlHeader.Controls.SetChildIndex(this.btnCloseWindow, 0);
            this.pnlHeader.Controls.SetChildIndex(this.cmbTriggerView, 0);
            // 
            // btnCloseWindow
            // 
            this.btnCloseWindow.FlatAppearance.BorderSize = 0;
            this.btnCloseWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCloseWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCloseWindow.Location = new System.Drawing.Point(309, 0);
            // 
            // pnlParent
            // 
            this.pnlParent.Location = new System.Drawing.Point(2, 2);
            this.pnlParent.Margin = new System.Windows.Forms.Padding(1);
            this.pnlParent.Size = new System.Drawing.Size(342, 379);
            // 
            // cmbTriggerView
            // 
            this.cmbTriggerView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTriggerView.FormattingEnabled = true;
            this.cmbTriggerView.Items.AddRange(new object[] {
            "Standard",
            "Expert"});
            this.cmbTriggerView.Location = new System.Drawing.Point(71, 2);
            this.cmbTriggerView.Name = "cmbTriggerView";
            this.cmbTriggerView.Size = new System.Drawing.Size(96, 21);
            this.cmbTriggerView.TabIndex = 7;
            this.cmbTriggerView.SelectionChangeCommitted += new System.EventHandler(this.cmbTriggerView_SelectionChangeCommitted);
            // 
            // TriggerWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "TriggerWidget";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.TitleText = "Trigger";
            this.WidgetIcon = global::ScopePanel.Properties.Resources.trigger;
            this.pnlButtonsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlParent.ResumeLayout(false);
            this.pnlParent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbTriggerView;
    }
}
