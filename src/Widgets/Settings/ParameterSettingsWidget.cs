/*
 * Shows the scope's setting parameters as a vertical stack of SettingsRow controls and routes add,
 * edit and delete requests through a SettingsController presenter, which must accept each change
 * before the rows are changed. LoadData rebuilds all rows from the active scope configuration, and
 * AddParameter is the one place rows are created and wired to value, selection and size events. A
 * keep-trace mode shows, per row, the value stored with a selected trace, and an extra Apply
 * button copies those values back when any of them differs from what is displayed.
 * UpdateButtonStatus recomputes every command button's enabled state from the keep-trace flag, the
 * scope state, the row count and the maximum, and is called after each change to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using GUILibraryInterfaces.Architecture;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.ScopeData;
using Syncfusion.Windows.Forms;
using ScopeGUI.Services;

namespace ScopePanel.Widgets.Settings
{
    /// <summary>
    /// Hidden from the Windows Forms designer toolbox, since the widget needs an IKernel to be
    /// built.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class ParameterSettingsWidget : ScopePanel.CommonControls.WidgetBase, ScopeGUI.IView.ISettingsView, IUICulture
    {
        #region Fields

        private readonly ToolTip toolTip = new ToolTip();
        private readonly ButtonAdv btnApplyOnKeepTrace;

        private ScopeGUI.Controller.SettingsController presenter;
        private IScopeConfiguration scopeConfiguration;
        private bool isSuspendedEditingMode;
        /// <summary>
        /// Rows added minus rows removed; compared with maxSettingsAllowed to enable Add, and reset
        /// to zero by ClearHMI.
        /// </summary>
        private int settingCount;
        /// <summary>
        /// Raised only while ClearHMI removes rows, so that value-change events fired during
        /// teardown are ignored.
        /// </summary>
        private bool clearHMI;
        private bool keepTrace;
        private string selectedTraceId;
        private ScopeStates scopesStatusManagement;
        private DeviceScopeAttributeMapping scopeAttributeMapping;
        private readonly ScopeParameterManagerService parameterManagerService;
        private readonly ServiceManager servicesManager;
        /// <summary>
        /// Taken from the ScopeMaxParameters of the settings data passed to LoadData; stays zero
        /// until then, which keeps Add disabled.
        /// </summary>
        private int maxSettingsAllowed;
        private IContainer components;

        #endregion

        #region Delegates

        /// <summary>
        /// Matches LoadData's signature so that a call made off the UI thread can be marshalled
        /// back onto it with Invoke.
        /// </summary>
        private delegate void InvokeLoadData(SettingsData settingsData, IScopeConfiguration iScopeConfiguration, DeviceScopeAttributeMapping scopeAttribMapping);

        #endregion

        #region Constructors

        public ParameterSettingsWidget(IKernel kernel)
            : base(kernel)
        {
            InitializeComponent();

            // Only the first ScopeGUIBrick found is used; its services manager supplies the
            // parameter manager service that every row receives.
            IList<ScopeGUIBrick> scopeGuiBricks = Kernel.ElementsProvider.GetElements<ScopeGUIBrick>();
            servicesManager = scopeGuiBricks[0].ServicesManager;
            parameterManagerService = servicesManager.GetService<ScopeParameterManagerService>();

            // The Apply button is built in code and stays hidden until keep-trace mode is on.
            btnApplyOnKeepTrace = new ButtonAdv
            {
                Anchor = AnchorStyles.Right | AnchorStyles.Top,
                Appearance = ButtonAppearance.Metro,
                Name = "btnApplyOnKeepTrace",
                Size = new Size(55, 23),
                TabIndex = 5,
                Visible = false,
                Text = ScopePanel.Properties.Resources.Command_KeepTrace_Apply
            };
            // Right-aligned with a 10 pixel margin; for example a 300 pixel wide bar and a 55
            // pixel button give Left 235.
            btnApplyOnKeepTrace.Location = new Point(pnlButtonsContainer.Width - btnApplyOnKeepTrace.Width - 10, 4);
            btnApplyOnKeepTrace.Click += new EventHandler(btnApplyOnKeepTrace_Click);
            pnlButtonsContainer.Controls.Add(btnApplyOnKeepTrace);

            // Top-down without wrapping stacks the rows in one column, so each row's width alone
            // decides the layout.
            flpWorkspace.FlowDirection = FlowDirection.TopDown;
            flpWorkspace.WrapContents = false;

            SetLanguage();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the title and tooltips from the current resource culture; ChangeUICulture calls it
        /// again after a culture switch.
        /// </summary>
        internal void SetLanguage()
        {
            TitleText = ScopePanel.Properties.Resources.Title_Settings;

            toolTip.SetToolTip(btnAdd, ScopePanel.Properties.Resources.Tooltip_Command_SettingsAdd);
            toolTip.SetToolTip(btnDelete, ScopePanel.Properties.Resources.Tooltip_Command_SettingsRemove);
            toolTip.SetToolTip(btnEdit, ScopePanel.Properties.Resources.Tooltip_Command_SettingsEdit);
            toolTip.SetToolTip(btnHelp, ScopePanel.Properties.Resources.Tooltip_Command_SettingsHelp);
            toolTip.SetToolTip(btnCloseWindow, ScopePanel.Properties.Resources.Tooltip_Command_Widget_Close);
            toolTip.SetToolTip(btnApplyOnKeepTrace, ScopePanel.Properties.Resources.Tooltip_Command_KeepTrace_Apply);
        }
        public void LoadData(SettingsData settingsData, IScopeConfiguration iScopeConfiguration, DeviceScopeAttributeMapping scopeAttribMapping)
        {
            // Callers on other threads are sent back to the UI thread, since the rows are controls
            // that must be changed there.
            if (InvokeRequired)
            {
                Invoke(new InvokeLoadData(LoadData), new object[] { settingsData, iScopeConfiguration, scopeAttribMapping });
                return;
            }
            ClearHMI();

            scopeConfiguration = iScopeConfiguration;
            scopeAttributeMapping = scopeAttribMapping;
            // The rows are built from the configuration's active scope, while the passed
            // settingsData only supplies the maximum row count.
            maxSettingsAllowed = settingsData.ScopeMaxParameters;

            // Layout is suspended so that adding many rows causes one relayout instead of one per
            // row.
            flpWorkspace.SuspendLayout();

            foreach (SettingParameterInfo settingInfo in scopeConfiguration.ActiveScope.SettingsData.ParameterList)
            {
                AddParameter(settingInfo);
            }
            flpWorkspace.ResumeLayout();

            // The last row ends up selected, and the buttons then reflect the new row count.
            ChangeControlSelection();
            UpdateButtonStatus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Invalidate();
            base.OnSizeChanged(e);

            foreach (Control rowControl in flpWorkspace.Controls)
            {
                // Same width rule as AddParameter: the panel's client width less 6 pixels, so rows
                // keep filling the panel.
                rowControl.Width = flpWorkspace.ClientSize.Width - 6;
            }
        }

        private void settingsRow_ParameterValueChangedEvent(object sender, EventArgs e)
        {
            if (clearHMI)
            {
                return;
            }
            // The presenter is looked up by path and device name, and the parameter info found is
            // passed back as both old and new values before the buttons are refreshed.
            SettingsRow settingsRow = (SettingsRow)sender;

            SettingParameterInfo oldInfo = presenter.GetParameter(settingsRow.ParameterPath, settingsRow.DeviceName);
            presenter.ModifyParameter(oldInfo, oldInfo);
            UpdateButtonStatus();
        }
        private void settingsRow_ParameterSelectionChanged(object sender, EventArgs e)
        {
            var settingControl = sender as SettingsRow;
            if (settingControl != null)
            {
                ChangeControlSelection(settingControl);
            }
        }

        private void ChangeControlSelection(SettingsRow settingControl)
        {
            foreach (var control in flpWorkspace.Controls)
            {
                var settingRow = control as SettingsRow;
                if (settingRow != null)
                {
                    // A row is selected only when both its path and device name match the clicked
                    // row, so one path on two devices gives two separate rows; every other row is
                    // deselected.
                    settingRow.IsSelected = settingControl.ParameterPath.Equals(settingRow.ParameterPath) & settingControl.DeviceName.Equals(settingRow.DeviceName);
                }
            }
        }
        /// <summary>
        /// Selects only the last control in the panel. For three rows the counter reaches 1, 2, 3
        /// and just the third is selected; an empty panel selects nothing.
        /// </summary>
        private void ChangeControlSelection()
        {
            int auxCount = 0;
            foreach (Control control in flpWorkspace.Controls)
            {
                auxCount ++;
                var settingRow = control as SettingsRow;
                if (settingRow != null)
                {
                    settingRow.IsSelected = auxCount == flpWorkspace.Controls.Count;
                }
            }
        }

        /// <summary>
        /// The flag set here is also read by AddParameter, so rows added while editing is suspended
        /// start disabled too.
        /// </summary>
        public void SuspendEditing()
        {
            isSuspendedEditingMode = true;
            foreach (Control control in flpWorkspace.Controls)
            {
                var settingRow = control as SettingsRow;
                if (settingRow != null)
                {
                    settingRow.EnableEditingControl = false;
                }
            }
        }

        public void ResumeEditing()
        {
            foreach (Control control in flpWorkspace.Controls)
            {
                var settingRow = control as SettingsRow;
                if (settingRow != null)
                {
                    settingRow.EnableEditingControl = true;
                }
            }
            isSuspendedEditingMode = false;
        }

        /// <summary>
        /// When any row has a hidden child with TabIndex 1, the widget's current size becomes its
        /// minimum size.
        /// </summary>
        private void Settings_Paint(object sender, PaintEventArgs e)
        {
            foreach (var row in flpWorkspace.Controls)
            {
                foreach (Control control in ((Control)row).Controls)
                {
                    if (control.TabIndex == 1 && !control.Visible)
                    {
                        ((ParameterSettingsWidget)(sender)).MinimumSize = ((ParameterSettingsWidget)(sender)).Size;
                    }
                }
            }
        }
        /// <summary>
        /// Rows are dropped first, and the presenter is then asked to reload, which is expected to
        /// fill the widget again.
        /// </summary>
        internal void ScopeTypeChanged(ScopeType scopeType)
        {
            ClearHMI();
            presenter.ReloadData();
        }
        private void ClearHMI()
        {
            try
            {
                clearHMI = true;
                settingCount = 0;
                flpWorkspace.SuspendLayout();

                // Walks backwards because each removal shifts the later indices; only SettingsRow
                // controls are removed and disposed.
                for (int iRow = flpWorkspace.Controls.Count - 1; iRow >= 0; iRow--)
                {
                    var setRow = flpWorkspace.Controls[iRow] as SettingsRow;
                    if (setRow != null)
                    {
                        flpWorkspace.Controls.Remove(setRow);
                        setRow.Dispose();
                    }
                }

                flpWorkspace.ResumeLayout();
            }
            finally
            {
                // Lowered in finally so that a failure during teardown cannot leave value-change
                // events ignored for good.
                clearHMI = false;
            }
        }
        public bool KeepTrace
        {
            get { return keepTrace; }
            set
            {
                keepTrace = value;

                // Notify all controls
                foreach (Control control in flpWorkspace.Controls)
                {
                    var settingsRow = control as SettingsRow;
                    if (settingsRow != null)
                    {
                        settingsRow.KeepTraceLabelVisible = keepTrace;
                    }
                }
                //// Adjust buttons container height so that the apply button can be displayed
                pnlButtonsContainer.Height = keepTrace ? 56 : 26;
                UpdateButtonStatus();
            }
        }

        public string SelectedTraceId
        {
            get { return selectedTraceId; }
            set
            {
                selectedTraceId = value;
                // Nothing is copied when keep-trace is off or the id is null or empty; the buttons
                // are still refreshed.
                if (keepTrace && !string.IsNullOrEmpty(selectedTraceId))
                {
                    //// Update each settings row with the value it had when the trace was created
                    foreach (TraceData trace in scopeConfiguration.TraceDataList)
                    {
                        if (trace != null && trace.Id.Equals(selectedTraceId))
                        {
                            int paramIndex = 0;
                            // The paths and values lists are read in parallel by index. With paths
                            // [A, B] and values ["1", "2"], the row whose path is B gets "2"; a
                            // path with no row is skipped, but the index still moves on.
                            foreach (string path in trace.ParametersSettingsPathsList)
                            {
                                foreach (SettingsRow row in flpWorkspace.Controls)
                                {
                                    // Rows are matched by path alone, and only the first row with
                                    // that path is set.
                                    if (row != null && row.ParameterPath.Equals(path))
                                    {
                                        row.KeepTraceParameterValue = trace.ParametersSettingsValuesList[paramIndex];
                                        break;
                                    }
                                }
                                paramIndex++;
                            }
                        }
                    }
                }
                UpdateButtonStatus();
            }
        }
      
        /// <summary>
        /// Every row is asked to take over its stored trace value.
        /// </summary>
        private void btnApplyOnKeepTrace_Click(object sender, EventArgs e)
        {
            foreach (var item in flpWorkspace.Controls)
            {
                var control = (SettingsRow)item;
                control.ApplyKeepTrace();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting the presenter also registers this widget as its view, so the presenter can call
        /// LoadData and the other view members.
        /// </summary>
        public new ScopeGUI.Controller.SettingsController Presenter
        {
            get
            {
                return presenter;
            }
            set
            {
                presenter = value;
                presenter.View = this;
            }
        }

        public ScopeStates ScopesStatusManagement
        {
            get { return scopesStatusManagement; }
            set
            {
                scopesStatusManagement = value;
                // Button states depend on the scope being READY, so they are recomputed on each
                // state change.
                UpdateButtonStatus();
            }
        }

        #endregion

        #region IWidgetTotalControl Members

        public override void AddItem()
        {
            // The dialog lists the full parameter tree and marks the parameters already in use.
            var sourceTree = presenter.GetParameterList();
            var selectedParameter = presenter.GetSelectedParameters();

            using (var selectParameterDialog = new ScopePanel.CommonControls.SelectParameter(sourceTree, selectedParameter, ScopeGUI.WidgetType.SettingsWidgetType, Kernel))
            {
                selectParameterDialog.MaxParameterAllowed = -1;
                if (selectParameterDialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (SettingParameterInfo newParameter in selectParameterDialog.SelectedNodes)
                    {
                        if (newParameter != null)
                        {
                            // The presenter must accept each new parameter before a row is made;
                            // null nodes and refused parameters add no row.
                            if (presenter.AddParameter(newParameter))
                            {
                                AddParameter(newParameter);
                            }
                        }
                    }

                    ChangeControlSelection();
                }
            }
        }

        /// <summary>
        /// Empty trace values are ignored by GetApplyButtonStatus, so after this call a later
        /// button refresh leaves Apply disabled.
        /// </summary>
        public void ClearKeeptraceLabel()
        {
            foreach (SettingsRow settingRow in flpWorkspace.Controls)
            {
                if (settingRow != null)
                {
                    settingRow.KeepTraceParameterValue = "";
                }
            }
        }

        public override void DeleteItem()
        {
            foreach (var control in flpWorkspace.Controls)
            {
                var settingRow = control as SettingsRow;
                if (settingRow != null)
                {
                    // A row is removed only when it is selected, the presenter reports at least
                    // one selected parameter and the presenter agrees to remove it. The break ends
                    // the loop after the first removal, so one row is deleted per call, and the
                    // last remaining row becomes selected.
                    if (settingRow.IsSelected && presenter.GetSelectedParameters().Count > 0)
                        if (presenter.RemoveParameter(settingRow.SettingsParameterInfo))
                        {
                            flpWorkspace.Controls.Remove(settingRow);
                            settingRow.Dispose();
                            ChangeControlSelection();
                            // Kept in step with the panel so that Add can be enabled again below
                            // the maximum.
                            settingCount--;
                            break;
                        }
                }
            }
            UpdateButtonStatus();
        }

        public override void EditItem()
        {
            SettingsRow editControl = null;
            var sourceTree = presenter.GetParameterList();
            var selectedParameter = presenter.GetSelectedParameters();

            using (var selectParameterDialog = new ScopePanel.CommonControls.SelectParameter(sourceTree, selectedParameter, ScopeGUI.WidgetType.SettingsWidgetType, Kernel))
            {
                // Only one parameter may be picked, since it replaces the selected row.
                selectParameterDialog.MaxParameterAllowed = 1;
                if (selectParameterDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // A cancelled dialog, an empty pick or no selected row each end the edit with
                // nothing changed.
                if (selectParameterDialog.SelectedNodes.Count <= 0)
                {
                    return;
                }
                
                SettingParameterInfo newParameter = selectParameterDialog.SelectedNodes[0] as SettingParameterInfo;

                foreach (var control in flpWorkspace.Controls)
                {
                    var row = control as SettingsRow;
                    if (row != null && row.IsSelected)
                    {
                        editControl = row;
                        break;
                    }
                }

                if (editControl == null)
                {
                    return;
                }

              
                SettingParameterInfo oldInfo = presenter.GetParameter(editControl.ParameterPath, editControl.DeviceName);
                // The selected row is updated in place only when the presenter accepts the swap
                // and the new info is not null.
                if (presenter.ModifyParameter(oldInfo, newParameter) && newParameter != null)
                {
                    editControl.SettingsParameterInfo = newParameter;
                    editControl.ParameterPath = newParameter.Path;
                    editControl.DeviceName = newParameter.DeviceName;
                    editControl.Tooltip = newParameter.GetTooltip();
                }
            }
        }
        
        #endregion

        #region Internals

        /// <summary>
        /// Creates one row, wires its value, selection and size events, sets its width, path,
        /// device, tooltip and trace label, then fills in its current value from the active scope.
        /// </summary>
        private void AddParameter(SettingParameterInfo parameter)
        {
            var newSettingRow = new SettingsRow(Kernel,parameter,scopeAttributeMapping,parameterManagerService);
            // The row is flagged as loading while its initial value is set, and the flag is
            // cleared before the row joins the panel.
            newSettingRow.Loading = true;
            newSettingRow.ParameterValueChanged += new EventHandler<EventArgs>(settingsRow_ParameterValueChangedEvent);
            newSettingRow.ParameterSelectionChanged += new EventHandler<EventArgs>(settingsRow_ParameterSelectionChanged);
            newSettingRow.SizeChanged += new EventHandler(settingsRow_SizeChanged);

            newSettingRow.Width = flpWorkspace.ClientSize.Width - 6;

            newSettingRow.ParameterPath = parameter.Path;
            newSettingRow.DeviceName = parameter.DeviceName;
            newSettingRow.Tooltip = parameter.GetTooltip();
            newSettingRow.KeepTraceLabelVisible = KeepTrace;
            
            newSettingRow.SetDisplayedValue(scopeConfiguration.ActiveScope.SettingsData.ParameterValue(parameter));
                
            newSettingRow.Loading = false;

            if (isSuspendedEditingMode)
            {
                newSettingRow.EnableEditingControl = false;
            }
            flpWorkspace.Controls.Add(newSettingRow);
      
            settingCount++;
            UpdateButtonStatus();
        }

        /// <summary>
        /// Once a row's width differs from its default, the largest EditingMinimumWidth of all rows
        /// is applied to every row. For minimums of 80, 120 and 95, all three become 120.
        /// </summary>
        private void settingsRow_SizeChanged(object sender, EventArgs e)
        {
            SettingsRow settingsRow = (SettingsRow)sender;
            var minsize = 0;
            if (settingsRow != null && settingsRow.Width != settingsRow.DefaultWidth)
            {
                foreach (var rowControl in flpWorkspace.Controls)
                {
                    var setrow = rowControl as SettingsRow;
                    if (setrow != null)
                    {
                        minsize = Math.Max(minsize, setrow.EditingMinimumWidth);
                    }
                }

                foreach (var rowControl in flpWorkspace.Controls)
                {
                    var setrow = rowControl as SettingsRow;
                    if (setrow != null)
                    {
                        setrow.EditingMinimumWidth = minsize;
                    }
                }
            }
        }

        private void UpdateButtonStatus()
        {
            // The == comparison binds tighter than &, so this reads as no keep-trace and READY
            // state, and fewer rows than the maximum. For a maximum of 10 with 10 rows, Add is
            // disabled.
            btnAdd.Enabled = !KeepTrace & ScopesStatusManagement == ScopeStates.READY && settingCount < maxSettingsAllowed;
            // Edit and Delete need at least one row. Unlike Add, they do not depend on the
            // maximum, as editing replaces a row.
            btnEdit.Enabled = !KeepTrace && flpWorkspace.Controls.Count > 0 && ScopesStatusManagement == ScopeStates.READY;
            btnDelete.Enabled = !KeepTrace && flpWorkspace.Controls.Count > 0 && ScopesStatusManagement == ScopeStates.READY;
            // Under Mono a hidden anchored button does not follow the bar's width, so it is placed
            // again before it is shown.
            btnApplyOnKeepTrace.Left = pnlButtonsContainer.Width - btnApplyOnKeepTrace.Width - 10;
            btnApplyOnKeepTrace.Visible = keepTrace;
            // Apply also needs at least one row whose stored trace value differs from its
            // displayed value.
            btnApplyOnKeepTrace.Enabled = keepTrace && flpWorkspace.Controls.Count > 0 && ScopesStatusManagement == ScopeStates.READY && GetApplyButtonStatus();
        }

        /// <summary>
        /// True as soon as one row has a non-empty trace value that differs from a non-null display
        /// value. A display of "5" against a trace value of "3" enables Apply; an empty trace value
        /// is ignored.
        /// </summary>
        private bool GetApplyButtonStatus()
        {
            bool enabled = false;
            foreach (SettingsRow row in flpWorkspace.Controls)
            {
                if (row != null && row.DisplayValue != null && !string.IsNullOrEmpty(row.KeepTraceParameterValue) && !row.DisplayValue.Equals(row.KeepTraceParameterValue))
                {
                    enabled = true;
                    break;
                }
            }
            return enabled;
        }
        #endregion

        #region IUICulture Members
        public void ChangeUICulture(System.Globalization.CultureInfo newCulture)
        {
            // Tooltips and the title are refreshed first, as they come from Properties.Resources
            // and not from the designer resources.
            this.SetLanguage();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
            
            foreach (Control control in Controls)
            {
                // Top-level controls get both the resources stored under their name and, when they
                // implement IUICulture, their own culture change; their children are then handled
                // by ChangeCulture.
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }
                ChangeCulture(control, resources, newCulture);
            }

            // The widget's own resources are applied last, under the designer key "$this".
            resources.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// Walks the control tree depth first. An IUICulture control updates itself instead of
        /// being given resources, while any other control gets its named resources, and a failure
        /// there is ignored; the walk continues into the children of both kinds.
        /// </summary>
        private void ChangeCulture(Control parentControl, ComponentResourceManager resources, System.Globalization.CultureInfo newCulture)
        {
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
                    catch { }
                }

                ChangeCulture(control, resources, newCulture);
            }
        }
        #endregion

        #region public void SuspendUI()
        /// <summary>
        /// Suspend the UI update of this control excepting the contained ones
        /// </summary>
        public void SuspendUI()
        {
            // Only this control's layout is suspended; the rows and panels inside keep their own
            // layout state.
            this.SuspendLayout();
        }
        #endregion

        #region public void ResumeUI()
        /// <summary>
        /// Resume the UI update of this control excepting the contained ones
        /// </summary>
        public void ResumeUI()
        {
            this.ResumeLayout();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer components container when one exists, then lets the base widget
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: applies resource layout to the inherited button bar, the panels and the
        /// widget, makes the header buttons flat and transparent, and wires Paint to
        /// Settings_Paint.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterSettingsWidget));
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
            this.btnHelp.Tag = "HHID=DTMHelp::IDH_SETTING_WINDOW;";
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
            // 
            // pnlWidgetSpecificControls
            // 
            resources.ApplyResources(this.pnlWidgetSpecificControls, "pnlWidgetSpecificControls");
            // 
            // btnCloseWindow
            // 
            this.btnCloseWindow.FlatAppearance.BorderSize = 0;
            this.btnCloseWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCloseWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // ParameterSettingsWidget
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ParameterSettingsWidget";
            this.TitleText = "Settings";
            this.WidgetIcon = ScopePanel.Properties.Resources.settings;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Settings_Paint);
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
