using System;
using System.ComponentModel;

namespace ScopePanel
{
    /// <summary>
    /// Tools window.
    /// </summary>
    partial class Tools
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Static Fields

        #endregion

        #region Fields

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStripTrace;
        private System.Windows.Forms.ToolStrip toolStripScope;
        private System.Windows.Forms.ToolStripButton channel;
        private System.Windows.Forms.ToolStripButton trigger;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton import;
        private System.Windows.Forms.ToolStripButton settings;
        private System.Windows.Forms.ToolStripButton capture;
        private System.Windows.Forms.ToolStripButton export;
        private System.Windows.Forms.ToolStripButton saveConfig;
        private System.Windows.Forms.ToolStripButton openConfig;
        private System.Windows.Forms.ToolStripButton addComment;
        private System.Windows.Forms.ToolStripButton copyTrace;
        private System.Windows.Forms.ToolStripButton fftSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem slowScopeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fastScopeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton zoomIn;
        private System.Windows.Forms.ToolStripButton zoomOut;
        private System.Windows.Forms.ToolStripButton zoomArea;
        private System.Windows.Forms.ToolStripButton autoScale;
        private System.Windows.Forms.ToolStripButton cursor;
        private System.Windows.Forms.ToolStripButton legend;
        private System.Windows.Forms.ToolStripButton pan;
        private System.Windows.Forms.ToolStripButton switchFFT;
        private System.Windows.Forms.ToolStripButton deleteAllTrace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton saveAll;
        /// <summary>
        /// The toolstrip containing the check box for saving trace data
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.ToolStripCheckBox tsCBPersistTraceData;
        #endregion

        #region Properties

        #endregion

