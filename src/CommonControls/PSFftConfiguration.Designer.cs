namespace ScopePanel.CommonControls
{
    /// <summary>
    /// PSFftConfiguration Class
    /// </summary>
    public partial class PSFftConfiguration
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The four number-of-points items must stay in the order 128, 256, 512, 1024 to match the
        /// NumberOfPoints setter.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbNberOfPoints;
        /// <summary>
        /// The two display mode items must follow the FftDisplayMode enum order because the index
        /// is cast directly.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDisplayMode;
        private System.Windows.Forms.TextBox txtStartingPoint;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblStartingpoint;
        private GUILibraryInterfaces.DialogBox.CommandBar commandBar;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here; the base call disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSFftConfiguration));
            this.cmbNberOfPoints = new System.Windows.Forms.ComboBox();
            this.cmbDisplayMode = new System.Windows.Forms.ComboBox();
            this.txtStartingPoint = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblStartingpoint = new System.Windows.Forms.Label();
            this.commandBar = new GUILibraryInterfaces.DialogBox.CommandBar();
            this.SuspendLayout();
            // 
            // cmbNberOfPoints
            // 
            this.cmbNberOfPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNberOfPoints.FormattingEnabled = true;
            this.cmbNberOfPoints.Items.AddRange(new object[] {
            resources.GetString("cmbNberOfPoints.Items"),
            resources.GetString("cmbNberOfPoints.Items1"),
            resources.GetString("cmbNberOfPoints.Items2"),
            resources.GetString("cmbNberOfPoints.Items3")});
            resources.ApplyResources(this.cmbNberOfPoints, "cmbNberOfPoints");
            this.cmbNberOfPoints.Name = "cmbNberOfPoints";
            // 
            // cmbDisplayMode
            // 
            this.cmbDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDisplayMode.FormattingEnabled = true;
            this.cmbDisplayMode.Items.AddRange(new object[] {
            resources.GetString("cmbDisplayMode.Items"),
            resources.GetString("cmbDisplayMode.Items1")});
            resources.ApplyResources(this.cmbDisplayMode, "cmbDisplayMode");
            this.cmbDisplayMode.Name = "cmbDisplayMode";
            // 
            // txtStartingPoint
            // 
            resources.ApplyResources(this.txtStartingPoint, "txtStartingPoint");
            this.txtStartingPoint.Name = "txtStartingPoint";
            this.txtStartingPoint.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStartingPoint_KeyDown);
            this.txtStartingPoint.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartingPoint_KeyPress);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblStartingpoint
            // 
            resources.ApplyResources(this.lblStartingpoint, "lblStartingpoint");
            this.lblStartingpoint.Name = "lblStartingpoint";
            // 
            // commandBar
            // 
            this.commandBar.DialogBoxStyle = GUILibraryInterfaces.DialogBox.DialogBoxStyle.Normal;
            resources.ApplyResources(this.commandBar, "commandBar");
            this.commandBar.Name = "commandBar";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.commandBar);
            this.Controls.Add(this.cmbNberOfPoints);
            this.Controls.Add(this.cmbDisplayMode);
            this.Controls.Add(this.txtStartingPoint);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblStartingpoint);
            this.Name = "PSFftConfiguration";
            this.PSBackColor.AttributeName = "";
            this.PSBackColor.AttributeType = "";
            this.PSBackColor.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.Assign;
            this.PSVisible.AttributeName = "";
            this.PSVisible.AttributeType = "";
            this.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.Assign;
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.PSWidgetIdentifer.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.Assign;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
