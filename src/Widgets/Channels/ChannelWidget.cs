/*
 * Shows the scope's channels as a column of ChannelRowControl rows plus a collapsible Sampling
 * section with display mode, rate, duration and preset combos, and reports changes to the
 * ChannelController set through Presenter. LoadData rebuilds rows and combos under the loading
 * flag, which mutes the combo handlers, then pushes the final selections itself. A user pick first
 * sets one of three flags in a SelectionChangeCommitted handler; the SelectedValueChanged handlers
 * use that flag to pull matching values into the other combos. Rows, channelRowControls,
 * channelCount and the colour pool change together; Presenter and ColorManager must be set before
 * data loads.
 */
namespace ScopePanel.Widgets.Channels
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ScopeGUI;
    using ScopePanel.CommonControls;
    using ScopePanel.Properties;
    using Syncfusion.Drawing;
    using Syncfusion.Windows.Forms.Tools;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using GUILibraryInterfaces.Architecture;
    using ScopeGUI.Architecture.Commands;
    using ScopeGUI.Architecture.ScopeModel;
    using ScopeGUI.Controller;
    using ScopeGUI.IView;
    using ScopeGUI.ScopeData;
    using ScopeGUI.Services;
    using ComboBox = ScopePanel.CommonControls.ComboBox;

    [ToolboxItem(false)]
    public sealed class ChannelWidget : WidgetBase, IChannelView, IUICulture
    {
        /// <summary>
        /// Lets LoadData call itself again on the UI thread through Invoke.
        /// </summary>
        private delegate void InvokeLoadData(ChannelData channelData, IScopeConfiguration iScopeConfiguration);
        /// <summary>
        /// Number of rows in the workspace: raised by AddParameter and lowered by each removal
        /// path. Compared with maxChannelsAllowed to enable Add and to bound how many parameters
        /// the selection dialog may return.
        /// </summary>
        private int channelCount;
        /// <summary>
        /// Indica el maximo de canales que se va a permitir tomar
        /// </summary>
        public int maxChannelsAllowed;
        /// <summary>
        /// Receives every change the widget makes; most methods dereference it, so it must be set
        /// through Presenter before LoadData runs or any button is used.
        /// </summary>
        private ChannelController presenter;
        /// <summary>
        /// Shared pool of trace colours: a row's colour is marked used while the row exists and
        /// unused when the row is removed or its colour replaced.
        /// </summary>
        private TraceColorManager colorManager;
        /// <summary>
        /// Indicates if information is being loaded into the widget.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Indicates if the user changed preset rate value.
        /// </summary>
        private bool presetLevelChanged;
        /// <summary>
        /// Indicates if the user changed the duration value.
        /// </summary>
        private bool durationChanged;
        /// <summary>
        /// Indicates if the user changed the rate value.
        /// </summary>
        private bool rateChanged;
        /// <summary>
        /// Holds the button tooltips set by SetLanguage; created in the constructor and released in
        /// Dispose.
        /// </summary>
        private readonly ToolTip toolTip;
        /// <summary>
        /// Lists available combionations of rate and duration.
        /// </summary>
        private IList<Rdc> rdcList;
        /// <summary>
        /// Indicates the status of the scope.
        /// </summary>
        private ScopeStates scopesStatusManagement;
        /// <summary>
        /// Indicantes if the user can modify the selected traces or not.
        /// </summary>
        private bool keepTraceActive;
        /// <summary>
        /// Current configuration of the Scope.
        /// </summary>
        private IScopeConfiguration scopeConfiguration;
        /// <summary>
        /// Dialog to select the trace color.
        /// </summary>
        private ColorDialog colorDlg;

        private IContainer components;
        private Panel panelChannel;
        private GradientLabel lblSampling;
        /// <summary>
        /// Body of the Sampling section; hidden at start and shown or hidden by clicks on
        /// lblSampling.
        /// </summary>
        private Panel pnlSampling;
        private GradientLabel lblDisplayMode;
        private GradientLabel lblSamplingRateLevel;
        private GradientLabel lblSamplingRate;
        private GradientLabel lblSamplingDuration;
        /// <summary>
        /// Rate and duration combos are bound to RateDuration lists in LoadData and read back
        /// through SelectedItem.
        /// </summary>
        private ComboBox cmbSamplingRate;
        /// <summary>
        /// Holds the designer's fixed items; its selected index is cast to TraceDisplayType, so the
        /// item order must follow that enum.
        /// </summary>
        private ComboBox cmbDisplayMode;
        private ComboBox cmbSamplingRateLevel;
        private ComboBox cmbSamplingDuration;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelWidget(ArchitectureLayer.Architecture.IKernel kernel) : base(kernel)
        {
            // Runs after the base constructor has built the frame, because the designer code
            // styles and places the base's buttons and panels.
            InitializeComponent();
            flpWorkspace.FlowDirection = FlowDirection.TopDown;
            flpWorkspace.WrapContents = false;
            // The workspace does not scroll itself; the base's container scrolls while the
            // workspace grows to its rows' height.
            flpWorkspace.AutoScroll = false;
            flpWorkspace.Dock = DockStyle.Top;

            lblSampling.Image = Resources.open_sampling;
            // Starts collapsed: only the Sampling header's height is reserved, and the workspace
            // container docks to the top instead of filling the frame.
            pnlWidgetSpecificControls.Height = lblSampling.Height;
            pnlSampling.Visible = false;
            pnlflpWorkspaceContainer.Dock = DockStyle.Top;

            toolTip = new ToolTip();
            // SetLanguage needs the tooltip, so it is created first. With no rows and
            // maxChannelsAllowed still 0, UpdateButtonStatus disables Add, Edit and Delete (0 < 0
            // is false) until LoadData sets the limit.
            SetLanguage();
            UpdateButtonStatus();

            //Add the event handler for value changed let finally add the items
            cmbSamplingDuration.SelectedValueChanged += cmbSamplingDuration_SelectedValueChanged;
            // Attached only after InitializeComponent, so the designer's setup of these combos
            // raises none of these handlers, whose presenter calls would find no presenter yet.
            cmbSamplingRate.SelectedValueChanged += cmbSamplingRate_SelectedValueChanged;
            cmbSamplingRateLevel.SelectedValueChanged += cmbSamplingRateLevel_SelectedValueChanged;
            cmbDisplayMode.SelectedValueChanged += cmbDisplayMode_SelectedValueChanged;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Keeps a closed Sampling section at just its header's height once the widget loads.
            if (!pnlSampling.Visible)
            {
                pnlWidgetSpecificControls.Height = lblSampling.Height;
            }
        }

        /// <summary>
        /// Called from the constructor and from ChangeUICulture; the strings come from Resources
        /// for the current UI culture.
        /// </summary>
        internal void SetLanguage()
        {
            this.TitleText = Resources.Title_Channels;
            this.toolTip.SetToolTip(this.btnAdd, Resources.Tooltip_Command_Channel_Add);
            this.toolTip.SetToolTip(this.btnDelete, Resources.Tooltip_Command_Channel_Remove);
            this.toolTip.SetToolTip(this.btnEdit, Resources.Tooltip_Command_Channel_Edit);
            this.toolTip.SetToolTip(this.btnHelp, Resources.Tooltip_Command_Channel_Help);
            this.toolTip.SetToolTip(this.btnCloseWindow, Resources.Tooltip_Command_Widget_Close);
        }

        public void LoadData(ChannelData channelData, IScopeConfiguration iScopeConfiguration)
        {
            // Invoke waits until the UI thread has run the call, so the caller goes on only after
            // the widget is filled.
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeLoadData(LoadData), new object[] { channelData, iScopeConfiguration });
                return;
            }
            double selectedDurationValue;
            double selectedRateValue;
            // While loading is true the rate, duration and preset handlers return at once; the
            // presenter gets the final selections explicitly at the end. The display-mode handler
            // does not check this flag.
            this.loading = true;
            this.scopeConfiguration = iScopeConfiguration;
            // Removes the old rows and frees their colours before the new ones are added.
            ClearHMI();
            bool anyChannelEnabled = false;
            this.maxChannelsAllowed = channelData.ScopeMaxParameters;

            //Add  new Items to the Duration and Data Rate comboboxs
            this.cmbSamplingDuration.DataSource = null;
            // Clearing DataSource before rebinding drops the old binding; each combo gets its own
            // List copy of the supported values.
            this.cmbSamplingDuration.DataSource = new List<RateDuration>(channelData.SupportedDurations);
            this.cmbSamplingDuration.DisplayMember = "Label";
            this.cmbSamplingDuration.ValueMember = "Value";

            this.cmbSamplingRate.DataSource = null;
            this.cmbSamplingRate.DataSource = new List<RateDuration>(channelData.SupportedRates);
            this.cmbSamplingRate.DisplayMember = "Label";
            this.cmbSamplingRate.ValueMember = "Value";

            this.cmbSamplingRateLevel.DataSource = null;
            // No ValueMember for presets: their items are read as Preset and matched by Label.
            this.cmbSamplingRateLevel.DataSource = new List<Preset>(channelData.SupportedPresetRates);
            this.cmbSamplingRateLevel.DisplayMember = "Label";

            // Rate-duration pairs that the rate and duration handlers search for a partner value.
            this.rdcList = channelData.SupportedRdc;

            if (this.cmbDisplayMode.Items.Count > 0)
            {
                // Resets the display mode to the first item; since its handler ignores loading, a
                // change here reaches the presenter at once.
                this.cmbDisplayMode.SelectedIndex = 0;
            }
            // Only channels with parameter info become rows. An empty colour is replaced by an
            // unused one, and every row's colour is marked used, so colours loaded from the
            // configuration are reserved too.
            foreach (var channelInfo in scopeConfiguration.ActiveScope.Channels)
            {
               if (channelInfo.ChannelParamInfo != null)
                {
                    anyChannelEnabled = anyChannelEnabled || channelInfo.ChannelParamInfo.ChannelEnabled;
                    Color color = channelInfo.ChannelParamInfo.ChannelColor;
                    if (color.IsEmpty)
                    {
                        channelInfo.ChannelParamInfo.ChannelColor = this.colorManager.GetUnUsedColor();
                    }
                    this.colorManager.SetColorAsUsed(channelInfo.ChannelParamInfo.ChannelColor);
                    AddParameter(channelInfo.ChannelParamInfo);
                    this.presenter.AddChannelInfoToTrace(channelInfo);
                }
            }

            // If no loaded channel is enabled, the first row is enabled; with no rows nothing
            // happens. The cast expects only ChannelRowControl items in the workspace.
            if (!anyChannelEnabled)
            {
                foreach (Control item in flpWorkspace.Controls)
                {
                    ((ChannelRowControl)item).ChannelEnabled = true;
                    break;
                }
            }

            // Sets the selected durartion combobox
            selectedDurationValue = scopeConfiguration.ActiveScope.Sampling.Duration;
            // Selects the item whose Value equals the configured duration exactly; with no match
            // the selection left by the binding stays.
            foreach (var item in this.cmbSamplingDuration.Items)
            {
                RateDuration comboBoxItem = item as RateDuration;
                if (comboBoxItem != null && comboBoxItem.Value == selectedDurationValue)
                {
                    this.cmbSamplingDuration.SelectedItem = comboBoxItem;
                    break;
                }
            }

            //Sets the selected data rate
            selectedRateValue = scopeConfiguration.ActiveScope.Sampling.Rate;
            foreach (var item in this.cmbSamplingRate.Items)
            {
                RateDuration comboBoxItem = item as RateDuration;
                if (comboBoxItem != null && comboBoxItem.Value == selectedRateValue)
                {
                    this.cmbSamplingRate.SelectedItem = comboBoxItem;
                    break;
                }
            }

            //Sets the selectd preset, if exist otherwise.
            if (!string.IsNullOrEmpty(scopeConfiguration.ActiveScope.Sampling.PresetRate))
            {
                // A preset is chosen by exact Label match, and only when the configuration names
                // one.
                string selectedPreset = scopeConfiguration.ActiveScope.Sampling.PresetRate;
                foreach (var item in this.cmbSamplingRateLevel.Items)
                {
                    Preset comboBoxItem = item as Preset;
                    if (comboBoxItem != null && comboBoxItem.Label.Equals(selectedPreset))
                    {
                        cmbSamplingRateLevel.SelectedItem = item;
                        break;
                    }
                }
            }

            // Set sampling duration
            if (SelectedSamplingDuration != null)
            {
                // The duration, rate and level are pushed to the presenter here because the
                // handlers were muted; the level may be null when no preset is selected.
                presenter.SetSamplingDuration((double)this.SelectedSamplingDuration);
            }

            // sets sampling rate
            if (this.SelectedSamplingRate != null)
            {
                presenter.SetSamplingRate((double)this.SelectedSamplingRate);
            }

            // Set preset level
            presenter.SetSamplingLevel(this.SelectedSamplingLevel);
            this.UpdateButtonStatus();
            this.loading = false;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            this.Invalidate();
            base.OnSizeChanged(e);

            // Rows are fitted to the workspace's client width less 6 pixels, e.g. 370 gives
            // 364-pixel rows. The base class also calls this when the workspace's size changes.
            int width = flpWorkspace.ClientSize.Width - 6;
            foreach (Control control in flpWorkspace.Controls)
            {
                control.Width = width;
            }
        }

        /// <summary>
        /// The height that an open Sampling section adds to the widget; 0 while it is closed.
        /// </summary>
        internal int SamplingHeight
        {
            get { return pnlSampling.Visible ? pnlSampling.Height : 0; }
        }

        private void LblSampling_Click(object sender, EventArgs e)
        {
            // pnlWidgetSpecificControls sits in pnlParent inside this widget, so widget is this
            // control; the loop walks the tab order of its container for the next visible
            // WidgetBase.
            Control widget = pnlWidgetSpecificControls.Parent.Parent;
            Control nextWidget = null;
            Control c = widget.Parent.GetNextControl(widget, true);
            while (c != null)
            {
                if (c is WidgetBase && ((WidgetBase)c).IsVisible)
                {
                    nextWidget = c;
                    break;
                }
                c = c.Parent.GetNextControl(c, true);
            }

            if (this.pnlSampling.Visible)
            {
                this.lblSampling.Image = Resources.open_sampling;
                this.pnlSampling.Visible = false;

                this.panelChannel.Refresh();
                // The widget's height changes by the section's height only when a visible widget
                // follows it.
                if (nextWidget is WidgetBase)
                {
                    widget.Height -= pnlSampling.Height;
                }                
            }
            else
            {
                this.lblSampling.Image = Resources.close_sampling;
                pnlSampling.Visible = true;
                // AutoSize lets the bottom panel grow to hold the shown section.
                this.pnlWidgetSpecificControls.AutoSize = true;
                this.panelChannel.Refresh();
                if (nextWidget is WidgetBase)
                {
                    widget.Height += pnlSampling.Height;
                }                
            }
        }

        private double? SelectedSamplingDuration
        {
            get
            {
                RateDuration item;
                double? selectedDuration = default(double?);

                if (this.cmbSamplingDuration.Items.Count > 0)
                {
                    item = this.cmbSamplingDuration.SelectedItem as RateDuration;
                    if (item != null)
                    {
                        // A positive item value wins, else a positive configured duration, else
                        // the item value itself; e.g. an item of 0 with a configured 2.5 gives
                        // 2.5. Null when the combo is empty or nothing is selected.
                        selectedDuration = item.Value > 0 ? item.Value : scopeConfiguration.ActiveScope.Sampling.Duration > 0 ? scopeConfiguration.ActiveScope.Sampling.Duration : item.Value;
                    }
                }

                return selectedDuration;
            }
        }
        public double GetSelectedSamplingDuration()
        {
            // Casting a null nullable throws InvalidOperationException, so a duration must be
            // selected before this is called.
            return (double)this.SelectedSamplingDuration;
        }

        private double? SelectedSamplingRate
        {
            get
            {
                double? selectedRate = default(double?);
                if (this.cmbSamplingRate.Items.Count > 0)
                {
                    RateDuration item = this.cmbSamplingRate.SelectedItem as RateDuration;
                    if (item != null)
                    {
                        // Unlike the duration, the rate has no fallback to the configuration.
                        selectedRate = item.Value;
                    }
                }
                return selectedRate;
            }
        }

        private string SelectedSamplingLevel
        {
            get
            {
                string selectedLevel = null;
                if (this.cmbSamplingRateLevel.Items.Count > 0)
                {
                    Preset item = this.cmbSamplingRateLevel.SelectedItem as Preset;
                    if (item != null)
                    {
                        string label = item.Label;
                        if (label != null)
                        {
                            selectedLevel = label;
                        }
                    }
                }
                // Null when the combo is empty, nothing is selected or the preset has no label.
                return selectedLevel;
            }
        }

        private void cmbDisplayMode_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.cmbDisplayMode.SelectedIndex != -1)
                {
                    // Exceptions raised here are discarded, leaving the combo at its new index.
                    this.presenter.SetTraceDisplayMode((TraceDisplayType)this.cmbDisplayMode.SelectedIndex);
                }
            }
            catch (Exception)
            {
            }
        }

        private void cmbSamplingRateLevel_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!this.loading)
            {

                Preset item = this.cmbSamplingRateLevel.SelectedItem as Preset;

                if (item == null)
                {
                    return;
                }
                // Acts only after the user committed a preset; preset selections made by the rate
                // and duration handlers stop here because they leave presetLevelChanged false.
                if (!presetLevelChanged)
                {
                    return;
                }
                //the user changed the value using mouse or arrow keys, then PresetLevelChanged was activated
                //we have to change rate and duration values.
                foreach (RateDuration currentRate in this.cmbSamplingRate.Items)
                {
                    if (currentRate.Value == item.Rate)
                    {
                        // Selecting the preset's rate and duration fires their handlers, which
                        // send the values to the presenter but, with presetLevelChanged set,
                        // neither search rdcList nor reselect a preset.
                        this.cmbSamplingRate.SelectedItem = currentRate;
                        break;
                    }
                }
                foreach (RateDuration currentDuration in this.cmbSamplingDuration.Items)
                {
                    if (currentDuration.Value == item.Duration)
                    {
                        this.cmbSamplingDuration.SelectedItem = currentDuration;
                        break;
                    }
                }

                // The level is sent first, then the duration and rate the combos now show.
                string selectedLevel = item.Label;
                presenter.SetSamplingLevel(selectedLevel);
                if (this.SelectedSamplingDuration != null)
                {
                    presenter.SetSamplingDuration((double)this.SelectedSamplingDuration);
                }
                if (this.SelectedSamplingRate != null)
                {
                    presenter.SetSamplingRate((double)this.SelectedSamplingRate);

                }
            }
        }

        private void cmbSamplingRate_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!this.loading)
            {
                RateDuration item = this.cmbSamplingRate.SelectedItem as RateDuration;
                if (item == null)
                {
                    return;
                }

                double selectedRate = item.Value;
                // The new rate always reaches the presenter, whatever started the change.
                presenter.SetSamplingRate(selectedRate);

                // After a user rate pick, the first rdcList pair with this rate selects its
                // duration: with a pair (1000, 5), picking 1000 selects 5. That runs the duration
                // handler, which sends 5 but, with durationChanged false, does not search back.
                if (!this.presetLevelChanged & this.rateChanged)
                {
                    bool finish = false;
                    foreach (Rdc current in this.rdcList)
                    {
                        if (current.Rate == item.Value)
                        {
                            foreach (RateDuration currentDuration in this.cmbSamplingDuration.Items)
                            {
                                if (currentDuration.Value == current.Duration)
                                {
                                    this.cmbSamplingDuration.SelectedItem = currentDuration;
                                    finish = true;
                                }
                                if (finish)
                                {
                                    break;
                                }
                            }
                        }
                        if (finish)
                        {
                            break;
                        }
                    }
                }

                // Any rate change not caused by a preset moves the preset combo to the first
                // IsUserSet preset; that combo's handler then returns, as presetLevelChanged is
                // false. The level, possibly null, is sent last.
                if (this.cmbSamplingRateLevel.Items.Count > 0 & !this.presetLevelChanged)
                {
                    foreach (Preset p in this.cmbSamplingRateLevel.Items)
                    {
                        if (p.IsUserSet)
                        {
                            this.cmbSamplingRateLevel.SelectedItem = p;
                            break;
                        }
                    }
                }
                // set sampling level
                presenter.SetSamplingLevel(this.SelectedSamplingLevel);
            }
        }

        private void cmbSamplingDuration_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!this.loading)
            {
                RateDuration item = this.cmbSamplingDuration.SelectedItem as RateDuration;
                if (item == null)
                {
                    return;
                }

                double selectedDuration = item.Value;
                presenter.SetSamplingDuration(selectedDuration);

                // Mirror of the rate handler: after a user duration pick, the first rdcList pair
                // with this duration selects its rate.
                if (!this.presetLevelChanged & this.durationChanged)
                {
                    bool finish = false;
                    foreach (Rdc current in this.rdcList)
                    {
                        if (current.Duration == item.Value)
                        {
                            foreach (RateDuration currentRate in this.cmbSamplingRate.Items)
                            {
                                if (currentRate.Value == current.Rate)
                                {
                                    this.cmbSamplingRate.SelectedItem = currentRate;
                                    finish = true;
                                }
                                if (finish)
                                {
                                    break;
                                }
                            }
                            if (finish)
                            {
                                break;
                            }
                        }
                    }
                }

                // As in the rate handler, the preset combo moves to the first IsUserSet preset.
                if (this.cmbSamplingRateLevel.Items.Count > 0 & !this.presetLevelChanged)
                {
                    foreach (Preset p in this.cmbSamplingRateLevel.Items)
                    {
                        if (p.IsUserSet)
                        {
                            this.cmbSamplingRateLevel.SelectedItem = p;
                            break;
                        }
                    }
                }
                // set sampling level
                presenter.SetSamplingLevel(this.SelectedSamplingLevel);
            }
        }

        private void cmbSamplingDuration_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The three flags are exclusive and stay as set until the next commit, so they record
            // which combo the user changed last.
            this.durationChanged = true;
            this.rateChanged = false;
            this.presetLevelChanged = false;
            // Mono commits after the value has changed, so the change is applied again here.
            cmbSamplingDuration_SelectedValueChanged(sender, e);
        }

        private void cmbSamplingRate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.rateChanged = true;
            this.durationChanged = false;
            this.presetLevelChanged = false;
            // Mono commits after the value has changed, so the change is applied again here.
            cmbSamplingRate_SelectedValueChanged(sender, e);
        }

        private void cmbSamplingRateLevel_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.presetLevelChanged = true;
            this.rateChanged = false;
            this.durationChanged = false;
            // Mono commits after the value has changed, so the change is applied again here.
            cmbSamplingRateLevel_SelectedValueChanged(sender, e);
        }

        public bool EnableButtons
        {
            set
            {
                // Delete follows the value only when rows exist; Edit is left as it is.
                btnAdd.Enabled = value;
                if (flpWorkspace.Controls.Count > 0)
                {
                    btnDelete.Enabled = value;
                }
            }
        }

        public ChannelController Presenter
        {
            get { return presenter; }
            set
            {
                // The controller gets this widget as its view, so both ends stay linked.
                presenter = value;
                presenter.View = this;
            }
        }

        public ScopeStates ScopesStatusManagement
        {
            get { return scopesStatusManagement; }
            set
            {
                // UpdateButtonStatus enables the combos in READY but never disables them.
                scopesStatusManagement = value;
                UpdateButtonStatus();
            }
        }

        public bool KeepTraceActive
        {
            get
            {
                return keepTraceActive;
            }
            set
            {
                // While true, Add, Edit and Delete are disabled.
                keepTraceActive = value;
                UpdateButtonStatus();
            }
        }

        public TraceColorManager ColorManager
        {
            set { colorManager = value; }
        }

        public override void AddItem()
        {
            TreeNode nodes = presenter.GetParameterList();
            List<ParameterInfo> parameters = presenter.GetSelectedParameters();
            using (SelectParameter selectFm = new SelectParameter(nodes, parameters, WidgetType.ChannelWidgetType, Kernel))
            {
                // The dialog may return only the free slots, e.g. a limit of 8 with 3 rows allows
                // 5.
                selectFm.MaxParameterAllowed = maxChannelsAllowed - channelCount;
                if (selectFm.ShowDialog() == DialogResult.OK)
                {
                    foreach (ChannelParameterInfo p in selectFm.SelectedNodes)
                    {
                        // Each new parameter takes a fresh colour, reserved before the presenter
                        // is asked.
                        p.ChannelColor = colorManager.GetUnUsedColor();
                        colorManager.SetColorAsUsed(p.ChannelColor);
                        if (presenter.AddParameter(p))
                        {
                            AddParameter(p);
                        }
                        else
                        {
                            // A parameter the presenter rejects gives its colour back.
                            colorManager.SetColorAsUnUsed(p.ChannelColor);
                        }
                    }
                    
                    // Updates the Channel number label
                    int index = 0;
                    // Rows are renumbered from 1 in workspace order after all additions.
                    foreach (var control in flpWorkspace.Controls)
                    {
                        ChannelRowControl c = control as ChannelRowControl;
                        if (c != null)
                        {
                            c.ChannelNumber = ++index;
                        }
                    }
                }
            }
        }

        private void AddParameter(ChannelParameterInfo parameter)
        {
            this.channelCount++;
            ChannelRowControl row = new ChannelRowControl(this, parameter);
            channelRowControls.Add(row);
            row.ChannelEnableChanged += channelRow_ChannelEnableHandlerEvent;
            row.ChannelSelectChanged += channelRow_ChannelSelectChanged;
            row.ChangeChannelColor += channelRow_ChangeChannelColor;
            row.Width = this.flpWorkspace.ClientSize.Width - 6;
            // The number is the new count, e.g. the third row shows 3; the row joins both the
            // workspace and channelRowControls, which every removal path keeps in step.
            row.ChannelNumber = this.channelCount;
            flpWorkspace.Controls.Add(row);
            // Only a row added to an empty workspace is selected automatically.
            if (flpWorkspace.Controls.Count == 1)
            {
                row.IsSelected = true;
            }

            this.UpdateButtonStatus();
        }

        public IList<ChannelRowControl> ChannelRowControls
        {
            get
            {
                return channelRowControls;
            }
        }

        private readonly IList<ChannelRowControl> channelRowControls = new List<ChannelRowControl>();

        private void channelRow_ChangeChannelColor(object sender, EventArgs e)
        {
            ChannelRowControl channelRow = sender as ChannelRowControl;
            if (channelRow == null)
            {
                return;
            }
            // The colour dialog is created once and reused for later changes.
            if (colorDlg == null)
            {
                colorDlg = new ColorDialog();
                colorDlg.AnyColor = true;
                colorDlg.ShowHelp = true;
            }
            colorDlg.Color = channelRow.ChannelColor;
            // Cancel ends the loop and the row's own colour changes nothing; a free colour is
            // swapped into the pool, set on the row and sent to the presenter; a used colour shows
            // a warning, and only a Btn3 answer opens the dialog again.
            do
            {
                if (colorDlg.ShowDialog() != DialogResult.OK)
                {
                    break;
                }
                var selectedColor = colorDlg.Color;
                if (selectedColor == channelRow.ChannelColor)
                {
                    return;
                }
                if (!colorManager.IsColorUsed(selectedColor))
                {
                    var oldColor = channelRow.ChannelColor;
                    this.colorManager.SetColorAsUnUsed(oldColor);
                    this.colorManager.SetColorAsUsed(selectedColor);
                    channelRow.ChannelColor = selectedColor;
                    // change the color for the respective trace.
                    presenter.SetChannelColor(channelRow.ParameterPath, channelRow.ParameterDeviceName, channelRow.ChannelColor);
                    return;
                }
                List<string> lines = new List<string>();
                lines.Add(Resources.Message_ChooseAnotherColor);
                DD.FM.MsgBt response = DialogService.DisplayMessageDialogBox(new DD.FM.MsgConf(DD.FM.MsgIco.Warning, DD.FM.MsgStyle.YesNo, DD.FM.MsgBt.Btn3, Resources.Message_Title_Information), Kernel, lines);
                if (response != DD.FM.MsgBt.Btn3)
                {
                    break;
                }
            } while (true);
        }

        /// <summary>
        /// Removes the first selected row the presenter agrees to remove; rowIndex counts rows
        /// before it, so the selection passes to the row taking its place. With A, B, C and B
        /// selected, C becomes selected and rows renumber 1, 2; when the last row goes, the index
        /// equals the new count and the new last row is selected.
        /// </summary>
        public override void DeleteItem()
        {
            int rowIndex = 0;
            foreach (ChannelRowControl control in this.flpWorkspace.Controls)
            {
                if (control != null)
                {
                    if (control.IsSelected && presenter.RemoveParameter(control.ChannelParameter))
                    {
                        ChannelRowControl selectedController = flpWorkspace.Controls[rowIndex] as ChannelRowControl;
                        if (selectedController != null)
                        {
                            this.colorManager.SetColorAsUnUsed(selectedController.ChannelColor);
                        }
                        this.flpWorkspace.Controls.Remove(control);
                        ChangeControlSelection(rowIndex);
                        this.channelRowControls.Remove(control);
                        control.Dispose();
                        this.channelCount--;
                        // The loop stops at once because the workspace collection has just
                        // changed.
                        break;
                    }
                    rowIndex++;
                }
            }
            UpdateButtonStatus();
        }

        /// <summary>
        /// This method let finally remove a trace selected by the user.
        /// It is called when a TraceCanCloseEvent is consumed
        /// </summary>
        public void RemoveTrace(ChannelParameterInfo channelParameterInfo, string traceId)
        {
            int rowIndex = 0;
            foreach (ChannelRowControl control in this.flpWorkspace.Controls)
            {
                if (control != null)
                {
                    // Rows match on exact path and device name; a matching row stays unless the
                    // presenter agrees to remove it.
                    if (control.ParameterPath.Equals(channelParameterInfo.Path) & control.ParameterDeviceName.Equals(channelParameterInfo.DeviceName))
                    {
                        if (presenter.RemoveParameter(control.ChannelParameter))
                        {

                            ChannelRowControl selectedController = flpWorkspace.Controls[rowIndex] as ChannelRowControl;
                            if (selectedController != null)
                            {
                                this.colorManager.SetColorAsUnUsed(selectedController.ChannelColor);
                            }
                            this.flpWorkspace.Controls.Remove(control);
                            this.channelRowControls.Remove(control);
                            control.Dispose();
                            // Only a removed selected row hands its selection on; -1 matches no row,
                            // so the other rows are just renumbered.
                            ChangeControlSelection(control.IsSelected ? rowIndex : -1);
                            this.channelCount--;
                            break;
                        }
                    }
                    rowIndex++;
                }
            }
            this.UpdateButtonStatus();
        }

        private void UpdateButtonStatus()
        {
            // E.g. with a limit of 8 and 8 rows, Add is disabled while Edit and Delete stay
            // enabled unless traces are kept active.
            this.btnEdit.Enabled = this.channelCount > 0 & !keepTraceActive;
            this.btnDelete.Enabled = this.channelCount > 0 & !keepTraceActive;
            this.btnAdd.Enabled = this.channelCount < this.maxChannelsAllowed & !keepTraceActive;
            if (this.scopesStatusManagement == ScopeStates.READY)
            {
                this.cmbSamplingRateLevel.Enabled = true;
                this.cmbSamplingRate.Enabled = true;
                this.cmbDisplayMode.Enabled = true;
                this.cmbSamplingDuration.Enabled = true;
            }
        }

        public override void EditItem()
        {
            ChannelRowControl row = null;
            TreeNode nodes = presenter.GetParameterList();
            List<ParameterInfo> parameters = presenter.GetSelectedParameters();
            using (SelectParameter selectFm = new SelectParameter(nodes, parameters, WidgetType.ChannelWidgetType, Kernel))
            {
                // Editing replaces one row, so the dialog allows one parameter.
                selectFm.MaxParameterAllowed = 1;
                if (selectFm.ShowDialog() == DialogResult.OK && selectFm.SelectedNodes.Count == 1)
                {
                    ChannelParameterInfo newSignal = selectFm.SelectedNodes[0] as ChannelParameterInfo;
                    foreach (ChannelRowControl control in flpWorkspace.Controls)
                    {
                        if (control != null && control.IsSelected)
                        {
                            row = control;
                            break;
                        }
                    }
                    if (row != null)
                    {
                        ChannelParameterInfo oldSignal = presenter.GetParameter(row.ParameterPath, row.ParameterDeviceName);
                        if (newSignal != null & oldSignal != null)
                        {
                            // The new parameter takes over the row's colour and enabled state, so
                            // the colour pool needs no change; the row changes only if the
                            // presenter accepts the swap.
                            newSignal.ChannelColor = row.ChannelColor;
                            newSignal.ChannelEnabled = row.ChannelEnabled;
                            if (presenter.ModifyParameter(oldSignal, newSignal))
                            {
                                row.ChannelParameter = newSignal;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when user select a new trace to watch its parameters.
        /// </summary>
        public event EventHandler<TraceSelectChangedEvent> TraceSelectChanged;

        public void SelectTrace(string path, string deviceName, string traceId)
        {
            // Unlike a click on a row, this does not call the presenter; it raises
            // TraceSelectChanged with the given trace id.
            ChangeControlSelection(path, deviceName);

            if (TraceSelectChanged != null)
            {
                TraceSelectChanged(this, new TraceSelectChangedEvent(traceId));
            }
        }

        /// <summary>
        /// Selects the time display mode or the alternative display mode.
        /// </summary>
        /// <param name="timeDisplayMode">True to show the time display mode.</param>
        public void ChangeDisplayMode(bool timeDisplayMode)
        {
            if (timeDisplayMode)
            {
                // Setting the index raises the display-mode handler, which passes the mode to the
                // presenter.
                this.cmbDisplayMode.SelectedIndex = (int)TraceDisplayType.Scope;
                return;
            }
            this.cmbDisplayMode.SelectedIndex = (int)TraceDisplayType.ScopeFFT;
        }

        /// <summary>
        /// Selects the row at index (-1 matches none); an index equal to the row count selects the
        /// last row, and other rows keep their selection. Every row is renumbered from 1, and if no
        /// row is enabled afterwards the first one is enabled.
        /// </summary>
        private void ChangeControlSelection(int index)
        {
            bool anyChannelEnabled = false;
            int rowIndex = 0;
            foreach (var con in flpWorkspace.Controls)
            {
                ChannelRowControl control = con as ChannelRowControl;
                if (control != null)
                {
                    if (control.ChannelEnabled)
                    {
                        anyChannelEnabled = control.ChannelEnabled;
                    }
                    if (rowIndex == index)
                    {
                        control.IsSelected = true;
                    }
                    else
                    {
                        if (index == flpWorkspace.Controls.Count)
                        {
                            (flpWorkspace.Controls[index - 1] as ChannelRowControl).IsSelected = true;
                        }
                    }
                    control.ChannelNumber = ++rowIndex; // Updates the Channel number label
                }
            }
            if (!anyChannelEnabled)
            {
                foreach (var con in flpWorkspace.Controls)
                {
                    ChannelRowControl control = con as ChannelRowControl;
                    if (control != null)
                    {
                        control.ChannelEnabled = true;
                        break;
                    }
                }
            }
        }

        public void UnSelectChannels()
        {
            ChangeControlSelection(string.Empty, string.Empty);
        }

        private void ChangeControlSelection(string path, string deviceName)
        {
            foreach (var con in flpWorkspace.Controls)
            {
                ChannelRowControl control = con as ChannelRowControl;
                if (control != null)
                {
                    // A row stays selected only on an exact match of both path and device name.
                    control.IsSelected = control.ParameterPath.Equals(path) && control.ParameterDeviceName.Equals(deviceName);
                }
            }
        }

        /// <summary>
		/// This method called when an user selects a different channel.
		/// </summary>
		private void channelRow_ChannelSelectChanged(object sender, EventArgs e)
        {
            ChannelRowControl channelRow = sender as ChannelRowControl;
            if (channelRow != null)
            {
                // Selects only the clicked row, then tells the presenter to select its trace.
                ChangeControlSelection(channelRow);
                presenter.ChangeTraceSelection(channelRow.ParameterPath, channelRow.ParameterDeviceName, true);
            }
        }

        private void ChangeControlSelection(ChannelRowControl channelControl)
        {
            foreach (var con in flpWorkspace.Controls)
            {
                ChannelRowControl control = con as ChannelRowControl;
                if (control != null)
                {
                    control.IsSelected = channelControl.ParameterPath.Equals(control.ParameterPath) && channelControl.ParameterDeviceName.Equals(control.ParameterDeviceName);
                }
            }
        }

        /// <summary>
		/// This handler is called when a channelRowControl changes its enabling.
		/// </summary>
		private void channelRow_ChannelEnableHandlerEvent(object sender, ChannelEnableEventArgs e)
        {
            // Enable changes are forwarded only when the event carries a non-empty path and device
            // name.
            if (sender != null & e != null && !string.IsNullOrEmpty(e.Path) && !string.IsNullOrEmpty(e.DeviceName))
            {
                presenter.SetChannelEnable(e.Path, e.DeviceName, e.Enabled);
            }
        }

        internal void ScopeTypeChanged(ScopeType scopeType)
        {
            // Clears the rows and frees their colours before the presenter reloads.
            ClearHMI();
            presenter.ReloadData();
        }

        private void ClearHMI()
        {
            // Walks backwards so removing a row does not shift the rows not yet visited.
            for (int i = flpWorkspace.Controls.Count - 1; i >= 0; --i)
            {
                ChannelRowControl control = flpWorkspace.Controls[i] as ChannelRowControl;
                if (control != null)
                {
                    colorManager.SetColorAsUnUsed(control.ChannelColor);
                    flpWorkspace.Controls.Remove(control);
                    channelRowControls.Remove(control);
                    control.Dispose();
                    channelCount--;
                }
            }
            UpdateButtonStatus();
        }

        internal bool AddComment()
        {
            // Acts on the first selected row; returns true whenever a selected row exists, even if
            // it has no trace data or the dialog is cancelled, and false only when none is
            // selected.
            foreach (ChannelRowControl channelRowControl in this.flpWorkspace.Controls)
            {
                if (channelRowControl.IsSelected)
                {
                    TraceData t = presenter.GetTraceData(channelRowControl.ParameterPath, channelRowControl.ParameterDeviceName);
                    if (t != null)
                    {
                        object[] dialogResults = DialogService.ShowDialog("AddTraceComment", Kernel, new object[] { t.Comments });
                        // Null means no dialog panel answers to AddTraceComment, which is reported
                        // as an error.
                        if (dialogResults == null)
                        {
                            List<string> lines = new List<string>();
                            lines.Add(string.Format(Resources.Exception_DialogPanelNotDefined, "AddTraceComment"));
                            DialogService.DisplayMessageDialogBox(new DD.FM.MsgConf(DD.FM.MsgIco.Information, DD.FM.MsgStyle.OK, DD.FM.MsgBt.Btn3, Resources.Message_Title_Error), Kernel, lines);
                            return true;
                        }
                        object[] results = dialogResults[0] as object[];
                        if (results == null)
                        {
                            return true;
                        }
                        // The first result is the button text; only OK stores the second result as
                        // the trace's comment.
                        if (results.Length > 0 && (results[0] as string).Equals("OK"))
                        {
                            t.Comments = results[1] as string;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes a channel.
        /// </summary>
        /// <param name="channelParameterInfo">Reference to the channel to be removed.</param>
        public void RemoveChannel(ChannelParameterInfo channelParameterInfo)
        {
            if (channelParameterInfo == null)
            {
                throw new ArgumentNullException("channelParameterInfo");
            }
            int index = 0;
            foreach (ChannelRowControl control in this.flpWorkspace.Controls)
            {
                if (control == null)
                {
                    ++index;
                    continue;
                }
                if (control.ParameterPath.Equals(channelParameterInfo.Path) & control.ParameterDeviceName.Equals(channelParameterInfo.DeviceName))
                {
                    // Only a matching row the presenter agrees to remove is taken out; otherwise
                    // the search goes on through later rows.
                    if (presenter.RemoveParameter(channelParameterInfo))
                    {
                        this.colorManager.SetColorAsUnUsed(control.ChannelColor);
                        this.flpWorkspace.Controls.Remove(control);
                        this.channelRowControls.Remove(control);
                        control.Dispose();
                        // The selection moves only when the removed row was selected.
                        ChangeControlSelection(control.IsSelected ? index : -1);
                        this.channelCount--;
                        this.UpdateButtonStatus();
                        return;
                    }
                }
                index++;
            }
        }

        #region IUICulture Members

        public void ChangeUICulture(CultureInfo newCulture)
        {
            // Title and tooltips come from Resources; designer text and layout are reapplied for
            // newCulture to top-level controls first, then to their children through
            // ChangeCulture, and to the widget itself last.
            this.SetLanguage();
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());
            foreach (Control control in this.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is IUICulture)
                {
                    ((control as IUICulture)).ChangeUICulture(newCulture);
                }
                ChangeCulture(control, resources, newCulture);
            }
            resources.ApplyResources(this, "$this", newCulture);
        }

        private void ChangeCulture(Control parentControl, 
                                   ComponentResourceManager resources, 
                                   CultureInfo newCulture)
        {
            // IUICulture controls translate themselves; others get resources by Name, and a
            // failure there is ignored. Recursion goes on into every child, those of IUICulture
            // controls included.
            foreach (Control control in parentControl.Controls)
            {
                if (control is IUICulture)
                {
                    ((control as IUICulture)).ChangeUICulture(newCulture);
                }
                else
                {
                    try
                    {
                        resources.ApplyResources(control, control.Name, newCulture);
                    }
                    catch
                    { }
                }
                ChangeCulture(control, resources, newCulture);
            }
        }
        #endregion

        public void SuspendUI()
        {
            // SuspendUI and ResumeUI must be called in pairs, since layout stays suspended until
            // each suspend is matched.
            this.SuspendLayout();
        }

        public void ResumeUI()
        {
            this.ResumeLayout();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The tooltip and the colour dialog are created outside components.
            if (disposing)
            {
                toolTip.Dispose();
                if (colorDlg != null)
                {
                    colorDlg.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChannelWidget));
            panelChannel = new Panel();
            lblSampling = new GradientLabel();
            pnlSampling = new Panel();
            lblDisplayMode = new GradientLabel();
            lblSamplingRateLevel = new GradientLabel();
            lblSamplingRate = new GradientLabel();
            lblSamplingDuration = new GradientLabel();
            cmbSamplingRate = new ComboBox();
            cmbDisplayMode = new ComboBox();
            cmbSamplingRateLevel = new ComboBox();
            cmbSamplingDuration = new ComboBox();
            pnlButtonsContainer.SuspendLayout();
            pnlWidgetSpecificControls.SuspendLayout();
            pnlHeader.BeginInit();
            pnlHeader.SuspendLayout();
            pnlParent.SuspendLayout();
            pnlSampling.SuspendLayout();
            SuspendLayout();
            // 
            // pnlButtonsContainer
            // 
            resources.ApplyResources(pnlButtonsContainer, "pnlButtonsContainer");
            // 
            // btnHelp
            // 
            btnHelp.FlatAppearance.BorderSize = 0;
            btnHelp.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnHelp.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Tag = "HHID=DTMHelp::IDH_CHANNEL_WINDOW;";
            // 
            // btnAdd
            // 
            btnAdd.FlatAppearance.BorderSize = 0;
            btnAdd.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnAdd.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(btnAdd, "btnAdd");
            // 
            // btnDelete
            // 
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnDelete.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(btnDelete, "btnDelete");
            // 
            // btnEdit
            // 
            btnEdit.FlatAppearance.BorderSize = 0;
            btnEdit.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnEdit.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(btnEdit, "btnEdit");
            // 
            // pnlWidgetSpecificControls
            // 
            resources.ApplyResources(pnlWidgetSpecificControls, "pnlWidgetSpecificControls");
            pnlWidgetSpecificControls.BackColor = SystemColors.Control;
            pnlWidgetSpecificControls.Controls.Add(lblSampling);
            pnlWidgetSpecificControls.Controls.Add(pnlSampling);
            // 
            // btnCloseWindow
            // 
            btnCloseWindow.FlatAppearance.BorderSize = 0;
            btnCloseWindow.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnCloseWindow.FlatAppearance.MouseOverBackColor = Color.Transparent;
            resources.ApplyResources(btnCloseWindow, "btnCloseWindow");
            // 
            // pnlParent
            // 
            resources.ApplyResources(pnlParent, "pnlParent");
            // 
            // panelChannel
            // 
            resources.ApplyResources(panelChannel, "panelChannel");
            panelChannel.Name = "panelChannel";
            // 
            // lblSampling
            // 
            lblSampling.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.FromArgb(237, 240, 247), Color.White);
            lblSampling.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            lblSampling.BorderStyle = Border3DStyle.Etched;
            lblSampling.Cursor = Cursors.Hand;
            resources.ApplyResources(lblSampling, "lblSampling");
            lblSampling.Image = Resources.open_sampling;
            lblSampling.Name = "lblSampling";
            lblSampling.Click += LblSampling_Click;
            // 
            // pnlSampling
            // 
            pnlSampling.BackColor = SystemColors.Control;
            pnlSampling.Controls.Add(lblDisplayMode);
            pnlSampling.Controls.Add(lblSamplingRateLevel);
            pnlSampling.Controls.Add(lblSamplingRate);
            pnlSampling.Controls.Add(lblSamplingDuration);
            pnlSampling.Controls.Add(cmbSamplingRate);
            pnlSampling.Controls.Add(cmbDisplayMode);
            pnlSampling.Controls.Add(cmbSamplingRateLevel);
            pnlSampling.Controls.Add(cmbSamplingDuration);
            resources.ApplyResources(pnlSampling, "pnlSampling");
            pnlSampling.Name = "pnlSampling";
            // 
            // lblDisplayMode
            // 
            resources.ApplyResources(lblDisplayMode, "lblDisplayMode");
            lblDisplayMode.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.FromArgb(237, 240, 247), Color.White);
            lblDisplayMode.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            lblDisplayMode.BorderStyle = Border3DStyle.Flat;
            lblDisplayMode.Name = "lblDisplayMode";
            // 
            // lblSamplingRateLevel
            // 
            resources.ApplyResources(lblSamplingRateLevel, "lblSamplingRateLevel");
            lblSamplingRateLevel.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.FromArgb(237, 240, 247), Color.White);
            lblSamplingRateLevel.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            lblSamplingRateLevel.BorderStyle = Border3DStyle.Flat;
            lblSamplingRateLevel.Name = "lblSamplingRateLevel";
            // 
            // lblSamplingRate
            // 
            resources.ApplyResources(lblSamplingRate, "lblSamplingRate");
            lblSamplingRate.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.FromArgb(237, 240, 247), Color.White);
            lblSamplingRate.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            lblSamplingRate.BorderStyle = Border3DStyle.Flat;
            lblSamplingRate.Name = "lblSamplingRate";
            // 
            // lblSamplingDuration
            // 
            resources.ApplyResources(lblSamplingDuration, "lblSamplingDuration");
            lblSamplingDuration.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.FromArgb(237, 240, 247), Color.White);
            lblSamplingDuration.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            lblSamplingDuration.BorderStyle = Border3DStyle.Flat;
            lblSamplingDuration.Name = "lblSamplingDuration";
            // 
            // cmbSamplingRate
            // 
            resources.ApplyResources(cmbSamplingRate, "cmbSamplingRate");
            cmbSamplingRate.BackColor = Color.GhostWhite;
            cmbSamplingRate.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSamplingRate.FormattingEnabled = true;
            cmbSamplingRate.Name = "cmbSamplingRate";
            cmbSamplingRate.SelectionChangeCommitted += cmbSamplingRate_SelectionChangeCommitted;
            // 
            // cmbDisplayMode
            // 
            resources.ApplyResources(cmbDisplayMode, "cmbDisplayMode");
            cmbDisplayMode.BackColor = Color.GhostWhite;
            cmbDisplayMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDisplayMode.FormattingEnabled = true;
            cmbDisplayMode.Items.AddRange(new object[] { resources.GetString("cmbDisplayMode.Items"), resources.GetString("cmbDisplayMode.Items1"), resources.GetString("cmbDisplayMode.Items2") });
            cmbDisplayMode.Name = "cmbDisplayMode";
            // 
            // cmbSamplingRateLevel
            // 
            resources.ApplyResources(cmbSamplingRateLevel, "cmbSamplingRateLevel");
            cmbSamplingRateLevel.BackColor = Color.GhostWhite;
            cmbSamplingRateLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSamplingRateLevel.FormattingEnabled = true;
            cmbSamplingRateLevel.Name = "cmbSamplingRateLevel";
            cmbSamplingRateLevel.SelectionChangeCommitted += cmbSamplingRateLevel_SelectionChangeCommitted;
            // 
            // cmbSamplingDuration
            // 
            resources.ApplyResources(cmbSamplingDuration, "cmbSamplingDuration");
            cmbSamplingDuration.BackColor = Color.GhostWhite;
            cmbSamplingDuration.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSamplingDuration.FormattingEnabled = true;
            cmbSamplingDuration.Name = "cmbSamplingDuration";
            cmbSamplingDuration.SelectionChangeCommitted += cmbSamplingDuration_SelectionChangeCommitted;
            // 
            // ChannelWidget
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelChannel);
            Name = "ChannelWidget";
            TitleText = "Channels";
            WidgetIcon = Resources.channel;
            Controls.SetChildIndex(panelChannel, 0);
            Controls.SetChildIndex(pnlParent, 0);
            pnlButtonsContainer.ResumeLayout(false);
            pnlWidgetSpecificControls.ResumeLayout(false);
            pnlHeader.EndInit();
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlParent.ResumeLayout(false);
            pnlParent.PerformLayout();
            pnlSampling.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