        #region Construction and Destruction

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tools));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripScope = new System.Windows.Forms.ToolStrip();
            this.channel = new System.Windows.Forms.ToolStripButton();
            this.trigger = new System.Windows.Forms.ToolStripButton();
            this.settings = new System.Windows.Forms.ToolStripButton();
            this.capture = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.import = new System.Windows.Forms.ToolStripButton();
            this.export = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.saveAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveConfig = new System.Windows.Forms.ToolStripButton();
            this.openConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.slowScopeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fastScopeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.addComment = new System.Windows.Forms.ToolStripButton();
            this.copyTrace = new System.Windows.Forms.ToolStripButton();
            this.fftSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCBPersistTraceData = new Syncfusion.Windows.Forms.Tools.ToolStripCheckBox();
            this.toolStripTrace = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomIn = new System.Windows.Forms.ToolStripButton();
            this.zoomOut = new System.Windows.Forms.ToolStripButton();
            this.zoomArea = new System.Windows.Forms.ToolStripButton();
            this.autoScale = new System.Windows.Forms.ToolStripButton();
            this.pan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.cursor = new System.Windows.Forms.ToolStripButton();
            this.legend = new System.Windows.Forms.ToolStripButton();
            this.switchFFT = new System.Windows.Forms.ToolStripButton();
            this.deleteAllTrace = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStripScope.SuspendLayout();
            this.toolStripTrace.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.BottomToolStripPanel, "toolStripContainer1.BottomToolStripPanel");
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.LeftToolStripPanel, "toolStripContainer1.LeftToolStripPanel");
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.RightToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.RightToolStripPanel, "toolStripContainer1.RightToolStripPanel");
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripTrace);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripScope);
            this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripScope
            // 
            resources.ApplyResources(this.toolStripScope, "toolStripScope");
            this.toolStripScope.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripScope.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.channel,
            this.trigger,
            this.settings,
            this.capture,
            this.toolStripSeparator1,
            this.import,
            this.export,
            this.toolStripSeparator8,
            this.saveAll,
            this.toolStripSeparator2,
            this.saveConfig,
            this.openConfig,
            this.toolStripSeparator3,
            this.toolStripDropDownButton1,
            this.toolStripSeparator4,
            this.addComment,
            this.copyTrace,
            this.fftSettings,
            this.toolStripSeparator7,
            this.tsCBPersistTraceData});
            this.toolStripScope.Name = "toolStripScope";
            this.toolStripScope.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // channel
            // 
            this.channel.Checked = true;
            this.channel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.channel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.channel.Image = global::ScopePanel.Properties.Resources.channel;
            resources.ApplyResources(this.channel, "channel");
            this.channel.Name = "channel";
            this.channel.Click += new System.EventHandler(channel_Click);
            // 
            // trigger
            // 
            this.trigger.Checked = true;
            this.trigger.CheckState = System.Windows.Forms.CheckState.Checked;
            this.trigger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.trigger.Image = global::ScopePanel.Properties.Resources.trigger;
            resources.ApplyResources(this.trigger, "trigger");
            this.trigger.Name = "trigger";
            this.trigger.Click += new System.EventHandler(trigger_Click);
            // 
            // settings
            // 
            this.settings.Checked = true;
            this.settings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.settings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.settings.Image = global::ScopePanel.Properties.Resources.settings;
            resources.ApplyResources(this.settings, "settings");
            this.settings.Name = "settings";
            this.settings.Click += new System.EventHandler(settings_Click);
            // 
            // capture
            // 
            this.capture.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.capture.Image = global::ScopePanel.Properties.Resources.capturedata1;
            resources.ApplyResources(this.capture, "capture");
            this.capture.Name = "capture";
            this.capture.Click += new System.EventHandler(capture_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // import
            // 
            this.import.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.import.Image = global::ScopePanel.Properties.Resources.import_trace;
            resources.ApplyResources(this.import, "import");
            this.import.Name = "import";
            this.import.Click += new System.EventHandler(this.import_Click);
            // 
            // export
            // 
            this.export.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.export.Image = global::ScopePanel.Properties.Resources.export_trace;
            resources.ApplyResources(this.export, "export");
            this.export.Name = "export";
            this.export.Click += new System.EventHandler(this.export_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // saveAll
            // 
            this.saveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAll.Image = global::ScopePanel.Properties.Resources.Save_All;
            resources.ApplyResources(this.saveAll, "saveAll");
            this.saveAll.Name = "saveAll";
            this.saveAll.Click += new System.EventHandler(saveAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // saveConfig
            // 
            this.saveConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveConfig.Image = global::ScopePanel.Properties.Resources.save_config;
            resources.ApplyResources(this.saveConfig, "saveConfig");
            this.saveConfig.Name = "saveConfig";
            this.saveConfig.Click += new System.EventHandler(this.saveConfig_Click);
            // 
            // openConfig
            // 
            this.openConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openConfig.Image = global::ScopePanel.Properties.Resources.open_config;
            resources.ApplyResources(this.openConfig, "openConfig");
            this.openConfig.Name = "openConfig";
            this.openConfig.Click += new System.EventHandler(this.openConfig_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slowScopeToolStripMenuItem,
            this.fastScopeToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // slowScopeToolStripMenuItem
            // 
            this.slowScopeToolStripMenuItem.Name = "slowScopeToolStripMenuItem";
            resources.ApplyResources(this.slowScopeToolStripMenuItem, "slowScopeToolStripMenuItem");
            this.slowScopeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.slowScopeToolStripMenuItem_CheckedChanged);
            this.slowScopeToolStripMenuItem.Click += new System.EventHandler(this.slowScopeToolStripMenuItem_Click);
            // 
            // fastScopeToolStripMenuItem
            // 
            this.fastScopeToolStripMenuItem.Name = "fastScopeToolStripMenuItem";
            resources.ApplyResources(this.fastScopeToolStripMenuItem, "fastScopeToolStripMenuItem");
            this.fastScopeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.fastScopeToolStripMenuItem_CheckedChanged);
            this.fastScopeToolStripMenuItem.Click += new System.EventHandler(this.fastScopeToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // addComment
            // 
            this.addComment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addComment.Image = global::ScopePanel.Properties.Resources.addcomment;
            resources.ApplyResources(this.addComment, "addComment");
            this.addComment.Name = "addComment";
            this.addComment.Click += new System.EventHandler(this.addComment_Click);
            // 
            // copyTrace
            // 
            this.copyTrace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.copyTrace, "copyTrace");
            this.copyTrace.Image = global::ScopePanel.Properties.Resources.copy_trace;
            this.copyTrace.Name = "copyTrace";
            this.copyTrace.Click += new System.EventHandler(this.copyTrace_Click);
            // 
            // fftSettings
            // 
            this.fftSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fftSettings.Image = global::ScopePanel.Properties.Resources.scopesettings;
            resources.ApplyResources(this.fftSettings, "fftSettings");
            this.fftSettings.Name = "fftSettings";
            this.fftSettings.Click += new System.EventHandler(this.fftSettings_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsCBPersistTraceData
            // 
            this.tsCBPersistTraceData.Name = "tsCBPersistTraceData";
            resources.ApplyResources(this.tsCBPersistTraceData, "tsCBPersistTraceData");
            this.tsCBPersistTraceData.CheckedChanged += new System.EventHandler(this.ToggleTraceDataPersistanceState);
            // 
            // toolStripTrace
            // 
            resources.ApplyResources(this.toolStripTrace, "toolStripTrace");
            this.toolStripTrace.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTrace.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.zoomIn,
            this.zoomOut,
            this.zoomArea,
            this.autoScale,
            this.pan,
            this.toolStripSeparator6,
            this.cursor,
            this.legend,
            this.switchFFT,
            this.deleteAllTrace});
            this.toolStripTrace.Name = "toolStripTrace";
            this.toolStripTrace.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // zoomIn
            // 
            this.zoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomIn.Image = global::ScopePanel.Properties.Resources.zoom_in;
            resources.ApplyResources(this.zoomIn, "zoomIn");
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.Click += new System.EventHandler(this.zoomIn_Click);
            // 
            // zoomOut
            // 
            this.zoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.zoomOut, "zoomOut");
            this.zoomOut.Image = global::ScopePanel.Properties.Resources.zoom_out;
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            // 
            // zoomArea
            // 
            this.zoomArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomArea.Image = global::ScopePanel.Properties.Resources.zoom_area;
            resources.ApplyResources(this.zoomArea, "zoomArea");
            this.zoomArea.Name = "zoomArea";
            this.zoomArea.CheckedChanged += new System.EventHandler(this.zoomArea_CheckedChanged);
            this.zoomArea.Click += new System.EventHandler(this.zoomArea_Click);
            // 
            // autoScale
            // 
            this.autoScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.autoScale.Image = global::ScopePanel.Properties.Resources.AutoScale;
            resources.ApplyResources(this.autoScale, "autoScale");
            this.autoScale.Name = "autoScale";
            this.autoScale.Click += new System.EventHandler(this.autoScale_Click);
            // 
            // pan
            // 
            this.pan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pan.Image = global::ScopePanel.Properties.Resources.pan;
            resources.ApplyResources(this.pan, "pan");
            this.pan.Name = "pan";
            this.pan.CheckedChanged += new System.EventHandler(this.pan_CheckedChanged);
            this.pan.Click += new System.EventHandler(this.pan_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // cursor
            // 
            this.cursor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cursor.Image = global::ScopePanel.Properties.Resources.cursors;
            resources.ApplyResources(this.cursor, "cursor");
            this.cursor.Name = "cursor";
            this.cursor.CheckedChanged += new System.EventHandler(this.cursor_CheckedChanged);
            this.cursor.Click += new System.EventHandler(this.cursor_Click);
            // 
            // legend
            // 
            this.legend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.legend.Image = global::ScopePanel.Properties.Resources.legend;
            resources.ApplyResources(this.legend, "legend");
            this.legend.Name = "legend";
            this.legend.CheckedChanged += new System.EventHandler(this.legend_CheckedChanged);
            this.legend.Click += new System.EventHandler(this.legend_Click);
            // 
            // switchFFT
            // 
            this.switchFFT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.switchFFT.Image = global::ScopePanel.Properties.Resources.Frequency;
            resources.ApplyResources(this.switchFFT, "switchFFT");
            this.switchFFT.Name = "switchFFT";
            this.switchFFT.Click += new System.EventHandler(this.switchFFT_Click);
            // 
            // deleteAllTrace
            // 
            this.deleteAllTrace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.deleteAllTrace, "deleteAllTrace");
            this.deleteAllTrace.Image = global::ScopePanel.Properties.Resources.DeleteAllTrace;
            this.deleteAllTrace.Name = "deleteAllTrace";
            this.deleteAllTrace.Click += new System.EventHandler(this.deleteAllTrace_Click);
            // 
            // Tools
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "Tools";
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStripScope.ResumeLayout(false);
            this.toolStripScope.PerformLayout();
            this.toolStripTrace.ResumeLayout(false);
            this.toolStripTrace.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
