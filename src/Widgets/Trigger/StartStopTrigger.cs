/*
 * Stacks a start trigger editor and a stop trigger editor in two group boxes, each built around
 * its own trigger parameter, and gives callers one surface over both. The supported type, delay
 * and filter lists are handed to both editors alike, while delay and filter values are read and
 * set for each side separately. When either editor reports a delay, filter or data change, the
 * matching handler forwards it with a Start or Stop tag unless IsLoading is set. A selection
 * handler shared by both editors keeps exactly one of them marked as selected, and SelectedTrigger
 * reports that choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GUILibraryInterfaces.Architecture;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.Controller;
using ScopeGUI.Services;
using ArchitectureLayer.Architecture;

namespace ScopePanel.Widgets.Trigger
{
    [ToolboxItem(false)]
    public sealed class StartStopTrigger : UserControl,
        IUICulture
    {
        /// <summary>
        /// to determine form is loading or not
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Parameter the start editor was built with; StartTriggerParameter replaces it and passes
        /// non-null values on to the editor.
        /// </summary>
        private TriggerParameterInfo startTriggerParameter;

        /// <summary>
        /// Parameter the stop editor was built with; StopTriggerParameter replaces it and passes
        /// non-null values on to the editor.
        /// </summary>
        private TriggerParameterInfo stopTriggerParameter;

        /// <summary>
        /// List of supported trigger delays
        /// </summary>
        private List<RateDuration> supportedTriggerDelay;

        /// <summary>
        /// List of supported trigger filters
        /// </summary>
        private List<RateDuration> supportedTriggerFilter;

        /// <summary>
        /// List of supported trigger types
        /// </summary>
        private List<EnumDataObject> supportedTriggerType;

        /// <summary>
        /// Designer container; the two editors are not added to it and are disposed as child
        /// controls instead.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Holds startTrigger and sits in the top row of tableLayoutPanel1.
        /// </summary>
        private GroupBox grpStart;

        /// <summary>
        /// Holds stopTrigger and sits in the second row of tableLayoutPanel1.
        /// </summary>
        private GroupBox grpStop;

        /// <summary>
        /// Created in the constructor rather than by the designer, because it needs the kernel and
        /// its parameter.
        /// </summary>
        private TriggerControl startTrigger;

        private TriggerControl stopTrigger;

        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Occured when the combobox delay: has a new value selected.
        /// </summary>
        public event EventHandler<TriggerDelayEventArgs>
                    TriggerDelayChanged = new EventHandler<TriggerDelayEventArgs>(delegate { });

        /// <summary>
        /// Occured when the combobox filter: has a new value selected.
        /// </summary>
        public event EventHandler<TriggerFilterEventArgs>
                    TriggerFilterChanged = new EventHandler<TriggerFilterEventArgs>(delegate { });
                    
        /// <summary>
        /// The designer part must run first so the group boxes exist before the editors are added
        /// to them. Both editors share the kernel, the attribute mapping and the parameter service,
        /// and differ only in their parameter.
        /// </summary>
        public StartStopTrigger(
            IKernel kernel,
            TriggerParameterInfo startParameter,
            TriggerParameterInfo stopParameter,
            DeviceScopeAttributeMapping scopeAttributeMapping,
            ScopeParameterManagerService parameterManagerService)
        {
            this.InitializeComponent();

            this.startTriggerParameter = startParameter;
            this.stopTriggerParameter = stopParameter;
            this.startTrigger = new TriggerControl(
                kernel,
                this.startTriggerParameter,
                scopeAttributeMapping,
                parameterManagerService);

            this.stopTrigger = new TriggerControl(
                kernel,
                this.stopTriggerParameter,
                scopeAttributeMapping,
                parameterManagerService);

            // startTrigger
            this.startTrigger.Name = "startTrigger";
            // Trigger_TriggerSelectedEvent tests the Name set just above, so renaming it breaks
            // the selection switch.
            this.startTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startTrigger.TrigView = TriggerType.PerChannel;
            // Start begins selected and stop unselected, so SelectedTrigger reports Start until
            // the user picks the stop side.
            this.startTrigger.IsSelected = true;
            this.startTrigger.DrawConditionLine = false;
            this.startTrigger.ShowConditionPanel = false;

            // stopTrigger
            this.stopTrigger.Name = "stopTrigger";
            this.stopTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stopTrigger.TrigView = TriggerType.PerChannel;
            this.stopTrigger.IsSelected = false;

            this.stopTrigger.DrawConditionLine = false;
            this.stopTrigger.ShowConditionPanel = false;

            // Define grp controls
            this.grpStart.Controls.Add(this.startTrigger);
            this.grpStop.Controls.Add(this.stopTrigger);

            // Set start trigger as selected
            this.startTrigger.IsSelected = true;

            // Initialise the ScopeAttribute control
            this.startTrigger.ScopeAttributeMapping = scopeAttributeMapping;
            this.stopTrigger.ScopeAttributeMapping = scopeAttributeMapping;

            // Add event handler on both triggers on TriggerSelectedEvent
            this.startTrigger.TriggerSelected += this.Trigger_TriggerSelectedEvent;
            // One handler serves both editors and tells them apart by Name.
            this.stopTrigger.TriggerSelected += this.Trigger_TriggerSelectedEvent;
            // Data, delay and filter changes each get one handler per side, because the forwarded
            // event has to say which side it came from.
            this.startTrigger.TriggerDataChanged += startTrigger_TriggerDataChanged;
            this.stopTrigger.TriggerDataChanged += stopTrigger_TriggerDataChanged;
            this.startTrigger.TriggerControlDelayChanged += startTrigger_TriggerControlDelayChanged;
            this.stopTrigger.TriggerControlDelayChanged += stopTrigger_TriggerControlDelayChanged;
            this.startTrigger.TriggerControlFilterChanged += startTrigger_TriggerControlFilterChanged;
            this.stopTrigger.TriggerControlFilterChanged += stopTrigger_TriggerControlFilterChanged;
        }

        private void stopTrigger_TriggerControlDelayChanged(object sender, EventArgs e)
        {
            // While loading, changes come from code filling in values, and they are not forwarded.
            if (IsLoading)
            {
                return;
            }

            // The event starts out with an empty handler, so it is raised without a null check.
            // The sender is the stop editor, and the arguments carry Stop and the editor's current
            // delay.
            this.TriggerDelayChanged(this.stopTrigger, new TriggerDelayEventArgs(StartStop.Stop, this.stopTrigger.SelectedDelay));
        }

        private void startTrigger_TriggerControlDelayChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            // Same as the stop handler, tagged Start and carrying the start editor's delay.
            this.TriggerDelayChanged(this.startTrigger, new TriggerDelayEventArgs(StartStop.Start, this.startTrigger.SelectedDelay));
        }

        private void stopTrigger_TriggerControlFilterChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            // Filter values are forwarded the same way as delays, read from the editor at the
            // moment the event fires.
            this.TriggerFilterChanged(this.stopTrigger, new TriggerFilterEventArgs(StartStop.Stop, this.stopTrigger.SelectedFilter));
        }

        private void startTrigger_TriggerControlFilterChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            this.TriggerFilterChanged(this.startTrigger, new TriggerFilterEventArgs(StartStop.Start, this.startTrigger.SelectedFilter));
        }

        /// <summary>Sets the list of supported triggertypes</summary>
        public List<EnumDataObject> SupportedTriggerType
        {
            get
            {
                return this.supportedTriggerType;
            }

            set
            {
                // The same list instance goes to both editors, so the start and stop sides always
                // offer the same choices.
                this.supportedTriggerType = value;
                this.startTrigger.SupportedTriggerTypes = this.supportedTriggerType;
                this.stopTrigger.SupportedTriggerTypes = this.supportedTriggerType;
            }
        }

        public List<RateDuration> SupportedTriggerFilter
        {
            get
            {
                return this.supportedTriggerFilter;
            }

            set
            {
                this.supportedTriggerFilter = value;
                this.startTrigger.SupportedTriggerFilter = this.supportedTriggerFilter;
                this.stopTrigger.SupportedTriggerFilter = this.supportedTriggerFilter;
            }
        }

        public List<RateDuration> SupportedTriggerDelay
        {
            get
            {
                return this.supportedTriggerDelay;
            }

            set
            {
                this.supportedTriggerDelay = value;
                this.startTrigger.SupportedTriggerDelay = this.supportedTriggerDelay;
                this.stopTrigger.SupportedTriggerDelay = this.supportedTriggerDelay;
            }
        }

        /// <summary>
        /// Gives callers the editor itself, for settings this control doesn't pass through.
        /// </summary>
        public TriggerControl StartTriggerControl
        {
            get
            {
                return this.startTrigger;
            }
        }

        public TriggerControl StopTriggerControl
        {
            get
            {
                return this.stopTrigger;
            }
        }

        /// <summary>Sets the Start Trigger Parameter</summary>
        public TriggerParameterInfo StartTriggerParameter
        {
            set
            {
                this.startTriggerParameter = value;
                // A null value is stored, but the editor keeps the parameter it had, so the getter
                // can return null while the editor still holds the old parameter.
                if (null != this.startTriggerParameter)
                {
                    this.startTrigger.TriggerParameter = this.startTriggerParameter;
                }
            }

            get
            {
                return this.startTriggerParameter;
            }
        }

        /// <summary>Sets the Stop Trigger Parameter</summary>
        public TriggerParameterInfo StopTriggerParameter
        {
            set
            {
                this.stopTriggerParameter = value;
                if (null != this.stopTriggerParameter)
                {
                    this.stopTrigger.TriggerParameter = this.stopTriggerParameter;
                    // Unlike the start side, the stop editor's view is reset to per-channel after
                    // each new parameter.
                    this.stopTrigger.TrigView = TriggerType.PerChannel;
                }
            }

            get
            {
                return this.stopTriggerParameter;
            }
        }

        /// <summary>Sets the IsLoading</summary>
        public bool IsLoading
        {
            set
            {
                // Pushed to both editors, and the forwarding handlers here check this same flag,
                // so one assignment silences forwarding at both levels.
                this.isLoading = value;
                this.startTrigger.IsLoading = this.isLoading;
                this.stopTrigger.IsLoading = this.isLoading;
            }

            get
            {
                return this.isLoading;
            }
        }

        /// <summary>Get the Selected Trigger Type</summary>
        public StartStop SelectedTrigger
        {
            get
            {
                // Only the start editor is asked; if it isn't selected the answer is Stop, even
                // when neither editor is selected.
                if (this.startTrigger.IsSelected)
                {
                    return StartStop.Start;
                }

                return StartStop.Stop;
            }
        }

        public double SelectedStopDelay
        {
            get
            {
                // Reads straight from the stop editor and falls back to 0 when there is none.
                if (this.stopTrigger == null)
                {
                    return 0;
                }

                return this.stopTrigger.SelectedDelay;
            }

            set
            {
                this.stopTrigger.SelectedDelay = value;
            }
        }

        public double SelectedStartFilter
        {
            get
            {
                if (this.startTrigger == null)
                {
                    return 0;
                }

                return this.startTrigger.SelectedFilter;
            }

            set
            {
                this.startTrigger.SelectedFilter = value;
            }
        }

        public double SelectedStopFilter
        {
            get
            {
                if (this.stopTrigger == null)
                {
                    return 0;
                }

                return this.stopTrigger.SelectedFilter;
            }

            set
            {
                this.stopTrigger.SelectedFilter = value;
            }
        }

        public double SelectedStartDelay
        {
            get
            {
                if (this.startTrigger == null)
                {
                    return 0;
                }

                return this.startTrigger.SelectedDelay;
            }

            set
            {
                this.startTrigger.SelectedDelay = value;
            }
        }

        /// <summary>
        /// Unlike the delay and filter events, this one has no default handler, so raising it needs
        /// a null check.
        /// </summary>
        public event EventHandler<TriggerInfoUpdatedEventArgs>
                    TriggerDataChanged;

        private void stopTrigger_TriggerDataChanged(object sender,
            TriggerInfoUpdatedEventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            if (this.TriggerDataChanged != null)
            {
                // The editor's own argument object is tagged and passed on with this control as
                // sender, so a change from the stop editor reaches subscribers with Type set to
                // Stop.
                e.Type = StartStop.Stop;
                this.TriggerDataChanged(this, e);
            }
        }

        private void startTrigger_TriggerDataChanged(object sender,
            TriggerInfoUpdatedEventArgs e)
        {

            if (IsLoading)
            {
                return;
            }

            if (this.TriggerDataChanged != null)
            {
                // Same as the stop side, tagged Start.
                e.Type = StartStop.Start;
                this.TriggerDataChanged(this, e);
            }
        }

        private void Trigger_TriggerEnabled(object sender, EventArgs e)
        {
            TriggerControl triggerControl = sender as TriggerControl;

            if (triggerControl != null)
            {
                // Copies the sender's Enable onto the other editor so both sides switch together.
                // A sender whose Name is 'Start' drives the stop editor, and any other sender
                // drives the start editor.
                if (triggerControl.Name.Equals("Start"))
                {
                    this.stopTrigger.Enable = triggerControl.Enable;
                }
                else
                {
                    this.startTrigger.Enable = triggerControl.Enable;
                }
            }
        }

        private void Trigger_TriggerSelectedEvent(object sender, EventArgs e)
        {
            TriggerControl triggerControl = sender as TriggerControl;

            if (triggerControl != null)
            {
                // Whichever editor raised the event becomes selected and the other is cleared,
                // which keeps exactly one selected. Senders that aren't a TriggerControl are
                // ignored.
                if (triggerControl.Name.Equals("startTrigger"))
                {
                    this.startTrigger.IsSelected = true;
                    this.stopTrigger.IsSelected = false;
                }
                else
                {
                    this.startTrigger.IsSelected = false;
                    this.stopTrigger.IsSelected = true;
                }
            }
        }

        #region IUICulture Members

        public void ChangeUICulture(CultureInfo newCulture)
        {
            var resources =
                        new System.ComponentModel.ComponentResourceManager(this.GetType());
            // The editors sit inside group boxes inside the table, so they are reached only
            // through the recursive ChangeCulture pass.
            foreach (Control control in this.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }

                this.ChangeCulture(control, resources, newCulture);
            }

            resources.ApplyResources(this, "$this", newCulture);
        }

        private void ChangeCulture(Control parentControl,
            ComponentResourceManager resources, CultureInfo newCulture)
        {
            foreach (Control control in parentControl.Controls)
            {
                // Controls that handle culture themselves do so; for any other nested control a
                // resource failure is ignored so the pass continues.
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }
                else
                {
                    try
                    {
                        resources.ApplyResources(
                                   control, control.Name, newCulture);
                    }
                    catch
                    {
                    }
                }

                this.ChangeCulture(control, resources, newCulture);
            }
        }

        #endregion

        #region IUILayout Members

        /// <summary>
        /// Pair this with ResumeUI around a batch of changes so that layout runs once.
        /// </summary>
        public void SuspendUI()
        {
            this.SuspendLayout();
        }

        public void ResumeUI()
        {
            this.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// Each editor loads from its own parameter, start first. Any change events this raises are
        /// forwarded only while IsLoading is off.
        /// </summary>
        public void LoadParameterInfo()
        {
            this.startTrigger.LoadParameterInfo();
            this.stopTrigger.LoadParameterInfo();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Row 0 of the table holds the start group box and row 1 the stop group box; sizes and
        /// texts come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(StartStopTrigger));
            this.grpStart = new System.Windows.Forms.GroupBox();
            this.grpStop = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // grpStart
            resources.ApplyResources(this.grpStart, "grpStart");
            this.grpStart.Name = "grpStart";
            this.grpStart.TabStop = false;

            // grpStop
            resources.ApplyResources(this.grpStop, "grpStop");
            this.grpStop.Name = "grpStop";
            this.grpStop.TabStop = false;

            // tableLayoutPanel1
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.grpStart, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpStop, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";

            // StartStopTrigger
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "StartStopTrigger";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
