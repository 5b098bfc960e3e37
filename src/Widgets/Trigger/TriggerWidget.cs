/*
 * Shows a scope's trigger setup as a mode/delay panel followed by trigger rows in a top-down flow
 * panel, and passes user changes to a TriggerController presenter, which links back to the widget
 * through its View property. LoadData fills the view combo, the mode panel and the rows from the
 * active trigger: TriggerList[0] supplies the Single/Auto conditions, delay and filter, and in
 * StartStop mode the first conditions of TriggerList[0] and TriggerList[1] become the start and
 * stop halves of one StartStopTrigger editor. The supported types, modes and links are filled only
 * by LoadData, so the add, edit, mode and view paths depend on it having run first. Mode and view
 * changes detach the rows and rebuild them, reusing TriggerControl instances cached in
 * selectedTriggersList, and the single StartStopTrigger is built once and then reattached. The
 * loading flag is raised while the widget rebuilds itself, so its handlers stay quiet and removals
 * are not sent to the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ScopeGUI.IView;
using ScopeGUI.ScopeData;
using ArchitectureLayer.Architecture;
using ScopeGUI;
using ScopeGUI.Controller;
using ScopeGUI.Architecture.ScopeModel;
using System.Globalization;
using GUILibraryInterfaces.Architecture;
using ScopeGUI.Services;
using ScopePanel.CommonControls;
using DD.FM;

namespace ScopePanel.Widgets.Trigger
{
    [ToolboxItem(false)]
    public sealed partial class TriggerWidget : WidgetBase, ITriggerView, IUICulture
    {
        /// <summary>
        /// Tooltips for the header buttons; their texts come from SetLanguage and are set again
        /// there after a culture change.
        /// </summary>
        private readonly ToolTip toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Mode, delay and filter selector, added to flpWorkspace before any row and never removed,
        /// so it stays child 0 and every Controls.Count check below counts it: Count == 2 means one
        /// trigger row.
        /// </summary>
        private readonly ModeDelay modeDelayControl;
        /// <summary>
        /// True while the widget rebuilds itself in LoadData, DestroyHandle or ScopeTypeChanged;
        /// the mode, delay, filter and view handlers then return at once, and RemoveTriggerControl
        /// and RemoveStartStopTrigger skip the presenter.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Cache of trigger rows keyed by the selected view plus the parameter's device name and
        /// Id. Rows detached with ClearHMI(false) stay here, so a later restore in the same view
        /// reattaches the same TriggerControl with its edits instead of building a new one.
        /// </summary>
        private Dictionary<string, TriggerControl> selectedTriggersList = new Dictionary<string, TriggerControl>();

        /// <summary>
        /// Taken from TriggerData in LoadData; outside StartStop mode it lets UpdateButtonStatus
        /// allow up to ten rows instead of one in views other than Standard.
        /// </summary>
        private bool multiTriggerSupported;

        private TriggerController presenter;
        /// <summary>
        /// Configuration passed to LoadData and read again on every mode or view change to restore
        /// conditions, delays and filters.
        /// </summary>
        private IScopeConfiguration scopeConfiguration;
        /// <summary>
        /// Start/stop editor, created on first use by AddStartStopTrigger and kept afterwards;
        /// RemoveStartStopTrigger only detaches it.
        /// </summary>
        private StartStopTrigger startStopTriggerControl;
        private List<RateDuration> supportedDelays;
        private List<RateDuration> supportedFilters;
        /// <summary>
        /// Number of trigger rows shown; DrawConditionLine uses it to tell the last row, so adding,
        /// deleting and clearing rows each adjust it.
        /// </summary>
        private int triggerCount;
        private TriggerType selectedTriggerType;
        private readonly ServiceManager servicesManager;
        /// <summary>
        /// Fetched from the services in LoadData, or lazily in AddStartStopTrigger, and handed to
        /// every new row and to the start/stop editor.
        /// </summary>
        private DeviceScopeAttributeMapping scopeAttributeMapping;
        /// <summary>
        /// Current scope state; add, edit and delete are enabled only while it is READY.
        /// </summary>
        private ScopeStates scopesStatusManagement;
        /// <summary>
        /// Lists set by LoadData: GetSupportedTriggerTypes filters supportedTypes by Id for the
        /// view, the SelectedTriggerType setter filters supportedModes, and
        /// supportedTriggerConditions gives each row its link choices and new parameters their
        /// default And link.
        /// </summary>
        private List<EnumDataObject> supportedTypes;
        private List<EnumDataObject> supportedModes;
        private List<EnumDataObject> supportedTriggerConditions;
        private readonly ScopeParameterManagerService parameterManagerService;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="kernel"></param>
        public TriggerWidget(IKernel kernel)
            : base(kernel)
        {
            // InitializeComponent adds the view combo to the header; the base class supplies the
            // header, the buttons and flpWorkspace.
            InitializeComponent();
            // The widget paints everything itself in its paint handler, with no separate
            // background erase, and is repainted whenever it is resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            modeDelayControl = new ModeDelay();
            // The three handlers pass the user's mode, delay and filter choices from the panel to
            // the presenter.
            modeDelayControl.TriggerModeChanged += modeDelayControl_TriggerModeChanged;
            modeDelayControl.TriggerDelayChanged += modeDelayControl_TriggerDelayChanged;
            modeDelayControl.TriggerFilterChanged += modeDelayControl_TriggerFilterChanged;
            Margin = new Padding(0, 0, 0, 0);
            // Top-down with no wrapping, so children stack in Controls order; DrawConditionLine
            // and ChangeControlSelection rely on that order to find the first and last rows.
            flpWorkspace.FlowDirection = FlowDirection.TopDown;
            flpWorkspace.WrapContents = false;
            flpWorkspace.SuspendLayout();

            // Added before any row so it remains the first child.
            flpWorkspace.Controls.Add(modeDelayControl);
            flpWorkspace.ResumeLayout();
            SetLanguage();
            UpdateButtonStatus();
            // Services come from the first ScopeGUIBrick the kernel provides; with none registered
            // the index fails.
            IList<ScopeGUIBrick> ScopeBricks = Kernel.ElementsProvider.GetElements<ScopeGUIBrick>();
            servicesManager = ScopeBricks[0].ServicesManager;
            // The parameter manager is passed to every TriggerControl and to the StartStopTrigger
            // editor.
            parameterManagerService = servicesManager.GetService<ScopeParameterManagerService>();

        }


        /// <summary>
        /// 
        /// </summary>
        protected override void DestroyHandle()
        {
            // RemoveTriggerControl with toDelete set removes entries from selectedTriggersList, so
            // the loop runs over a copy; enumerating the live dictionary while it changes would
            // throw. The rows go with the window but their conditions stay in the configuration:
            // as in LoadData, the presenter is not told.
            Dictionary<string, TriggerControl> copyselectedTriggersList = new Dictionary<string, TriggerControl>(selectedTriggersList);
            loading = true;
            foreach (KeyValuePair<string, TriggerControl> item in copyselectedTriggersList)
            {
                RemoveTriggerControl(item.Value, true);
            }
            loading = false;
            copyselectedTriggersList.Clear();
            // RemoveTriggerControl removes only keys built with the current view; clearing here
            // also drops rows cached under another view.
            selectedTriggersList.Clear();
            modeDelayControl.TriggerModeChanged -= modeDelayControl_TriggerModeChanged;
            modeDelayControl.TriggerDelayChanged -= modeDelayControl_TriggerDelayChanged;
            base.DestroyHandle();
        }

        #region multilingual support
        /// <summary>
        /// 
        /// </summary>
        internal void SetLanguage()
        {
            // Reads the localized title and button tooltips for the current UI culture; the
            // constructor calls it once and ChangeUICulture again after a culture switch.
            TitleText = Properties.Resources.Title_Trigger;
            toolTip.SetToolTip(btnAdd, Properties.Resources.Tooltip_Command_Trigger_Add);
            toolTip.SetToolTip(btnDelete, Properties.Resources.Tooltip_Command_Trigger_Delete);
            toolTip.SetToolTip(btnEdit, Properties.Resources.Tooltip_Command_Trigger_Edit);
            toolTip.SetToolTip(btnHelp, Properties.Resources.Tooltip_Command_Trigger_Help);
            toolTip.SetToolTip(btnCloseWindow, Properties.Resources.Tooltip_Command_Widget_Close);
        }

        #endregion

        #region trigger view

        /// <summary>
        /// 
        /// </summary>
        public TriggerType SelectedTriggerType
        {
            // Returns the view last stored through the setter.
            get
            {
                return selectedTriggerType;
            }
            set
            {
                // The value is stored first, then the mode panel is adjusted: Standard hides the
                // shared delay and offers only Single and Auto, other views show it and also offer
                // StartStop.
                selectedTriggerType = value;
                if (selectedTriggerType == TriggerType.Standard)
                {
                    modeDelayControl.ShowDelay = false;
                    // Count <= 1 means only the mode panel is present, so there is no row to edit
                    // or delete.
                    if (flpWorkspace.Controls.Count <= 1)
                    {
                        btnEdit.Enabled = false;
                        btnDelete.Enabled = false;
                    }

                    // Before LoadData has supplied the modes, only the delay visibility and the
                    // buttons change.
                    if (supportedModes == null)
                    {
                        return;
                    }
                    // Filtering keeps the order of supportedModes; for example [Single, Auto,
                    // StartStop] gives [Single, Auto] here.
                    List<EnumDataObject> data = new List<EnumDataObject>();
                    foreach (EnumDataObject item in supportedModes)
                    {
                        if (item.Id.Equals("Single") | item.Id.Equals("Auto"))
                        {
                            data.Add(item);
                        }
                    }
                    modeDelayControl.SupportedTriggerModes = data;
                }
                else
                {
                    // Outside Standard the shared delay of the mode panel is shown.
                    modeDelayControl.ShowDelay = true;

                    if (supportedModes == null)
                    {
                        return;
                    }
                    List<EnumDataObject> data = new List<EnumDataObject>();
                    foreach (EnumDataObject item in supportedModes)
                    {
                        // StartStop is kept here as well; choosing it later makes the mode handler
                        // build the start/stop editor.
                        if (item.Id.Equals("Single") | item.Id.Equals("Auto") | item.Id.Equals("StartStop"))
                        {
                            data.Add(item);
                        }
                    }
                    modeDelayControl.SupportedTriggerModes = data;
                }

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 
        /// </summary>
        public override void AddItem()
        {
            // The picker is built from the presenter's parameter tree and the parameters already
            // chosen, and allows one pick per dialog.
            TreeNode rootTreeNode = presenter.GetParameterList();
            List<ParameterInfo> selectedParameters = presenter.GetSelectedParameters();
            using (CommonControls.SelectParameter frmParam = new CommonControls.SelectParameter(rootTreeNode, selectedParameters, WidgetType.TriggerWidgetType, Kernel))
            {

                frmParam.MaxParameterAllowed = 1;
                if (frmParam.ShowDialog() == DialogResult.OK)
                {
                    // Each picked node is cast to TriggerParameterInfo by the foreach, which
                    // throws for any other type; null entries are skipped.
                    foreach (TriggerParameterInfo parameter in frmParam.SelectedNodes)
                    {
                        if (parameter != null)
                        {
                            // A parameter without a type gets the GrowingEdge entry of
                            // supportedTypes and one without a link gets the And entry; if no such
                            // Id is supported the value stays null.
                            if (parameter.Type == null)
                            {
                                foreach (EnumDataObject item in supportedTypes)
                                {
                                    if (item.Id.Equals("GrowingEdge"))
                                    {
                                        parameter.Type = item;
                                        break;
                                    }
                                }
                            }
                            if (parameter.ConditionLinkWithNext == null)
                            {
                                foreach (EnumDataObject item in supportedTriggerConditions)
                                {
                                    if (item.Id.Equals("And"))
                                    {
                                        parameter.ConditionLinkWithNext = item;
                                        break;
                                    }
                                }
                            }
                            // The presenter decides whether the parameter is accepted; only then
                            // does AddParameter show it, reusing a row cached for this view if one
                            // exists.
                            if (presenter.AddParameter(parameter))
                            {
                                AddParameter(parameter);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void DeleteItem()
        {


            // At most one row is deleted, the first selected one. The break is needed because
            // RemoveTriggerControl sets the row's Parent to null, which takes it out of
            // flpWorkspace.Controls while this loop is enumerating that collection.
            foreach (var c in flpWorkspace.Controls)
            {
                TriggerControl trgControl = c as TriggerControl;
                if (trgControl != null && trgControl.IsSelected)
                {
                    // With toDelete the row also leaves the cache and, since loading is false
                    // here, its condition is removed from the presenter's Standard list.
                    RemoveTriggerControl(trgControl, true);
                    triggerCount--;
                    // Selection moves to the last remaining row, the condition lines are redrawn,
                    // then the buttons follow the new row count.
                    ChangeControlSelection();
                    UpdateButtonStatus();
                    break;
                }
            }

        }

        /// <summary>
        /// 
        /// </summary>
        public override void EditItem()
        {
            // Both stay null until a target is found; in the single/auto branch a null
            // oldParameterInfo ends the edit.
            TriggerParameterInfo oldParameterInfo=null;
            TriggerControl selectedTriggerControl=null;
            List<ParameterInfo> selectedParameters;
            // In StartStop mode the edit targets one half of the start/stop editor; in other modes
            // the selected row.
            if (modeDelayControl.SelectedTriggerMode.Id == "StartStop")
            {
                StartStop startStop;
                // Start is edited if its half is selected, otherwise Stop, even when neither half
                // is selected.
                if (startStopTriggerControl.StartTriggerControl.IsSelected)
                {
                    startStop = StartStop.Start;
                    oldParameterInfo = startStopTriggerControl.StartTriggerControl.TriggerParameter;
                    selectedTriggerControl = startStopTriggerControl.StartTriggerControl;
                }
                else
                {
                    startStop = StartStop.Stop;
                    oldParameterInfo = startStopTriggerControl.StopTriggerControl.TriggerParameter;
                    selectedTriggerControl = startStopTriggerControl.StopTriggerControl;
                }

                using (CommonControls.SelectParameter frmParam = new CommonControls.SelectParameter(presenter.GetParameterList(), null, WidgetType.TriggerWidgetType, Kernel))
                {
                    // internal trigger edition regardless the selected parmaters
                    frmParam.MaxParameterAllowed = 1;
                    if (frmParam.ShowDialog() == DialogResult.OK)
                    {
                        if (frmParam.SelectedNodes.Count == 0)
                            return;
                        TriggerParameterInfo parameterInfo = (TriggerParameterInfo)frmParam.SelectedNodes[0];
                        // The new parameter inherits the old trigger type and link, so only the
                        // signal changes.
                        parameterInfo.Type = oldParameterInfo.Type;
                        parameterInfo.ConditionLinkWithNext = oldParameterInfo.ConditionLinkWithNext;
                        // If the presenter refuses the change, nothing in the view is touched.
                        if (!presenter.ModifyParameter(startStop, oldParameterInfo, parameterInfo))
                            return;
                        // The new parameter takes the delay shown on the edited half, replaces
                        // that half's parameter and the editor's start or stop parameter, and is
                        // then sent to the presenter's Start or Stop list.
                        parameterInfo.Delay = selectedTriggerControl.SelectedTriggerDelay;
                        selectedTriggerControl.TriggerParameter = parameterInfo;
                        if (startStop == StartStop.Start)
                        {
                            startStopTriggerControl.StartTriggerParameter = parameterInfo;
                        }
                        else
                        {
                            startStopTriggerControl.StopTriggerParameter = parameterInfo;
                        }
                        presenter.UpdateTrigger(selectedTriggerControl.TriggerParameter, startStop == StartStop.Start ? TriggersList.Start : TriggersList.Stop);
                    }
                }
            }
            else
            {
                //Get the selected trigger 
                foreach (var c in flpWorkspace.Controls)
                {
                    // The first selected row is the one edited; with no row selected the edit ends
                    // without opening the dialog.
                    TriggerControl trgControl = c as TriggerControl;
                    if (trgControl != null && trgControl.IsSelected)
                    {
                        oldParameterInfo = trgControl.TriggerParameter;
                        selectedTriggerControl = trgControl;
                        break;
                    }
                }
                if (oldParameterInfo == null)
                {
                    return;
                }
                // Same picker as AddItem, with the parameters already in use passed along.
                TreeNode rootTreeNode = presenter.GetParameterList();
                selectedParameters = presenter.GetSelectedParameters();
                using (CommonControls.SelectParameter frmParam = new CommonControls.SelectParameter(rootTreeNode, selectedParameters, WidgetType.TriggerWidgetType, Kernel))
                {
                    frmParam.MaxParameterAllowed = 1;
                    if (frmParam.ShowDialog() == DialogResult.OK)
                    {
                        if (frmParam.SelectedNodes.Count == 0)
                            return;
                        // The first picked node is taken; a node that is not a
                        // TriggerParameterInfo makes the cast throw.
                        TriggerParameterInfo parameterInfo = (TriggerParameterInfo)frmParam.SelectedNodes[0];
                        parameterInfo.Type = oldParameterInfo.Type;
                        parameterInfo.ConditionLinkWithNext = oldParameterInfo.ConditionLinkWithNext;

                        if (!presenter.ModifyParameter(oldParameterInfo, parameterInfo))
                            return;
                        // multiple parameter selection fix: the row is registered under its new
                        // parameter, so a restore reuses it.
                        if (selectedTriggersList.ContainsKey(selectedTriggerType + '|' + oldParameterInfo.DeviceName + "|" + oldParameterInfo.Id))
                        {
                            selectedTriggersList.Remove(selectedTriggerType + '|' + oldParameterInfo.DeviceName + "|" + oldParameterInfo.Id);
                        }
                        selectedTriggersList[selectedTriggerType + '|' + parameterInfo.DeviceName + "|" + parameterInfo.Id] = selectedTriggerControl;
                        //Trigger Delay / Trigger Filter
                        parameterInfo.Delay = selectedTriggerType == TriggerType.Standard ? 0.0 : modeDelayControl.SelectedTriggerDelay;
                        parameterInfo.Filter = selectedTriggerType == TriggerType.Standard ? 0.0 : modeDelayControl.SelectedTriggerFilter;

                        // The row gets the new data type and parameter, and the presenter then
                        // receives that parameter with its delay and filter on the Standard list.
                        selectedTriggerControl.DataType = parameterInfo.DataType;
                        selectedTriggerControl.TriggerParameter = parameterInfo;                        
                        presenter.UpdateTrigger(selectedTriggerControl.TriggerParameter, TriggersList.Standard);

                        // Selection moves to the last row, which is not necessarily the edited
                        // one.
                        ChangeControlSelection();
                        UpdateButtonStatus();
                    }
                }
            }
        }

        #endregion


        #region ITriggerView Members

        /// <summary>
        /// The presenter is attached from outside after construction.
        /// </summary>
        public TriggerController Presenter
        {
            get
            {
                return presenter;
            }
            set
            {
                // The link runs both ways: the presenter reaches this widget through its View
                // property.
                presenter = value;
                presenter.View = this;
            }
        }

        public ScopeStates ScopesStatusManagement
        {
            get
            {
                return scopesStatusManagement;
            }
            set
            {
                // The buttons depend on READY, so they are recomputed on each state change.
                scopesStatusManagement = value;
                UpdateButtonStatus();
            }
        }

        /// <summary>
        /// Delegate used to replay LoadData on the UI thread.
        /// </summary>
        delegate void InvokeLoadData(TriggerData triggerData, IScopeConfiguration iScopeConfiguration);

        public void LoadData(TriggerData triggerData, IScopeConfiguration iScopeConfiguration)
        {
            // Called from another thread, the call is replayed on the UI thread through Invoke,
            // which waits until it has finished.
            if (this.InvokeRequired)
            {
                this.Invoke(new InvokeLoadData(LoadData), new object[] { triggerData, iScopeConfiguration });
                return;
            }
            // loading silences the combo and panel handlers while they are filled, and lets
            // ClearHMI(true) empty the rows and drop them from the cache without telling the
            // presenter.
            loading = true;
            ClearHMI(true);

            scopeConfiguration = iScopeConfiguration;     
            scopeAttributeMapping = servicesManager.GetService<DeviceScopeAttributeMapping>();

            // With no view list configured, the combo is bound to the raw TriggerType values and
            // triggerViews is null, also after a configuration that had a list. This null is what
            // later code checks to choose how the selected view is found.
            if (scopeConfiguration.FmkTriggerViewsList == null)
            {
                triggerViews = null;
                // The combo is unbound before being bound to the new list, so the new items
                // replace the old ones.
                cmbTriggerView.DataSource = null;
                cmbTriggerView.DataSource = Enum.GetValues(typeof(TriggerType));
            }
            else
            {
                triggerViews = scopeConfiguration.FmkTriggerViewsList;
                cmbTriggerView.DataSource = null;
                cmbTriggerView.DataSource = new List<EnumDataObject>(triggerViews);
                cmbTriggerView.DisplayMember = "Label";
                cmbTriggerView.ValueMember = "Id";
            }
            // Delay and filter choices reach the mode panel before the selected values are set
            // further down.
            supportedDelays = triggerData.SupportedDelays;
            modeDelayControl.SupportedTriggerDelay = supportedDelays;
            supportedFilters = triggerData.SupportedFilters;
            modeDelayControl.SupportedTriggerFilter = supportedFilters;

            multiTriggerSupported = triggerData.MultiTriggerSupported;
            supportedModes = triggerData.SupportedModes;
            supportedTypes = triggerData.SupportedTypes;
            supportedTriggerConditions = triggerData.SupportedTriggerConditions;

            // Set only after supportedModes is assigned, because the setter filters that list and
            // returns early while it is null.
            SelectedTriggerType = iScopeConfiguration.ActiveScope.Triggers.SelectedDisplay;

            // With raw enum items the stored view is selected directly; otherwise the entry whose
            // Id equals the enum name, such as Id "Expert" for TriggerType.Expert.
            if (triggerViews == null)
            {
                cmbTriggerView.SelectedItem = iScopeConfiguration.ActiveScope.Triggers.SelectedDisplay;
            }
            else
            {
                foreach (EnumDataObject item in triggerViews)
                {
                    if (item.Id.Equals(SelectedTriggerType.ToString()))
                    {
                        cmbTriggerView.SelectedItem = item;
                        break;
                    }
                }
            }
            // Remembered so SelectionChangeCommitted can ignore a commit to the view already
            // shown.
            triggerViewSelectedIndex = cmbTriggerView.SelectedIndex;

            // If Trigger Mode is not retrieved set it to Single by default
            if (iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode == null)
            {
                // The loop has no break, so the last entry with Id Single becomes the mode.
                foreach (EnumDataObject item in supportedModes)
                {
                    if (item.Id.Equals("Single"))
                    {
                        iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode = item;
                    }
                }
            }
            modeDelayControl.SelectedTriggerMode = iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode;
            // StartStop takes the first condition of TriggerList[0] as start and of TriggerList[1]
            // as stop; AddStartStopTrigger ignores the pair if either parameter is null.
            if (iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode.Id == "StartStop")
            {
                AddStartStopTrigger(
                    iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Conditions[0].TriggerParameter,
                    iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Conditions[0].TriggerParameter);
            }
            else
            {
                // Single and Auto restore the shared delay and filter from TriggerList[0] before
                // rebuilding its conditions as rows.
                modeDelayControl.SelectedTriggerDelay = iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Delay;
                modeDelayControl.SelectedTriggerFilter = iScopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Filter;

                RestoreTheLastParametersInSingleAutoModes();
            }

            // The handlers respond again only after the whole panel has been built.
            loading = false;
            UpdateButtonStatus();
        }
        #endregion

        #region private methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void AddParameter(TriggerParameterInfo parameter)
        {
            // Null is ignored, so callers can pass a condition's TriggerParameter without checking
            // it.
            if (parameter == null)
            {
                return;
            }
            TriggerControl control = null;
            // One row per parameter and view: a key hit reuses the cached row with its edits, a
            // miss builds a new row.
            if (!selectedTriggersList.ContainsKey(selectedTriggerType + '|' + parameter.DeviceName + "|" + parameter.Id))
            {
                control = new TriggerControl(Kernel, parameter, scopeAttributeMapping, parameterManagerService);
                // Register the trigger in the list
                selectedTriggersList.Add(selectedTriggerType + '|' + parameter.DeviceName + "|" + parameter.Id, control);
                //Parameter added for the first time
                control.CreateControl();
                control.Anchor = AnchorStyles.Right;
                // IsLoading stays true until the row has been fully set up below.
                control.IsLoading = true;
                // Same width rule as OnSizeChanged: the flow panel's client width minus 6.
                control.Width = flpWorkspace.ClientSize.Width - 6;


                control.ShowDelay = false;
                control.TrigView = selectedTriggerType;
                // Only the trigger types allowed in the current view are offered.
                control.SupportedTriggerTypes = GetSupportedTriggerTypes();
                control.SupportedTriggerLinks = supportedTriggerConditions;
                control.DataType = parameter.DataType;
                control.ShowCondition = false;
                control.LoadParameterInfo();
                //Parametres de trigger
                parameter.Delay = selectedTriggerType == TriggerType.Standard ? 0.0 : modeDelayControl.SelectedTriggerDelay;
                parameter.Filter = selectedTriggerType == TriggerType.Standard ? 0.0 : modeDelayControl.SelectedTriggerFilter;
                control.IsLoading = false;
            }
            else
            {
                control = selectedTriggersList[selectedTriggerType + '|' + parameter.DeviceName + "|" + parameter.Id];
                //Parameter added before, so just move forward
            }

            if (control != null)
            {
                // Handlers are attached on every add, reused rows included; RemoveTriggerControl
                // takes them off, so a row detached through it is not subscribed twice when it
                // returns.
                control.TriggerSelected += control_TriggerSelectedEvent;
                control.TriggerDataChanged += control_TriggerDataChanged;
                control.Dock = DockStyle.Fill;
                // Fill docking lets the row take the width of the flow panel column.
                flpWorkspace.Controls.Add(control);
                // SendToBack moves the row to the end of flpWorkspace.Controls, so it flows below
                // the mode panel and earlier rows and is the row ChangeControlSelection selects.
                control.SendToBack();
                // The row's parameter goes to the presenter's Standard list on every add,
                // including rows rebuilt from the configuration during LoadData.
                presenter.UpdateTrigger(control.TriggerParameter, TriggersList.Standard);
                // The count grows before the selection and condition lines are recomputed, since
                // DrawConditionLine uses it to find the last row.
                triggerCount++;
                ChangeControlSelection();
                UpdateButtonStatus();
            }
            // Lays out the panel again so the new row is placed at once.
            PerformLayout();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void control_TriggerDataChanged(object sender, TriggerInfoUpdatedEventArgs e)
        {
            // A row reports its changed parameter and it is passed on to the presenter's Standard
            // list; start/stop edits go through their own handler.
            presenter.UpdateTrigger(e.TriggerParameter, TriggersList.Standard);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // After the base class handles the resize, every workspace child, the mode panel
            // included, is set to the client width minus 6, the width given to new rows.
            Invalidate();
            base.OnSizeChanged(e);
            foreach (Control c in flpWorkspace.Controls)
            {
                c.Width = flpWorkspace.ClientSize.Width - 6;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void modeDelayControl_TriggerModeChanged(object sender, EventArgs e)
        {
            // Ignored while loading and unless the sender is a CommonControls.ComboBox, so only a
            // change from the mode combo rebuilds the panel.
            if (loading)
                return;

            if (!(sender is CommonControls.ComboBox))
            {
                return;
            }

            // Rows are detached without deleting, so they stay cached and in the configuration; a
            // shown start/stop editor is detached too and, as loading is false, its stop parameter
            // is removed from the presenter.
            ClearHMI(false);
            // The shared delay shows only in Expert view, matching the SelectedTriggerType setter.
            if (selectedTriggerType == TriggerType.Expert)
            {
                modeDelayControl.ShowDelay = true;
            }
            else
            {
                modeDelayControl.ShowDelay = false;
            }

            // Single or Auto: the shared delay and filter from TriggerList[0] are restored and its
            // conditions reattached as rows, all before the presenter learns the new mode.
            if (modeDelayControl.SelectedTriggerMode.Id == "Single" || modeDelayControl.SelectedTriggerMode.Id == "Auto")
            {
                modeDelayControl.SelectedTriggerDelay = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Delay;
                modeDelayControl.SelectedTriggerFilter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Filter;
                RestoreTheLastParametersInSingleAutoModes();
            }

            presenter.SetTriggerMode(modeDelayControl.SelectedTriggerMode);
            // StartStop builds the start/stop editor once the presenter has the new mode.
            if (modeDelayControl.SelectedTriggerMode != null && modeDelayControl.SelectedTriggerMode.Id == "StartStop")
            {
                AddStartStopTrigger();
            }
            UpdateButtonStatus();
            // Repaints at once so the rebuilt panel shows immediately.
            Refresh();
        }

        /// <summary>
        /// 
        /// </summary>
        private void RestoreTheLastParametersInSingleAutoModes()
        {
            // i counts the conditions turned into rows so far.
            int i = 0;
            // Layout is suspended so the rows are placed once, at ResumeLayout.
            flpWorkspace.SuspendLayout();
            foreach (TriggerCondition condition in scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Conditions)
            {
                // A condition counts as filled when it has a device name or a path; empty
                // conditions make no row.
                if (!String.IsNullOrEmpty(condition.ParameterDeviceName) || !String.IsNullOrEmpty(condition.ParameterPath))
                {
                    AddParameter(condition.TriggerParameter);
                    // Each added condition after the first marks Conditions[i - 1] as Linked; with
                    // three filled conditions, Conditions[0] and [1] become Linked and
                    // Conditions[2] keeps its value.
                    if (i > 0)
                    {
                        scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Conditions[i - 1].Linked = true;
                    }
                    i++;
                }
            }
            flpWorkspace.ResumeLayout();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void modeDelayControl_TriggerDelayChanged(object sender, EventArgs e)
        {
            // Ignored while loading.
            if (loading)
                return;

            // Only a CommonControls.ComboBox sender counts; the Value of its selected RateDuration
            // goes to the presenter, and any other selection sends nothing but still repaints.
            CommonControls.ComboBox comboBox = sender as CommonControls.ComboBox;
            if (comboBox == null)
            {
                return;
            }
            RateDuration item = comboBox.SelectedItem as RateDuration;
            if (item != null)
            {
                presenter.SetTriggerDelay(item.Value);
            }
            Refresh();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void modeDelayControl_TriggerFilterChanged(object sender, EventArgs e)
        {
            // Same rules as the delay handler, passing the filter value instead.
            if (loading)
                return;

            CommonControls.ComboBox comboBox = sender as CommonControls.ComboBox;
            if (comboBox == null)
            {
                return;
            }
            // A selection that is not a RateDuration sends nothing to the presenter.
            RateDuration item = comboBox.SelectedItem as RateDuration;
            if (item != null)
            {
                presenter.SetTriggerFilter(item.Value);
            }
            Refresh();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="triggerControl"></param>
        /// <param name="toDelete"></param>
        private void RemoveTriggerControl(TriggerControl triggerControl, bool toDelete)
        {
            // A null row is ignored.
            if (triggerControl != null)
            {
                // Handlers come off first, so a row later reattached by AddParameter is not
                // subscribed twice.
                triggerControl.TriggerSelected -= control_TriggerSelectedEvent;
                triggerControl.TriggerDataChanged -= control_TriggerDataChanged;
                // Setting Parent to null takes the row out of flpWorkspace without disposing it,
                // so a cached row can be shown again.
                triggerControl.Parent = null;
                // Without toDelete the row stays cached for a later restore; with it the row
                // leaves the cache and, outside loading, the presenter's Standard list.
                if (toDelete)
                {
                    if (!loading)
                    {
                        presenter.RemoveParameter(triggerControl.TriggerParameter, TriggersList.Standard);
                    }
                    // The key is built with the current view, so only that view's entry is
                    // removed.
                    selectedTriggersList.Remove(selectedTriggerType + '|' + triggerControl.TriggerParameter.DeviceName + "|" + triggerControl.TriggerParameter.Id);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void RemoveStartStopTrigger()
        {
            // Nothing happens before the editor has been built.
            if (startStopTriggerControl != null)
            {
                startStopTriggerControl.TriggerDataChanged -= startStopTriggerControl_TriggerDataChanged;
                startStopTriggerControl.TriggerDelayChanged -= startStopTriggerControl_TriggerDelayChanged;
                startStopTriggerControl.TriggerFilterChanged -= startStopTriggerControl_TriggerFilterChanged;
                // Detached but kept in startStopTriggerControl, for AddStartStopTrigger to
                // reattach.
                startStopTriggerControl.Parent = null;
                // Outside loading, the presenter is told to drop the stop parameter from its Stop
                // list.
                if (!loading)
                {
                    presenter.RemoveParameter(startStopTriggerControl.StopTriggerParameter, TriggersList.Stop);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void AddStartStopTrigger()
        {
            // The start/stop editor is not a counted row, so the row count returns to zero.
            triggerCount = 0;
            TriggerParameterInfo startParameter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Conditions[0].TriggerParameter;
            TriggerParameterInfo stopParameter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Conditions[0].TriggerParameter;

            // If the configuration holds both parameters, they are shown as they are.
            if (startParameter != null && stopParameter != null)
            {
                AddStartStopTrigger(startParameter, stopParameter);
                return;
            }
            // Otherwise the presenter proposes parameters, and a configured start or stop
            // condition with both device name and path replaces the proposal at index 0 or 1;
            // proposals [A, B] with only the stop condition filled give [A, stop].
            List<TriggerParameterInfo> triggerParameters = presenter.GetStartStopTriggerParameter();
            TriggerCondition startCondition = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Conditions[0];
            TriggerCondition stopCondition = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Conditions[0];
            if (!String.IsNullOrEmpty(startCondition.ParameterDeviceName) && !String.IsNullOrEmpty(startCondition.ParameterPath) && triggerParameters.Count > 0)
            {
                // RemoveRange followed by Insert replaces the item at index 0.
                triggerParameters.RemoveRange(0, 1);
                triggerParameters.Insert(0, startCondition.TriggerParameter);
            }
            if (!String.IsNullOrEmpty(stopCondition.ParameterDeviceName) && !String.IsNullOrEmpty(stopCondition.ParameterPath) && triggerParameters.Count > 1)
            {
                triggerParameters.RemoveRange(1, 1);
                triggerParameters.Insert(1, stopCondition.TriggerParameter);
            }
            // The editor is built only with exactly two parameters; any other count leaves the
            // panel without it.
            if (triggerParameters.Count == 2)
            {
                AddStartStopTrigger(triggerParameters[0], triggerParameters[1]);
                // Read through the rows, so the presenter gets the type and levels they show.
                presenter.AddParameter(startStopTriggerControl.StartTriggerControl.TriggerParameter, startStopTriggerControl.StopTriggerControl.TriggerParameter);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void AddStartStopTrigger(TriggerParameterInfo start, TriggerParameterInfo stop)
        {
            // Both halves are required; either null leaves the panel unchanged.
            if (start == null || stop == null)
            {
                return;
            }

            // Layout stays suspended until the editor has been added.
            flpWorkspace.SuspendLayout();

            // Defaults are decided on the start parameter alone and applied to both halves: a
            // missing type on start gives both GrowingEdge, a missing link gives both And.
            if (start.Type == null)
            {
                foreach (EnumDataObject item in supportedTypes)
                {
                    if (item.Id.Equals("GrowingEdge"))
                    {
                        start.Type = item;
                        stop.Type = item;
                        break;
                    }
                }
            }
            if (start.ConditionLinkWithNext == null)
            {
                foreach (EnumDataObject item in supportedTriggerConditions)
                {
                    if (item.Id.Equals("And"))
                    {
                        start.ConditionLinkWithNext = item;
                        stop.ConditionLinkWithNext = item;
                        break;
                    }
                }
            }

            // Each half has its own delay and filter, so the shared delay of the mode panel is
            // hidden.
            modeDelayControl.ShowDelay = false;

            // Built on the first call; later calls reuse the same editor.
            if (startStopTriggerControl == null)
            {
                // Fetched here if LoadData has not yet supplied the mapping.
                if (scopeAttributeMapping == null)
                {
                    scopeAttributeMapping = servicesManager.GetService<DeviceScopeAttributeMapping>();
                }
                startStopTriggerControl = new StartStopTrigger(Kernel, start, stop, scopeAttributeMapping, parameterManagerService);
                // IsLoading stays true until the stored delays and filters below have been
                // applied.
                startStopTriggerControl.IsLoading = true;
                startStopTriggerControl.Anchor = AnchorStyles.Right;
                startStopTriggerControl.SupportedTriggerType = supportedTypes;
                startStopTriggerControl.SupportedTriggerFilter = supportedFilters;
                startStopTriggerControl.SupportedTriggerDelay = supportedDelays;
                startStopTriggerControl.TriggerDataChanged += startStopTriggerControl_TriggerDataChanged;
                startStopTriggerControl.TriggerDelayChanged += startStopTriggerControl_TriggerDelayChanged;
                startStopTriggerControl.TriggerFilterChanged += startStopTriggerControl_TriggerFilterChanged;

                startStopTriggerControl.LoadParameterInfo();
                // Start delay and filter come from TriggerList[0], stop delay and filter from
                // TriggerList[1].
                startStopTriggerControl.SelectedStartDelay = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Delay;
                startStopTriggerControl.SelectedStopDelay = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Delay;
                startStopTriggerControl.SelectedStartFilter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Filter;
                startStopTriggerControl.SelectedStopFilter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Filter;

                startStopTriggerControl.IsLoading = false;
            }
            else
            {
                // Handlers are reattached because RemoveStartStopTrigger took them off; the new
                // parameters and the stored delays and filters replace the old ones.
                startStopTriggerControl.TriggerDataChanged += startStopTriggerControl_TriggerDataChanged;
                startStopTriggerControl.TriggerDelayChanged += startStopTriggerControl_TriggerDelayChanged;
                startStopTriggerControl.TriggerFilterChanged += startStopTriggerControl_TriggerFilterChanged;
                startStopTriggerControl.StartTriggerParameter = start;
                startStopTriggerControl.StopTriggerParameter = stop;
                startStopTriggerControl.SelectedStartDelay = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Delay;
                startStopTriggerControl.SelectedStopDelay = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Delay;
                startStopTriggerControl.SelectedStartFilter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Filter;
                startStopTriggerControl.SelectedStopFilter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[1].Filter;
            }
            startStopTriggerControl.Dock = DockStyle.Fill;
            // Added at the end of the flow panel, below the mode panel.
            flpWorkspace.Controls.Add(startStopTriggerControl);

            flpWorkspace.ResumeLayout();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void startStopTriggerControl_TriggerDelayChanged(object sender, TriggerDelayEventArgs e)
        {
            // Passes the new delay with its start or stop identifier to the presenter, then
            // repaints.
            presenter.SetTriggerDelay(e.TriggerStartStopType, e.Delay);
            Refresh();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void startStopTriggerControl_TriggerFilterChanged(object sender, TriggerFilterEventArgs e)
        {
            // Passes the new filter with its start or stop identifier to the presenter, then
            // repaints.
            presenter.SetTriggerFilter(e.TriggerStartStopType, e.Filter);
            Refresh();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void startStopTriggerControl_TriggerDataChanged(object sender, TriggerInfoUpdatedEventArgs e)
        {
            // Passes the changed half's parameter and its type to the presenter, then repaints.
            presenter.UpdateTrigger(e.Type, e.TriggerParameter);
            Refresh();
        }

        /// <summary>
        /// Index of the last committed view in cmbTriggerView, set by LoadData and by each accepted
        /// commit.
        /// </summary>
        int triggerViewSelectedIndex;
        /// <summary>
        /// View list from the configuration, or null when the combo shows the raw TriggerType
        /// values.
        /// </summary>
        List<EnumDataObject> triggerViews;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTriggerView_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Ignored while loading, and when the commit picks the view already shown.
            if (loading)
                return;

            if (cmbTriggerView.SelectedIndex == triggerViewSelectedIndex)
                return;

            triggerViewSelectedIndex = cmbTriggerView.SelectedIndex;

            // With a configured list the item is an EnumDataObject whose Id names a TriggerType;
            // with raw enum items the combo text is parsed. Enum.Parse throws for a string that is
            // no TriggerType name.
            EnumDataObject enumObj = cmbTriggerView.SelectedItem as EnumDataObject;
            TriggerType triggerView;
            if (enumObj == null)
            {
                triggerView = (TriggerType)Enum.Parse(typeof(TriggerType), cmbTriggerView.Text);
            }
            else
            {
                triggerView = (TriggerType)Enum.Parse(typeof(TriggerType), enumObj.Id);
            }

            if (triggerView != TriggerType.Expert)
            {
                // Switching to a view other than Expert while any trigger row or start/stop editor
                // is present asks for confirmation; Controls.Find matches the control Name across
                // all descendants.
                if ((Controls.Find("TriggerControl", true).Length != 0) || (Controls.Find("StartStopTrigger", true).Length != 0))
                {
                    if (!SwitchTriggerView(triggerView))
                    {
                        // On refusal the combo goes back to index 1 and that index is recorded;
                        // assigning SelectedIndex in code does not raise SelectionChangeCommitted,
                        // so this handler does not run again.
                        cmbTriggerView.SelectedIndex = 1;
                        triggerViewSelectedIndex = 1;
                        return;
                    }
                }
            }

            // From here the switch goes ahead: rows are detached but cached, the presenter gets
            // the new view, and the setter refilters the mode list.
            ClearHMI(false);
            presenter.SetTriggerView(triggerView);
            SelectedTriggerType = triggerView;
            // Same Single default as in LoadData.
            if (scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode == null)
            {
                foreach (EnumDataObject item in supportedModes)
                {
                    if (item.Id.Equals("Single"))
                    {
                        scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode = item;
                    }
                }
            }
            // Then rebuilt as in LoadData; restored rows are looked up under the new view's keys,
            // so rows made in another view are not reused and new rows are built.
            if (scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode.Id == "StartStop")
            {
                modeDelayControl.SelectedTriggerMode = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode;
                AddStartStopTrigger();
            }
            else
            {
                modeDelayControl.SelectedTriggerMode = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.Mode;
                modeDelayControl.SelectedTriggerDelay = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Delay;
                modeDelayControl.SelectedTriggerFilter = scopeConfiguration.ActiveScope.Triggers.ActiveTrigger.TriggerList[0].Filter;
                RestoreTheLastParametersInSingleAutoModes();
            }
            UpdateButtonStatus();
            Refresh();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="triggerView"></param>
        /// <returns></returns>
        private bool SwitchTriggerView(TriggerType triggerView)
        {
            // Any view other than Expert or Standard returns false.
            bool valToReturn = false;

            // Expert is accepted without asking.
            if (triggerView == TriggerType.Expert)
            {
                valToReturn = true;
            }
            else if (triggerView == TriggerType.Standard)
            {
                // Standard shows a Yes/No warning with No as default; only Yes accepts the switch.
                List<string> msg = new List<string>();
                msg.Add(Properties.Resources.Switch_Trigger_View);
                if (DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Warning, MsgStyle.YesNo, MsgBt.No, Properties.Resources.Message_Title_Warning), Kernel, msg) == MsgBt.Yes)
                {
                    valToReturn = true;
                }
                else
                {
                    valToReturn = false;
                }
            }

            return valToReturn;
        }

        /// <summary>
        /// 
        /// </summary>
        private void DrawConditionLine()
        {
            // Condition links between rows exist only in Expert view.
            if (selectedTriggerType != TriggerType.Expert)
            {
                return;
            }
            // Rows are visited in flow order and placed by their position among the
            // TriggerControls: first, last (index triggerCount - 1) or middle. With three rows,
            // row 0 is source only, row 1 is source and destination with its condition shown, row
            // 2 is destination only without a condition.
            int totalTriggers = triggerCount;            
            int i = 0;
            foreach (var c in flpWorkspace.Controls)
            {
                var control = c as TriggerControl;

                if (control != null)
                {
                    if (i == 0)
                    {

                        // A single row shows no condition and no line.
                        bool hasNextTrigger = triggerCount > 1;
                        control.ShowCondition = hasNextTrigger;                        
                        control.DrawConditionLine = hasNextTrigger;
                        control.Source = hasNextTrigger;
                        control.Destination = false;
                    }
                    else if (i == totalTriggers - 1)
                    {
                        control.ShowCondition = false;
                        control.DrawConditionLine = true;
                        control.Source = false;
                        control.Destination = true;
                    }
                    else
                    {
                        control.ShowCondition = true;
                        control.DrawConditionLine = true;
                        control.Source = true;
                        control.Destination = true;
                    }
                    i++;
                }
            }
            // Invalidate(true) repaints the children as well, so the lines update.
            this.Invalidate(true);
        }

        /// <summary>
        /// 
        /// </summary>
        private void UpdateButtonStatus()
        {
            // Standard allows one row: with Count == 2 (mode panel plus one row) add is off and
            // edit and delete are on; with only the mode panel, add is on. Each button also needs
            // READY.
            if (selectedTriggerType == TriggerType.Standard)
            {
                btnAdd.Enabled = !(flpWorkspace.Controls.Count == 2) && scopesStatusManagement == ScopeStates.READY;
                btnDelete.Enabled = ((flpWorkspace.Controls.Count == 2) && scopesStatusManagement == ScopeStates.READY);
                btnEdit.Enabled = (flpWorkspace.Controls.Count == 2) && scopesStatusManagement == ScopeStates.READY;
            }
            else
            {
                // StartStop has nothing to add or delete; only a half of the editor can be edited.
                if (modeDelayControl.SelectedTriggerMode != null && modeDelayControl.SelectedTriggerMode.Id == "StartStop")
                {
                    btnAdd.Enabled = false;
                    btnDelete.Enabled = false;
                    btnEdit.Enabled = scopesStatusManagement == ScopeStates.READY;
                    return;
                }

                // Other modes allow adding while the flow panel has fewer than 11 children (ten
                // rows plus the mode panel) with multi-trigger support, or fewer than 2 (one row)
                // without it; four rows give Count 5, so add stays on.
                if ((multiTriggerSupported && scopesStatusManagement == ScopeStates.READY && flpWorkspace.Controls.Count < 11) ||
                    (!multiTriggerSupported && scopesStatusManagement == ScopeStates.READY && flpWorkspace.Controls.Count < 2))
                {
                    btnAdd.Enabled = true;
                }
                else
                {
                    btnAdd.Enabled = false;
                }
                // Delete and edit need at least one row besides the mode panel.
                btnDelete.Enabled = (flpWorkspace.Controls.Count >= 2) && scopesStatusManagement == ScopeStates.READY;
                btnEdit.Enabled = (flpWorkspace.Controls.Count >= 2) && scopesStatusManagement == ScopeStates.READY;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private List<EnumDataObject> GetSupportedTriggerTypes()
        {
            // Standard offers the three edge types; Expert adds the window and binary types; any
            // other view gets an empty list. The order follows supportedTypes.
            List<EnumDataObject> dataTypes = new List<EnumDataObject>();
            if (selectedTriggerType == TriggerType.Standard)
            {
                foreach (EnumDataObject item in supportedTypes)
                {
                    if (item.Id.Equals("GrowingEdge") | item.Id.Equals("FallingEdge") | item.Id.Equals("FallingGrowingEdge"))
                    {
                        dataTypes.Add(item);
                    }
                }
            }
            else if (selectedTriggerType == TriggerType.Expert)
            {
                foreach (EnumDataObject item in supportedTypes)
                {
                    if (item.Id.Equals("GrowingEdge") | item.Id.Equals("FallingEdge") | item.Id.Equals("FallingGrowingEdge") |
                        item.Id.Equals("WindowsIn") | item.Id.Equals("WindowsOut") | item.Id.Equals("BinaryAnd") | item.Id.Equals("BinaryOr"))
                    {
                        dataTypes.Add(item);
                    }
                }
            }
            return dataTypes;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_TriggerSelectedEvent(object sender, EventArgs e)
        {
            // A row reports a click on itself; other senders are ignored.
            TriggerControl control = sender as TriggerControl;
            if (control != null)
            {
                ChangeControlSelection(control);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="triggerControl"></param>
        private void ChangeControlSelection(TriggerControl triggerControl)
        {
            // Selects every row whose parameter path and device name match the clicked row and
            // clears the rest; the condition lines are not redrawn.
            foreach (var c in flpWorkspace.Controls)
            {
                TriggerControl trgControl = c as TriggerControl;
                if (trgControl != null)
                {
                    trgControl.IsSelected = triggerControl.ParameterPath.Equals(trgControl.ParameterPath) && triggerControl.DeviceName.Equals(trgControl.DeviceName);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void ChangeControlSelection()
        {
            // count is the 1-based position in flpWorkspace.Controls, mode panel included, so only
            // the last child is selected, and only if it is a row: with the mode panel and two
            // rows (Count 3), the second row is selected.
            var count = 0;
            foreach (var c in flpWorkspace.Controls)
            {
                count++;
                TriggerControl trgControl = c as TriggerControl;
                if (trgControl != null)
                {
                    trgControl.IsSelected = count == flpWorkspace.Controls.Count;
                }
            }
            // The condition lines follow, since they depend on the row order and count.
            DrawConditionLine();
        }

        #endregion
        #region Scope Panel delegate functions

        /// <summary>
        /// 
        /// </summary>
        /// <param name="type"></param>
        public void ScopeTypeChanged(ScopeType type)
        {
            // The controls and every row kept for another view belong to the previous scope type,
            // whose conditions stay: as in LoadData the presenter is not told, and selectedTriggersList
            // is emptied so that the presenter reloads the data into new rows.
            loading = true;
            ClearHMI(true);
            loading = false;
            selectedTriggersList.Clear();
            presenter.ReloadData();
        }

        /// <summary>
        /// 
        /// </summary>
        private void ClearHMI(bool delete)
        {
            // Walks backwards because each removal sets a Parent to null and shortens
            // flpWorkspace.Controls; child 0, the mode panel, is neither row nor editor and stays.
            for (int i = flpWorkspace.Controls.Count - 1; i >= 0 ; i--)
            {
                var c = flpWorkspace.Controls[i];
                if (c is TriggerControl)
                {
                    // delete true drops the row from the cache and, outside loading, from the
                    // presenter; false only detaches it.
                    RemoveTriggerControl((TriggerControl)c, delete);
                }
                else if (c is StartStopTrigger)
                {
                    // The start/stop editor is detached whatever delete says.
                    RemoveStartStopTrigger();
                }
            }
            // No rows remain in the panel, so the count restarts from zero.
            triggerCount = 0;
        }

        #endregion

        #region IUICulture Members

        public void ChangeUICulture(CultureInfo newCulture)
        {
            // Resource strings come first; then this type's resources, looked up by control Name,
            // are applied to each direct child and, through ChangeCulture, to its descendants,
            // with IUICulture children updating themselves too. The "$this" entries of the widget
            // itself are applied last.
            SetLanguage();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
            foreach (Control control in this.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is IUICulture)
                    (control as IUICulture).ChangeUICulture(newCulture);
                ChangeCulture(control, resources, newCulture);
            }
            resources.ApplyResources(this, "$this", newCulture);
        }

        private void ChangeCulture(Control parentControl, ComponentResourceManager resources, CultureInfo newCulture)
        {
            // IUICulture controls update themselves instead of receiving resources; the others get
            // resources by Name, any exception is ignored, and the walk continues into the
            // children either way.
            foreach (Control control in parentControl.Controls)
            {
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }
                else
                {
                    try
                    {
                        resources.ApplyResources(control, control.Name, newCulture);
                    }
                    catch
                    {

                    }
                }
                ChangeCulture(control, resources, newCulture);
            }
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        public void SuspendUI()
        {
            // Meant to be paired with ResumeUI so layout changes made in between are batched.
            SuspendLayout();
        }

        /// <summary>
        /// 
        /// </summary>
        public void ResumeUI()
        {
            // Resumes layout and performs any layout that was held back since SuspendUI.
            ResumeLayout();
        }
    }
}
