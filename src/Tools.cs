/*
 * Hosts two tool strips of scope actions and forwards each click to the ScopePanel container or to
 * its TraceWidget.ScopeControl. A click on a toggle button flips the button's Checked state first
 * and then passes the new value on, so the button and the panel stay in step. Public properties
 * expose each item's Enabled or Checked flag so the host can gray out actions or set the shown
 * state from outside. The slow and fast scope menu items are not acted on here; their Click and
 * CheckedChanged are re-raised as public events for the host to handle. ScopePanel must be
 * assigned before the user clicks anything, since most handlers use it without a null check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScopePanel
{
    [ToolboxItem(false)]
    public partial class Tools : UserControl
    {
        /// <summary>
        /// InitializeComponent builds both strips and wires every handler below; channel, trigger
        /// and settings start checked, while capture and the trace-view toggles start unchecked.
        /// </summary>
        public Tools()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the host after construction; if it is still null, any click that reaches it
        /// throws NullReferenceException.
        /// </summary>
        public ScopePanelContainer ScopePanel { get; set; }

        /// <summary>
        /// Like the other Enabled properties, this passes straight through to one tool strip item,
        /// so the host can enable or disable a single action without reaching into the strips.
        /// </summary>
        public bool ExportEnabled
        {
            get { return export.Enabled; }
            set { export.Enabled = value; }
        }

        public bool ImportEnabled
        {
            get { return import.Enabled; }
            set { import.Enabled = value; }
        }

        public bool SaveConfigEnabled
        {
            get { return saveConfig.Enabled; }
            set { saveConfig.Enabled = value; }
        }

        public bool OpenConfigEnabled
        {
            get { return openConfig.Enabled; }
            set { openConfig.Enabled = value; }
        }

        public bool SaveAllEnabled
        {
            get { return saveAll.Enabled;}
            set { saveAll.Enabled = value; }
        }

        public bool CopyTraceEnabled
        {
            get { return copyTrace.Enabled;}
            set { copyTrace.Enabled = value; }
        }

        public bool AddCommentEnabled
        {
            get { return addComment.Enabled;}
            set { addComment.Enabled = value; }
        }

        public bool FFTSettingsEnabled
        {
            get { return fftSettings.Enabled; }
            set { fftSettings.Enabled = value; }
        }

        public bool SlowScopeEnabled
        {
            get { return slowScopeToolStripMenuItem.Enabled; }
            set { slowScopeToolStripMenuItem.Enabled = value; }
        }

        public bool FastScopeEnabled
        {
            get { return fastScopeToolStripMenuItem.Enabled; }
            set { fastScopeToolStripMenuItem.Enabled = value; }
        }

        public bool CaptureEnabled
        {
            get { return capture.Enabled; }
            set { capture.Enabled = value; }
        }

        /// <summary>
        /// Setting this only changes how the button looks; ToggleWidget is called from
        /// channel_Click alone, so the host must change the widget itself when it sets this flag.
        /// </summary>
        public bool ChannelChecked
        {
            get { return channel.Checked; }
            set { channel.Checked = value; }
        }

        public bool CaptureChecked
        {
            get { return capture.Checked; }
            set { capture.Checked = value; }
        }

        public bool SettingsChecked
        {
            get { return settings.Checked; }
            set { settings.Checked = value; }
        }
       
        public bool TriggerChecked
        {
            get { return trigger.Checked; }
            set {trigger.Checked = value; }
        }

        /// <summary>
        /// Setting Checked here raises the menu item's CheckedChanged when the value actually
        /// changes, and that is re-raised as SlowScopeCheckedChangedEvent; the same holds for
        /// FastScopeChecked.
        /// </summary>
        public bool SlowScopeChecked
        {
            get { return slowScopeToolStripMenuItem.Checked; }
            set { slowScopeToolStripMenuItem.Checked = value; }
        }

        public bool FastScopeChecked
        {
            get { return fastScopeToolStripMenuItem.Checked;}
            set { fastScopeToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// The flag is flipped before ToggleWidget so the panel gets the new state; for example,
        /// checked true becomes false and the channel widget is asked to hide. The trigger,
        /// settings and capture handlers follow the same pattern.
        /// </summary>
        private void channel_Click(object sender, EventArgs e)
        {
            channel.Checked = !channel.Checked;
            ScopePanel.ToggleWidget(ScopeGUI.WidgetType.ChannelWidgetType, channel.Checked);
        }

        private void trigger_Click(object sender, EventArgs e)
        {
            trigger.Checked = !trigger.Checked;
            ScopePanel.ToggleWidget(ScopeGUI.WidgetType.TriggerWidgetType, trigger.Checked);
        }

        private void settings_Click(object sender, EventArgs e)
        {
            settings.Checked = !settings.Checked;
            ScopePanel.ToggleWidget(ScopeGUI.WidgetType.SettingsWidgetType, settings.Checked);
        }

        private void capture_Click(object sender, EventArgs e)
        {
            capture.Checked = !capture.Checked;
            ScopePanel.ToggleWidget(ScopeGUI.WidgetType.CaptureDataWidgetType, capture.Checked);
        }

        /// <summary>
        /// Disabling the whole user control grays out both strips while the synchronous call runs,
        /// so no second action can start; if ImportScopeTrace throws, the re-enable line is skipped
        /// and the control stays disabled. Export, the config handlers and saveAll behave the same
        /// way.
        /// </summary>
        private void import_Click(object sender, EventArgs e)
        {
            Enabled = false;
            ScopePanel.ImportScopeTrace();
            Enabled = true;
        }

        private void export_Click(object sender, EventArgs e)
        {
            Enabled = false;
            ScopePanel.ExportScopeTrace();
            Enabled = true;
        }

        private void saveConfig_Click(object sender, EventArgs e)
        {
            Enabled = false;
            ScopePanel.SaveScopeConfiguration();
            Enabled = true;
        }

        private void openConfig_Click(object sender, EventArgs e)
        {
            Enabled = false;
            ScopePanel.OpenScopeConfiguration();
            Enabled = true;
        }

        private void saveAll_Click(object sender, EventArgs e)
        {
            Enabled = false;
            ScopePanel.SaveAll();
            Enabled = true;
        }
 
        /// <summary>
        /// The event is raised only when someone has subscribed; with no subscribers a click does
        /// nothing, and the item's checked state is left to the host.
        /// </summary>
        private void slowScopeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SlowScopeClickEvent != null)
                SlowScopeClickEvent(sender, e);
        }

        private void fastScopeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FastScopeClickEvent != null)
                FastScopeClickEvent(sender, e);
        }

        /// <summary>
        /// Forwarded directly, without disabling the control around the call.
        /// </summary>
        private void addComment_Click(object sender, EventArgs e)
        {
            ScopePanel.AddTraceComment();
        }

        private void copyTrace_Click(object sender, EventArgs e)
        {
            Enabled = true;
            ScopePanel.SaveCopyTraceImage();
            Enabled = true;
        }

        private void fftSettings_Click(object sender, EventArgs e)
        {
            Enabled = true;
            ScopePanel.GetFftConfiguration();
            Enabled = true;
        }

        private void slowScopeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (SlowScopeCheckedChangedEvent != null)
                SlowScopeCheckedChangedEvent(sender, e);
        }

        private void fastScopeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (FastScopeCheckedChangedEvent != null)
                FastScopeCheckedChangedEvent(sender, e);
        }

        /// <summary>
        /// Handlers receive the original sender, which is the menu item, together with its
        /// EventArgs, so subscribers can read the item's Checked value.
        /// </summary>
        public event EventHandler<EventArgs> SlowScopeCheckedChangedEvent;
        public event EventHandler<EventArgs> FastScopeCheckedChangedEvent;

        /// <summary>
        /// Raised on menu clicks; Checked changes arrive separately through the two events above.
        /// </summary>
        public event EventHandler<EventArgs> SlowScopeClickEvent;
        public event EventHandler<EventArgs> FastScopeClickEvent;

        public bool ZoomInEnabled
        {
            get { return zoomIn.Enabled; }
            set { zoomIn.Enabled = value; }
        }

        public bool ZoomOutEnabled
        {
            get { return zoomOut.Enabled; }
            set { zoomOut.Enabled = value; }
        }

        public bool ZoomAreaEnabled
        {
            get { return zoomArea.Enabled; }
            set { zoomArea.Enabled = value; }
        }

        public bool AutoScaleEnabled
        {
            get { return autoScale.Enabled; }
            set { autoScale.Enabled = value; }
        }

        public bool CursorEnabled
        {
            get { return cursor.Enabled; }
            set { cursor.Enabled = value; }
        }

        public bool LegendEnabled
        {
            get { return legend.Enabled; }
            set { legend.Enabled = value; }
        }

        public bool PanEnabled
        {
            get { return pan.Enabled; }
            set { pan.Enabled = value; }
        }

        public bool SwitchFftEnabled
        {
            get { return switchFFT.Enabled; }
            set { switchFFT.Enabled = value; }
        }

        public bool DeleteAllTraceEnabled
        {
            get { return deleteAllTrace.Enabled; }
            set { deleteAllTrace.Enabled = value; }
        }

        /// <summary>
        /// Setting this raises zoomArea_CheckedChanged whenever the value changes, which copies it
        /// into ScopeControl.ZoomAreaChecked, so setting it from outside also updates the scope
        /// control; PanChecked and LegendChecked reach the scope control the same way.
        /// </summary>
        public bool ZoomAreaChecked
        {
            get { return zoomArea.Checked; }
            set { zoomArea.Checked = value; }
        }

        public bool CursorChecked
        {
            get { return cursor.Checked; }
            set { cursor.Checked = value; }
        }

        public bool LegendChecked
        {
            get { return legend.Checked; }
            set { legend.Checked = value; }
        }

        public bool PanChecked
        {
            get { return pan.Checked; }
            set { pan.Checked = value; }
        }

        public bool SwitchFftChecked
        {
            get { return switchFFT.Checked; }
            set { switchFFT.Checked = value; }
        }

        /// <summary>
        /// Forwarded as is; this control keeps no zoom state. Zoom out and auto scale are forwarded
        /// the same way.
        /// </summary>
        private void zoomIn_Click(object sender, EventArgs e)
        {
            ScopePanel.TraceWidget.ScopeControl.ZoomIn();
        }

        private void zoomOut_Click(object sender, EventArgs e)
        {
            ScopePanel.TraceWidget.ScopeControl.ZoomOut();
        }

        /// <summary>
        /// Flipping Checked first fires zoomArea_CheckedChanged, so ScopeControl.ZoomAreaChecked
        /// already holds the new value when ZoomArea() runs.
        /// </summary>
        private void zoomArea_Click(object sender, EventArgs e)
        {
            zoomArea.Checked = !zoomArea.Checked;
            ScopePanel.TraceWidget.ScopeControl.ZoomArea();
        }

        private void autoScale_Click(object sender, EventArgs e)
        {
            ScopePanel.TraceWidget.ScopeControl.AutoScale();
        }

        /// <summary>
        /// The toggle fires pan_CheckedChanged, which sets ScopeControl.PanChecked; Pan then
        /// receives that same value.
        /// </summary>
        private void pan_Click(object sender, EventArgs e)
        {
            pan.Checked = !pan.Checked;
            ScopePanel.TraceWidget.ScopeControl.Pan(pan.Checked);
        }

        /// <summary>
        /// Cursor visibility is passed only as the argument to ShowCursors, because
        /// cursor_CheckedChanged pushes nothing to the scope control.
        /// </summary>
        private void cursor_Click(object sender, EventArgs e)
        {
            cursor.Checked = !cursor.Checked;
            ScopePanel.TraceWidget.ScopeControl.ShowCursors(cursor.Checked);
        }

        /// <summary>
        /// The toggle first sets ScopeControl.ShowLegendChecked through legend_CheckedChanged, then
        /// ShowLegend is called with the same value.
        /// </summary>
        private void legend_Click(object sender, EventArgs e)
        {
            legend.Checked = !legend.Checked;
            ScopePanel.TraceWidget.ScopeControl.ShowLegend(legend.Checked);
        }

        /// <summary>
        /// The button's checked state is flipped before SwitchFFT is called, and the panel is given
        /// a value computed from that new state.
        /// </summary>
        private void switchFFT_Click(object sender, EventArgs e)
        {
            Enabled = true;
            switchFFT.Checked = !switchFFT.Checked;
            ScopePanel.SwitchFFT(!switchFFT.Checked);
            Enabled = true;
        }

        /// <summary>
        /// Forwarded directly; the host decides whether this is available through
        /// DeleteAllTraceEnabled.
        /// </summary>
        private void deleteAllTrace_Click(object sender, EventArgs e)
        {
            ScopePanel.DeleteAllTraces();
        }


        /// <summary>
        /// Runs both for clicks and for the PanChecked setter, so it is the single place that keeps
        /// ScopeControl.PanChecked equal to the button.
        /// </summary>
        private void pan_CheckedChanged(object sender, EventArgs e)
        {
            ScopePanel.TraceWidget.ScopeControl.PanChecked = pan.Checked;
        }

        /// <summary>
        /// Also runs when LegendChecked is set from outside, keeping ScopeControl.ShowLegendChecked
        /// in step with the button.
        /// </summary>
        private void legend_CheckedChanged(object sender, EventArgs e)
        {
            ScopePanel.TraceWidget.ScopeControl.ShowLegendChecked = legend.Checked;
        }

        /// <summary>
        /// Also runs when ZoomAreaChecked is set from outside, keeping ScopeControl.ZoomAreaChecked
        /// in step with the button.
        /// </summary>
        private void zoomArea_CheckedChanged(object sender, EventArgs e)
        {
            ScopePanel.TraceWidget.ScopeControl.ZoomAreaChecked = zoomArea.Checked;
        }

        private void cursor_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method toggles the save trace data state
        /// </summary>
        /// <param name="sender">checkbox toolstrip object</param>
        /// <param name="e">EventArgs object</param>
        private void ToggleTraceDataPersistanceState(object sender, EventArgs e)
        {
            //This method toggles the state held in the object that can determine
            //if trace data should be persisted during capture
            ScopePanel.SetTraceDataPersistanceState(tsCBPersistTraceData.Checked);
        }

        /// <summary>
        /// Sets the visibility of the Tool bar control
        /// </summary>
        /// <param name="isVisible">True if visible else False</param>
        public void SetToolBarButtonVisibility(bool isVisible)
        {
            // Only the persist-trace-data check box is shown or hidden; every other tool strip
            // item keeps its visibility.
            tsCBPersistTraceData.Visible = isVisible;
        }

        /// <summary>
        /// Sets the state of the check box in the toolbar
        /// for saving the trace data
        /// </summary>
        /// <param name="state">boolean value which is true if the state is checked else false</param>
        public void InitializeTraceDataPersistedToolBarItem(bool state)
        {
            // Sets the check box so it shows the stored persistence state; the ScopePanel value is
            // changed by ToggleTraceDataPersistanceState, which handles the check box's
            // CheckedChanged.
            tsCBPersistTraceData.Checked = state;
        }
    }
}
