using ScopePanel.CommonControls;
namespace ScopePanel.Widgets.CaptureData
{
	partial class CaptureDataWidget : WidgetBase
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
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptureDataWidget));
			this.pnlButtonsContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
			this.pnlHeader.SuspendLayout();
			this.pnlParent.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtonsContainer
			// 
			resources.ApplyResources(this.pnlButtonsContainer, "pnlButtonsContainer");
			// 
			// btnHelp
			// 
			this.btnHelp.FlatAppearance.BorderSize = 0;
			this.btnHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnHelp.Tag = "HHID=DTMHelp::IDH_CAPTURE_WINDOW;";
			// 
			// btnAdd
			// 
			this.btnAdd.FlatAppearance.BorderSize = 0;
			this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			//
			// btnDelete
			// 
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			// 
			// btnEdit
			// 
			this.btnEdit.FlatAppearance.BorderSize = 0;
			this.btnEdit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlWidgetSpecificControls, "pnlWidgetSpecificControls");
			// 
			// btnCloseWindow
			// 
			this.btnCloseWindow.FlatAppearance.BorderSize = 0;
			this.btnCloseWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnCloseWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			// 
			// CaptureDataWidget
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "CaptureDataWidget";
			this.TitleText = "Capture Data";
			this.WidgetIcon = global::ScopePanel.Properties.Resources.capturedata2;
			this.pnlButtonsContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
			this.pnlHeader.ResumeLayout(false);
			this.pnlHeader.PerformLayout();
			this.pnlParent.ResumeLayout(false);
			this.pnlParent.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
