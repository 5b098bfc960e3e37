namespace ScopePanel.Widgets.Trigger
{
    public sealed partial class TriggerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblCondition;
        private Syncfusion.Windows.Forms.Tools.GradientLabel lblTriggerName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblLevelL;
        private ScopePanel.CommonControls.ExtTextBox txtLevelL;
        private System.Windows.Forms.Label lblFilter;
        private ScopePanel.CommonControls.ComboBox cmbFilter;
        private ScopePanel.CommonControls.ComboBox cmbDelay;
        private System.Windows.Forms.Label lblDelay;
        private ScopePanel.CommonControls.ExtTextBox txtLevelH;
        private System.Windows.Forms.Label lblLevelH;
        private ScopePanel.CommonControls.ComboBox cmbTriggerType;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbEnable;
        private System.Windows.Forms.GroupBox groupBox1;
        private ScopePanel.CommonControls.DBTableLayout tableLayoutPanel1;
        private ScopePanel.CommonControls.DBTableLayout tableLayoutPanel2;
        private ScopePanel.CommonControls.DBTableLayout mainTableLayoutPanel;
        private System.Windows.Forms.Panel pnlCondition;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerControl));
            mainTableLayoutPanel = new ScopePanel.CommonControls.DBTableLayout();
            groupBox1 = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new ScopePanel.CommonControls.DBTableLayout();
            lblType = new System.Windows.Forms.Label();
            cmbFilter = new ScopePanel.CommonControls.ComboBox();
            cmbTriggerType = new ScopePanel.CommonControls.ComboBox();
            lblLevelH = new System.Windows.Forms.Label();
            lblFilter = new System.Windows.Forms.Label();
            lblLevelL = new System.Windows.Forms.Label();
            lblTriggerName = new Syncfusion.Windows.Forms.Tools.GradientLabel();
            tableLayoutPanel2 = new ScopePanel.CommonControls.DBTableLayout();
            cbEnable = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            lblDelay = new System.Windows.Forms.Label();
            cmbDelay = new ScopePanel.CommonControls.ComboBox();
            lblCondition = new System.Windows.Forms.Label();
            pnlCondition = new System.Windows.Forms.Panel();
            txtLevelH = new ScopePanel.CommonControls.ExtTextBox();
            txtLevelL = new ScopePanel.CommonControls.ExtTextBox();
            mainTableLayoutPanel.SuspendLayout();
            groupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbEnable).BeginInit();
            pnlCondition.SuspendLayout();
            SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(mainTableLayoutPanel, "mainTableLayoutPanel");
            mainTableLayoutPanel.Controls.Add(groupBox1, 1, 0);
            mainTableLayoutPanel.Controls.Add(lblCondition, 0, 1);
            mainTableLayoutPanel.Controls.Add(pnlCondition, 0, 0);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(tableLayoutPanel1);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(lblType, 0, 2);
            tableLayoutPanel1.Controls.Add(cmbFilter, 1, 3);
            tableLayoutPanel1.Controls.Add(cmbTriggerType, 1, 2);
            tableLayoutPanel1.Controls.Add(lblLevelH, 2, 2);
            tableLayoutPanel1.Controls.Add(lblFilter, 0, 3);
            tableLayoutPanel1.Controls.Add(lblLevelL, 2, 3);
            tableLayoutPanel1.Controls.Add(lblTriggerName, 0, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblType
            // 
            resources.ApplyResources(lblType, "lblType");
            lblType.Name = "lblType";
            // 
            // cmbFilter
            // 
            resources.ApplyResources(cmbFilter, "cmbFilter");
            cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbFilter.FormattingEnabled = true;
            cmbFilter.Name = "cmbFilter";
            cmbFilter.SelectionChangeCommitted += new System.EventHandler(cmbFilter_SelectionChangeCommitted);
            cmbFilter.Click += new System.EventHandler(OnTriggerSelected);
            // 
            // cmbTriggerType
            // 
            resources.ApplyResources(cmbTriggerType, "cmbTriggerType");
            cmbTriggerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbTriggerType.FormattingEnabled = true;
            cmbTriggerType.Name = "cmbTriggerType";
            cmbTriggerType.SelectionChangeCommitted += new System.EventHandler(cmbTriggerType_SelectionChangeCommitted);
            cmbTriggerType.Click += new System.EventHandler(OnTriggerSelected);
            // 
            // lblLevelH
            // 
            resources.ApplyResources(lblLevelH, "lblLevelH");
            lblLevelH.Name = "lblLevelH";
            // 
            // lblFilter
            // 
            resources.ApplyResources(lblFilter, "lblFilter");
            lblFilter.Name = "lblFilter";
            // 
            // lblLevelL
            // 
            resources.ApplyResources(lblLevelL, "lblLevelL");
            lblLevelL.Name = "lblLevelL";
            // 
            // lblTriggerName
            // 
            lblTriggerName.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, System.Drawing.Color.FromArgb(237, 240, 247), System.Drawing.Color.Khaki);
            lblTriggerName.BorderSides = System.Windows.Forms.Border3DSide.All;
            lblTriggerName.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            tableLayoutPanel1.SetColumnSpan(lblTriggerName, 4);
            resources.ApplyResources(lblTriggerName, "lblTriggerName");
            lblTriggerName.Name = "lblTriggerName";
            lblTriggerName.Click += new System.EventHandler(OnTriggerSelected);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel1.SetColumnSpan(tableLayoutPanel2, 4);
            tableLayoutPanel2.Controls.Add(cbEnable, 0, 0);
            tableLayoutPanel2.Controls.Add(lblDelay, 1, 0);
            tableLayoutPanel2.Controls.Add(cmbDelay, 2, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // cbEnable
            // 
            cbEnable.BorderColor = System.Drawing.SystemColors.WindowFrame;
            cbEnable.CheckedImage = (System.Drawing.Image)Properties.Resources.trigger_enable;
            cbEnable.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(cbEnable, "cbEnable");
            cbEnable.GradientEnd = System.Drawing.SystemColors.ControlDark;
            cbEnable.GradientStart = System.Drawing.SystemColors.Control;
            cbEnable.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            cbEnable.ImageCheckBox = true;
            cbEnable.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            cbEnable.Name = "cbEnable";
            cbEnable.ShadowColor = System.Drawing.Color.Black;
            cbEnable.ShadowOffset = new System.Drawing.Point(2, 2);
            cbEnable.ThemesEnabled = false;
            cbEnable.UncheckedImage = (System.Drawing.Image)Properties.Resources.trigger_disable;
            cbEnable.Click += new System.EventHandler(OnTriggerSelected);
            cbEnable.CheckedChanged += new Syncfusion.Windows.Forms.Tools.CheckedChangedEventHandler(cbEnable_CheckedChanged);
            // 
            // lblDelay
            // 
            resources.ApplyResources(lblDelay, "lblDelay");
            lblDelay.Name = "lblDelay";
            // 
            // cmbDelay
            // 
            resources.ApplyResources(cmbDelay, "cmbDelay");
            cmbDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbDelay.FormattingEnabled = true;
            cmbDelay.Name = "cmbDelay";
            cmbDelay.SelectionChangeCommitted += new System.EventHandler(cmbDelay_SelectionChangeCommitted);
            cmbDelay.Click += new System.EventHandler(OnTriggerSelected);
            // 
            // lblCondition
            // 
            resources.ApplyResources(lblCondition, "lblCondition");
            lblCondition.BackColor = System.Drawing.SystemColors.ControlDark;
            lblCondition.Name = "lblCondition";
            lblCondition.Click += new System.EventHandler(lblCondition_Click);
            // 
            // pnlCondition
            // 
            pnlCondition.Controls.Add(txtLevelH);
            pnlCondition.Controls.Add(txtLevelL);
            resources.ApplyResources(pnlCondition, "pnlCondition");
            pnlCondition.Name = "pnlCondition";
            pnlCondition.Paint += new System.Windows.Forms.PaintEventHandler(OnPaintPanelCondition);
            // 
            // txtLevelH
            // 
            txtLevelH.BackColor = System.Drawing.SystemColors.Control;
            txtLevelH.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(txtLevelH, "txtLevelH");
            txtLevelH.IsLoading = false;
            txtLevelH.Name = "txtLevelH";
            txtLevelH.TextBoxType = ScopePanel.CommonControls.TextBoxType.Byte32;
            txtLevelH.Click += new System.EventHandler(OnTriggerSelected);
            txtLevelH.TextValueChanged += new System.EventHandler(txtLevelH_TextValueChangedEvent);
            // 
            // txtLevelL
            // 
            txtLevelL.BackColor = System.Drawing.SystemColors.Control;
            txtLevelL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(txtLevelL, "txtLevelL");
            txtLevelL.IsLoading = false;
            txtLevelL.Name = "txtLevelL";
            txtLevelL.TextBoxType = ScopePanel.CommonControls.TextBoxType.Byte32;
            txtLevelL.Click += new System.EventHandler(OnTriggerSelected);
            txtLevelL.TextValueChanged += new System.EventHandler(txtLevelL_TextValueChangedEvent);
            // 
            // TriggerControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(mainTableLayoutPanel);
            Name = "TriggerControl";
            mainTableLayoutPanel.ResumeLayout(false);
            mainTableLayoutPanel.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cbEnable).EndInit();
            pnlCondition.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
